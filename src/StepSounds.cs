/*
 * Plays the left or right step clip through the assigned Sound when StepL or StepR is called,
 * skipping clips that are unassigned.
 */
using UnityEngine;
using AC;

public class StepSounds : MonoBehaviour
{
	public Sound sound;
	public AudioClip stepLeft;
	public AudioClip stepRight;
	

	public void StepL()
	{
		if (stepLeft)
			sound.PlaySafe(stepLeft,false);
	}
	
	public void StepR()
	{
		if (stepRight)
			sound.PlaySafe(stepRight,false);
	}
}
