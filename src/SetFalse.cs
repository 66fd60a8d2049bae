/*
 * Animator state behaviour that sets the bool parameter named boolName to false whenever its state
 * is entered.
 */
using UnityEngine;

public class SetFalse : StateMachineBehaviour
{

    public string boolName;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(boolName, false);
    }

}
