/*
 * Entering the attached animator state spawns the gacha smoke effect and plays an explosion sound.
 */
using UnityEngine;

public class StableFallingSausage : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		ManagerBase<GachaManager>.Instance.CreateSmoke();
		ManagerBase<SoundManager>.Instance.PlaySe("Explode_10", 1f, 1f);
    }
}
