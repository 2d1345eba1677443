using UnityEngine;

/// <summary>
/// Animator state hook: starts the item's fall and the camera zoom on GachaManager when this state
/// is entered.
/// </summary>
public class FallingSausage : StateMachineBehaviour

{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ManagerBase<GachaManager>.Instance.fallingSausage.SetTrigger("Fall");
        // The coroutine runs on GachaManager, since a StateMachineBehaviour is not a MonoBehaviour
        // and cannot run one.
        ManagerBase<GachaManager>.Instance.StartCoroutine(ManagerBase<GachaManager>.Instance.ZoomInAnim());
    }

}
