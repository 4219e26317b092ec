/*
 * Animator state behaviour that, while its state plays, sets the Char's turn speed to a fixed
 * value and blocks movement. It lets movement resume once the angle left to the target is small
 * and layer 0 is not in a transition. OnStateEnter caches the turn speed that OnStateExit
 * restores, so both must run for the same state.
 */
using UnityEngine;

namespace AC
{
	public class TurnLocker : StateMachineBehaviour 
	{
		private float turnSpeedCache = 0f; 
		public float turnSpeedMaxValue = 2.0f;
		public float angleToStartWalk = 5f;
		private Char character;

		override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			character = animator.GetComponent<Char>();

			if(character)
			{
				turnSpeedCache = character.turnSpeed;
				character.turnSpeed = turnSpeedMaxValue;
				character.canMove = false;
			}
		}

		override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(character)
			{
				// With the default of 5, walking unlocks once the remaining angle drops to 5 or
				// below, and speedAccum is zeroed first.
				if(character.angleToTargetLeft <= angleToStartWalk)
					if(!animator.IsInTransition(0))
			   		{
						character.speedAccum = 0f;
						character.canMove = true;
					}
			}
		
		}

		override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(character)
			{
				// Turn speed is restored and movement is unlocked.
				character.turnSpeed = turnSpeedCache;
				character.canMove = true;
			}
		}
	}
}
