/*
 * On Awake, copies angleToZeroTurn into the AC character. Each frame after that, it feeds the
 * character's angleToTargetLeft into the named animator float.
 */
using UnityEngine;
using AC;

public class RotateAngleAffector : MonoBehaviour
{
	private Animator animator;
	private Char character;
	public string animatorParam = "RotateAngle";
	public float angleToZeroTurn = 30f;
	
	void Awake ()
	{
		animator = GetComponent<Animator>();
		character = GetComponent<Char>();
		character.angleToZeroTurn = angleToZeroTurn;
	}
	

	void Update ()
	{
		animator.SetFloat(animatorParam,character.angleToTargetLeft);
	}
}
