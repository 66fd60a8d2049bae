/*
 * Starts camera effects by setting Animator bools, which DeathEffect and MatchStartedEffect clear
 * when their states exit; calls need Start to have run.
 */
using UnityEngine;

public class CameraPlayerEffects : MonoBehaviour {

    /*
     * Animation parameters: DeathEffect        (Bool)
     *                       MatchStartedEffect (Bool)
   */

    private Animator animator;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlayDeathEffect()
    {
        animator.SetBool("DeathEffect", true);
    }

    public void PlayMatchStartedEffect()
    {
        animator.SetBool("MatchStartedEffect", true);
    }
}
