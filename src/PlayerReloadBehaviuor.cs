/*
 * Counterpart of the aim behaviour for reloading. On entering the state, or the state machine
 * holding it, it starts a 0.3-second transition of the PlayerController's aim weight up to 1. The
 * transition starts from the current weight, floored at 0, and is shaped by this behaviour's
 * curve.
 */
using UnityEngine;

public class PlayerReloadBehaviuor : StateMachineBehaviour 
{
	public AnimationCurve curve;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		PlayerController.AimSBehaviour behaviour = animator.GetComponent<PlayerController>().behaviour;
		behaviour.prevVaule = Mathf.Max(0f, behaviour.curWeight);
		behaviour.targetVaule = 1f;
		behaviour.duration = 0.3f;
		behaviour.timeStarted = Time.time;
		behaviour.transitionCurve = curve;
	}

	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		PlayerController.AimSBehaviour behaviour = animator.GetComponent<PlayerController>().behaviour;
		behaviour.prevVaule = Mathf.Max(0f, behaviour.curWeight);
		behaviour.targetVaule = 1f;
		behaviour.duration = 0.3f;
		behaviour.timeStarted = Time.time;
		behaviour.transitionCurve = curve;
	}
}
