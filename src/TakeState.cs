/*
 * Animator state behaviour that enables the hand IK's moveFix on entry. While the state runs, it
 * sets the solver's position weight from the curve at the state's normalized time. On exit it
 * disables moveFix and sets the weight to zero.
 */
using UnityEngine;

public class TakeState : StateMachineBehaviour
{
	private BipedalHandIK handIK;
	public AnimationCurve curve;
	
	 override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Experimental.Director.AnimatorControllerPlayable controller)
	{
		// Update and exit reuse the component fetched here.
		handIK = animator.GetComponent<BipedalHandIK>();
		handIK.moveFix.enabled = true;
		base.OnStateEnter(animator, stateInfo, layerIndex, controller);
	}
	
	 override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		handIK.moveFix.enabled = false;
		handIK.ik.solver.SetIKPositionWeight(0f);
		base.OnStateExit(animator, stateInfo, layerIndex);
	}
	
	 override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Experimental.Director.AnimatorControllerPlayable controller)
	{
		// normalizedTime counts loops, for example 1.5 midway through a second pass, so a looping
		// state samples the curve past 1.
		handIK.ik.solver.SetIKPositionWeight(curve.Evaluate(stateInfo.normalizedTime));
		base.OnStateUpdate(animator, stateInfo, layerIndex, controller);
	}
}
