/*
 * Moves the assigned CharacterController by Physics.gravity times the frame time each frame.
 */
using UnityEngine;

public class GravityAffector : MonoBehaviour
{
	public CharacterController charController;
	
	void Update ()
	{
		charController.Move(Physics.gravity*Time.deltaTime);
	}
}
