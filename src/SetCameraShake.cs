/*
 * Animator state behaviour that copies amount and time into the GachaManager's CameraShake as
 * shakeAmount and shake, at the state entry or exit chosen by stateTiming.
 */
using UnityEngine;

public class SetCameraShake : StateMachineBehaviour {

	public enum StateTiming {
		None,
		StateEnter,
		StateExit,
	}

	public float amount;
	public float time;
	/// <summary>
	/// None leaves the shake untouched in both callbacks.
	/// </summary>
	public StateTiming stateTiming = StateTiming.None;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(stateTiming == StateTiming.StateEnter) {
			ManagerBase<GachaManager>.Instance.cameraShake.shakeAmount = amount;
			ManagerBase<GachaManager>.Instance.cameraShake.shake = time;
		}
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(stateTiming == StateTiming.StateExit) {
			ManagerBase<GachaManager>.Instance.cameraShake.shakeAmount = amount;
			ManagerBase<GachaManager>.Instance.cameraShake.shake = time;
		}
    }

}
