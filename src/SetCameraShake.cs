/*
 * Lets an animator state set the gacha camera shake: on entering or leaving the state, as
 * stateTiming chooses, it copies amount and time into GachaManager's cameraShake. With None it
 * does nothing.
 */
using UnityEngine;

/// <summary>
/// カメラシェイクを強めるビヘイビア．
/// </summary>
public class SetCameraShake : StateMachineBehaviour {
	/// <summary>
	/// ステート移行のタイミング．
	/// </summary>
	public enum StateTiming{
		None,		// ステートに移行しない
		StateEnter,	// ステート開始時
		StateExit	// ステート終了時
	};

	/// <summary>
	/// 揺れの強さ．
	/// </summary>
	public float amount;

	/// <summary>
	/// 揺れる時間．
	/// </summary>
	public float time;

	/// <summary>
	/// Set for each state in the animator; each callback acts only on its own timing.
	/// </summary>
	public StateTiming stateTiming;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateTiming == StateTiming.StateEnter){
			ManagerBase<GachaManager>.Instance.cameraShake.shakeAmount = amount;
			ManagerBase<GachaManager>.Instance.cameraShake.shake = time;
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(stateTiming == StateTiming.StateExit){
			ManagerBase<GachaManager>.Instance.cameraShake.shakeAmount = amount;
			ManagerBase<GachaManager>.Instance.cameraShake.shake = time;
		}
	}
}
