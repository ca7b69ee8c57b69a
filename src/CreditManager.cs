/*
 * Plays a close sound, then hides this window's GameObject.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour {

	public void CloseWindow(){
		ManagerBase <SoundManager>.Instance.PlaySe("Fire Sound 3", 1.0f, 1);
		gameObject.SetActive (false);
	}

}
