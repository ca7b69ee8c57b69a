/*
 * On entering its animator state, fires the Fall trigger and starts GachaManager's zoom-in
 * coroutine.
 */
using UnityEngine;

public class FallingSausage : StateMachineBehaviour
{
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		GachaManager.Instance.fallingSausage.SetTrigger ("Fall");
		GachaManager.Instance.StartCoroutine (GachaManager.Instance.ZoomInAnim ());
	}
}
