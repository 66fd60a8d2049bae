/*
 * Clears the DeathEffect Animator bool when its state exits, so the next PlayDeathEffect starts it
 * again.
 */
using UnityEngine;

public class DeathEffect : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("DeathEffect", false);
    }

    public void Death()
    {
    }
}
