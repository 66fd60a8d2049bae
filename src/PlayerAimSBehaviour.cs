/*
 * On entering its animator state, starts a 0.3-second transition of the PlayerController's aim
 * weight down to 0. The transition starts from the current weight, capped at 1, and is shaped by
 * the curve set on this behaviour.
 */
using UnityEngine;

public class PlayerAimSBehaviour : StateMachineBehaviour
{
    public AnimationCurve curve;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        PlayerController.AimSBehaviour behaviour = animator.GetComponent<PlayerController>().behaviour;
        behaviour.prevVaule = Mathf.Min(1f, behaviour.curWeight);
        behaviour.targetVaule = 0f;
        behaviour.duration = 0.3f;
        behaviour.timeStarted = Time.time;
        behaviour.transitionCurve = curve;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
