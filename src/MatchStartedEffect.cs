/*
 * Clears the MatchStartedEffect Animator bool when its state exits, so a later
 * PlayMatchStartedEffect starts it again.
 */
using UnityEngine;

public class MatchStartedEffect : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("MatchStartedEffect", false);
    }

    public void Death()
    {
    }
}
