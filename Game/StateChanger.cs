/*
 * Whenever its animator state is entered, sets the named integer parameter to ChangeTo.
 */
using UnityEngine;

public class StateChanger : StateMachineBehaviour
{
    public string ParmeterName;
    public int ChangeTo;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger(ParmeterName, ChangeTo);
    }
}
