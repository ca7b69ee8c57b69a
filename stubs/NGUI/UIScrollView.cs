// Stand-in for NGUI (UIScrollView): no dragging; ResetPosition puts the view back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = startPosition;
	}
}
