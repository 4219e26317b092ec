/*
 * Tests the LabCode keypad: digits entered through the button methods appear right-aligned behind
 * asterisks, Enter checks them against the password, and a CutsceneStarter runs the win cutscene
 * after a correct code. Each test builds the same scene with a four-digit limit, password "1234"
 * and a one-second error pause.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LabCodeTests : EngineTest
{
    LabCode pad;
    Text door;

    void Scene()
    {
        GameObject keypad = new GameObject("Keypad");
        // The keypad's AudioSource is where the last test reads the played win sound.
        keypad.AddComponent<AudioSource>();
        pad = keypad.AddComponent<LabCode>();
        pad.PasswordText = new GameObject("PasswordText").AddComponent<Text>();
        pad.MainGroup = keypad.AddComponent<CanvasGroup>();
        pad.MaxTextLength = 4;
        pad.Password = "1234";
        pad.ErrorPauseLength = 1;
        door = new GameObject("Door").AddComponent<Text>();
        Cutscene win = new GameObject("Win").AddComponent<Cutscene>();
        win.actions.Add(new SetUIText { text = door, value = "open" });
        CutsceneStarter starter = keypad.AddComponent<CutsceneStarter>();
        starter.puzzle = pad;
        starter.winCutscene = win;
        // One step lets the components start up, which fills the display with "****".
        Host.Step();
    }

    [Fact]
    public void RightCodeWinsAndRunsTheCutscene()
    {
        Scene();
        Assert.Equal("****", pad.PasswordText.text);
        // The fifth digit is past the four-digit limit and is ignored.
        foreach (int d in new[] { 1, 2, 3, 4, 5 })
            pad.NumberButtonClick(d);
        Assert.Equal("1234", pad.PasswordText.text);
        pad.EnterButtonClick();
        // The win cutscene needs a step to run after Enter.
        Host.Step();
        Assert.Equal("open", door.text);
        // After a win the keypad no longer takes input.
        Assert.False(pad.MainGroup.interactable);
    }

    [Fact]
    public void WrongCodeShowsTheErrorThenAnEmptyPad()
    {
        Scene();
        pad.NumberButtonClick(9);
        // Digits fill from the right and asterisks pad the empty slots on the left.
        Assert.Equal("***9", pad.PasswordText.text);
        pad.EnterButtonClick();
        Assert.Equal("Error", pad.PasswordText.text);
        // With a one-second pause, "Error" is still shown at 0.9 s and is cleared by 1.1 s, when
        // input is allowed again.
        Host.Run(0.9f);
        Assert.Equal("Error", pad.PasswordText.text);
        Host.Run(0.2f);
        Assert.Equal("****", pad.PasswordText.text);
        Assert.True(pad.MainGroup.interactable);
        Assert.NotEqual("open", door.text);
    }

    [Fact]
    public void DeleteClearsAllThenTheRightCodePlaysWinSound()
    {
        Scene();
        pad.WinSound = AudioClip.Create("win", 100, 1, 100, false);
        pad.NumberButtonClick(7);
        pad.NumberButtonClick(8);
        Assert.Equal("**78", pad.PasswordText.text);
        // Delete clears every digit, not just the last one.
        pad.DeleteButtonClick();
        Assert.Equal("****", pad.PasswordText.text);
        foreach (int d in new[] { 1, 2, 3, 4 })
            pad.NumberButtonClick(d);
        pad.EnterButtonClick();
        // The source records exactly one one-shot, the win clip.
        Assert.Equal(new[] { pad.WinSound }, pad.GetComponent<AudioSource>().oneShotsPlayed);
        Assert.Empty(Host.Errors);
    }
}
