/*
 * Only logs a warning when its animator state is entered.
 */
using UnityEngine;

public class GachaAnimEnd : StateMachineBehaviour
{
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Debug.LogWarning ("animEnd");
	}
}
