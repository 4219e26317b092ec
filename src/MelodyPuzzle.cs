/*
 * Melody-code puzzle. Each button click appends that button's index as text to the input, plays
 * its note and advances the progress bar, and all buttons stay locked while the note plays. When
 * the input is as long as the password, it is compared after a pause: a match plays the success
 * clip and wins, and a mismatch plays the fail clip and restarts. Coroutines chain each clip to
 * its next step, and one audio source plays one clip at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MelodyPuzzle : BasePuzzle
{
	[Header("General")]
    public string password;

	[SerializeField]
	private float repeatStartDelay;

	[Header("UI Elements")]
    [SerializeField]
	private Button[] buttons;

    [SerializeField]
	private Button ResetButton;

    [SerializeField]
	private Text failText;

    [SerializeField]
	private Text successText;

    [Header("Audio Settings")]
    [SerializeField]
	private AudioSource audioSource;

    [SerializeField]
	private AudioClip[] notes;

    [SerializeField]
	private AudioClip failClip;

    [SerializeField]
	private AudioClip successClip;
	
    [Header("Progress Bar")]
    [SerializeField]
    private SimpleProgressBar progressBar;
	
	private string input;

	void Start()
	{
	    progressBar.MaxValue = password.Length;
	    progressBar.Value = 0;

	    for (int i = 0; i < buttons.Length; ++i)
		{
			// A copy of the loop index, so each listener keeps its own button number instead of
			// sharing the loop variable.
			int cur = i;
			buttons[i].onClick.AddListener(() => OnButtonClick(cur));
		}
	}

    public override void StartPuzzle()
    {
        base.StartPuzzle();
        progressBar.MaxValue = password.Length;
        progressBar.Value = 0;
        failText.gameObject.SetActive(false);
        input = string.Empty;
    }

	public override void Restart()
    {
        base.Restart();
		// Shown here because a failed check ends in Restart; Reset hides it again.
		failText.gameObject.SetActive(true);
		successText.gameObject.SetActive(false);
        progressBar.MaxValue = password.Length;
        progressBar.Value = 0;
        foreach(var n in buttons)
            n.interactable = true;
        ResetButton.interactable = true;
        input = string.Empty;
    }

    /// <summary>
    /// Same as Restart, but with no fail message.
    /// </summary>
    public void Reset()
    {
        Restart();
        failText.gameObject.SetActive(false);
        successText.gameObject.SetActive(false);
    }

    public override void Exit()
    {
        failText.gameObject.SetActive(false);
        successText.gameObject.SetActive(false);
        input = string.Empty;
        base.Exit();
    }
    
    public void OnButtonClick(int index)
    {
        EventSystem.current.SetSelectedGameObject(null);
        failText.gameObject.SetActive(false);
        // Indexes are appended as decimal text, so password "0213" expects buttons 0, 2, 1 and 3
        // in that order, and index 12 would add two characters.
        input += index.ToString();
		progressBar.Value = input.Length;
        foreach (var b in buttons)
            b.interactable = false;
        ResetButton.interactable = false;

        if (input.Length == password.Length)
        {
			// The check coroutine waits this note's length plus repeatStartDelay after the note
			// has already finished. With a 1 s note and a 0.5 s delay, the comparison runs 2.5 s
			// after the click.
			StartCoroutine(PlayAndInvokeAfter(notes[index], () =>
            {
				StartCoroutine(PlayAndCheck(notes[index].length + repeatStartDelay));
            }));
        }
        else
        {
			StartCoroutine(PlayAndInvokeAfter(notes[index], () =>
            {
				foreach (var b in buttons)
					b.interactable = true;
				ResetButton.interactable = true;
            }));
        }
    }
    
    public override void Win()
    {
        failText.gameObject.SetActive(false);
        successText.gameObject.SetActive(true);
        base.Win();
    }

    IEnumerator PlayAndCheck(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The buttons stay locked through the result clip. Restart unlocks them; after Win they
        // stay locked.
        foreach (var b in buttons)
            b.interactable = false;
        ResetButton.interactable = false;
        if (input == password)
        {
			StartCoroutine(PlayAndInvokeAfter(successClip, Win));
        }
        else
        {
			StartCoroutine(PlayAndInvokeAfter(failClip, Restart));
        }
    }

	IEnumerator PlayAndInvokeAfter(AudioClip clip, System.Action action)
	{
		PlayClip(clip);
		yield return new WaitForSeconds(clip.length);
		action.Invoke();
	}

	void PlayClip(AudioClip clip)
	{
		// Stopping first means a new clip cuts off whatever was playing.
		audioSource.Stop();
		audioSource.clip = clip;
		audioSource.Play();
	}
}
