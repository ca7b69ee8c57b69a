/*
 * Deactivates its game object endTime seconds after each time it is enabled.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
	public float endTime;

	void OnEnable ()
	{
		Invoke ("End", endTime);
	}

	public void End()
	{
		gameObject.SetActive (false);
	}
}
