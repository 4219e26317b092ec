/*
 * Types a Text label's content out one character at a time at speed characters per second, waits
 * refillDelay, and repeats while loop is set. Start hides the label for 0.1 s, then captures its
 * text and begins typing. Later enables restart typing only when playOnEnable is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PerSymbolText : MonoBehaviour
{
	public Text label;
	private string originalText;
	private bool launched;
	public int speed = 50;
	public float refillDelay = 1f;
	public bool loop;
	public bool playOnEnable;

	void OnEnable()
	{
		if (playOnEnable && launched)
		{
			// Puts the full text back first, so re-enabling during typing does not capture a
			// partial string.
			if (!string.IsNullOrEmpty(originalText))
			{
				label.text = originalText;
			}
			originalText = label.text;
			label.text = string.Empty;
			StartCoroutine(TextLayout());
		}
	}

	private IEnumerator Start()
	{
		label.enabled = false;
		yield return new WaitForSeconds(0.1f);
		originalText = label.text;
		label.text = string.Empty;
		launched = true;
		label.enabled = true;
		StartCoroutine(TextLayout());
	}

	private IEnumerator TextLayout()
	{
		do
		{
			label.text = string.Empty;
			for (int i = 0; i < originalText.Length; i++)
			{
				label.text += originalText[i];
				// Example: speed 50 gives 0.02 s per character.
				yield return new WaitForSeconds(1f / speed);
			}
			yield return new WaitForSeconds(refillDelay);
		} while (loop);
	}

}
