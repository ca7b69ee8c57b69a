/*
 * On entering its animator state, spawns the gacha smoke through GachaManager and plays an
 * explosion sound.
 */
using UnityEngine;

/// <summary>
/// 固定ポジションのソーセージ演出ビヘイビア．
/// </summary>
public class StableFallingSausage : StateMachineBehaviour {
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		ManagerBase<GachaManager>.Instance.CreateSmoke();
		ManagerBase<SoundManager>.Instance.PlaySe ("Explode_10", 1f, 1f);	// explosion
	}
}
