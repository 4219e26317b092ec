/*
 * Makes an Image glitch: while enabled it shows the default sprite and waits a random time between
 * the minimum and maximum. It then flashes six random glitch sprites, each held for
 * timeBetweenGlitch, and returns to the default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Logo_noise : MonoBehaviour
{
	private Image thisImage;
	public Sprite defaultSprite;
	public Sprite[] glitchSprites;
	public float timeBeforeGlitchMin = 4f;
	public float timeBeforeGlitchMax = 8f;
	public float timeBetweenGlitch = 0.05f;
	private Coroutine glitchRoutine;

	public void OnEnable()
	{
		glitchRoutine = StartCoroutine(Glitch());
	}
	public void OnDisable()
	{
		// Disabling stops the loop; the next enable starts a new loop from the default sprite.
		if (glitchRoutine != null)
		{
			StopCoroutine(glitchRoutine);
			glitchRoutine = null;
		}
	}

	private IEnumerator Glitch()
	{
		thisImage = GetComponent<Image>();
		thisImage.sprite = defaultSprite;
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(timeBeforeGlitchMin, timeBeforeGlitchMax));
			for (int i = 0; i < 6; i++)
			{
				thisImage.sprite = glitchSprites[Random.Range(0, glitchSprites.Length)];
				yield return new WaitForSeconds(timeBetweenGlitch);
			}
			thisImage.sprite = defaultSprite;
		}
	}
}
