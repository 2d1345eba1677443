using UnityEngine;

/// <summary>
/// Animator state hook at the end of the draw animation; on entry it only writes a log line.
/// </summary>
public class GachaAnimEnd : StateMachineBehaviour
{

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.LogWarning("animEnd");

    }
}
