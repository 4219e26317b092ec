using UnityEngine;
using AC;

/// <summary>
/// Animator state behaviour that lets the AC character on the same object move again while the
/// state is active.
/// </summary>
public class TurnUnlocker : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	    Char parentChar = animator.GetComponent<Char>();
	    if (parentChar)
	    {
	        parentChar.canMove = true;
	    }
	}

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Char parentChar = animator.GetComponent<Char>();
        if (parentChar)
        {
            // Movement is re-enabled on every frame that layer 0 is not in a transition. During a
            // transition the current value is kept.
            parentChar.canMove |= !animator.IsInTransition(0);
        }
    }
}
