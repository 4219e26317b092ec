/*
 * Keypad password puzzle. Digits are appended up to MaxTextLength, and the display is padded with
 * leading '*'. Delete clears the whole entry. Enter compares the entry with Password exactly: on a
 * match the puzzle is won, otherwise ErrorText shows for ErrorPauseLength seconds while the
 * buttons are disabled. Start disables input and then calls StartPuzzle, which resets the entry
 * and enables input again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using AC;

// ReSharper disable PossibleNullReferenceException
public class LabCode : BasePuzzle {

    public Text PasswordText;
    public CanvasGroup MainGroup;
    public List<GameObject> AvaliableButtons;

    [Space]
    public int MaxTextLength;
    public string Password;

    [Space]
    public AudioClip WinSound;
    public AudioClip ButtonSound;
    public AudioClip WrongPassword;
    private AudioSource _source;

    private string _enteredPassword = string.Empty;

    private bool _error;

    public int ErrorPauseLength = 3;

    public string ErrorText = "Error";

    void Start()
    {
        _source = GetComponent<AudioSource>();
        MainGroup.interactable = false;
        StartPuzzle();
    }

    public void NumberButtonClick(int number)
    {
        // Digits past the limit are dropped, but the click sound still plays.
        if (_enteredPassword.Length < MaxTextLength)
        {
            _enteredPassword += number.ToString();
            SetText();
        }

        if (ButtonSound != null)
        {
            _source.PlayOneShot(ButtonSound);
        }
    }

    public void DeleteButtonClick()
    {
        if (_enteredPassword.Length > 0)
        {
            // This clears the whole entry, not just the last digit.
            _enteredPassword = string.Empty;
            SetText();
        }

        if (ButtonSound != null)
        {
            _source.PlayOneShot(ButtonSound);
        }
    }

    void SetText()
    {
        PasswordText.text = string.Empty;

        // With MaxTextLength 4 and entry "12", the display reads "**12".
        for (int i = 0; i < MaxTextLength - _enteredPassword.Length; i++)
        {
            PasswordText.text += '*';
        }

        PasswordText.text += _enteredPassword;
    }

    public void EnterButtonClick()
    {

        // A Password longer than MaxTextLength can never be entered, so it never matches.
        if (_enteredPassword == Password)
        {
            Win();
        }
        else
            {
                // The string form lets a repeated wrong entry stop the running pause and start a
                // fresh one.
                StopCoroutine("ShowErrorText");
                StartCoroutine("ShowErrorText");

                if (WrongPassword != null)
                {
                    _source.PlayOneShot(WrongPassword);
                }
            }

    }

    public override void StartPuzzle ()
	{
		base.StartPuzzle ();
        _enteredPassword = string.Empty;
        _error = false;
        SetText();
        MainGroup.interactable = true;
	}

	public override void Exit ()
	{
		base.Exit ();
        MainGroup.interactable = false;
	}

	public override void Win ()
	{
		base.Win ();
        if (WinSound != null)
        {
            _source.PlayOneShot(WinSound);
        }
        MainGroup.interactable = false;
	}

    IEnumerator ShowErrorText()
    {
        // The entry is cleared first, so after the pause the display shows only '*'.
        _enteredPassword = string.Empty;
        MainGroup.interactable = false;
        PasswordText.text = ErrorText;
        yield return new WaitForSeconds(ErrorPauseLength);
        SetText();
        MainGroup.interactable = true;

    }
}
