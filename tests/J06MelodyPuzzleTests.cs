/*
 * Builds a melody puzzle with three note buttons and the password "201", starts it through
 * DebugMelodyPuzzle, and plays notes by clicking buttons. The tests check the progress bar, button
 * locking, the clip on the AudioSource, the success and fail texts, and the win count. Each clip
 * has 300 to 400 samples at 1000 Hz, so it lasts 0.3 to 0.4 s.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J06MelodyPuzzleTests : EngineTest
{
    MelodyPuzzle puzzle;
    DebugMelodyPuzzle debug;
    Button[] buttons = new Button[3];
    Text fail, success;
    RectTransform bar;
    AudioSource audio;
    AudioClip failClip = AudioClip.Create("fail", 400, 1, 1000, false), successClip = AudioClip.Create("success", 400, 1, 1000, false);
    int wins;

    // Inspector-style: sets a (private, serialized) field by name.
    static void Set(object o, string field, object v)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, v);
    }

    void Scene()
    {
        // Sets up an EventSystem before the UI objects are created and activated.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject root = new GameObject("Melody");
        root.SetActive(false);
        RectTransform frame = new GameObject("Frame", typeof(RectTransform)).GetComponent<RectTransform>();
        // The frame is 300 wide. Each correct note is expected to add 100 to the bar width, with
        // the bar's centre at half its width: 100 wide and centred at 50 after the first note.
        frame.sizeDelta = new Vector2(300f, 20f);
        bar = new GameObject("Bar", typeof(RectTransform)).GetComponent<RectTransform>();
        bar.SetParent(frame, false);
        SimpleProgressBar progress = root.AddComponent<SimpleProgressBar>();
        Set(progress, "bar", bar);
        puzzle = root.AddComponent<MelodyPuzzle>();
        puzzle.password = "201";
        Set(puzzle, "repeatStartDelay", 0.2f);
        for (int i = 0; i < 3; i++)
            buttons[i] = new GameObject("Note" + i).AddComponent<Button>();
        Set(puzzle, "buttons", buttons);
        Set(puzzle, "ResetButton", new GameObject("Reset").AddComponent<Button>());
        Set(puzzle, "failText", fail = new GameObject("Fail").AddComponent<Text>());
        Set(puzzle, "successText", success = new GameObject("Success").AddComponent<Text>());
        Set(puzzle, "audioSource", audio = root.AddComponent<AudioSource>());
        Set(puzzle, "notes", new[] { 0, 1, 2 }.Select(i => AudioClip.Create("n" + i, 300, 1, 1000, false)).ToArray());
        Set(puzzle, "progressBar", progress);
        Set(puzzle, "failClip", failClip);
        Set(puzzle, "successClip", successClip);
        puzzle.onWin += p => wins++;
        debug = root.AddComponent<DebugMelodyPuzzle>();
        Set(debug, "melodyPuzzle", puzzle);
        // Success starts hidden, so the later assertion shows that it was switched on.
        success.gameObject.SetActive(false);
        root.SetActive(true);
        Host.Step();
        debug.OnStartBtnClick();
    }

    void Play(params int[] notes)
    {
        // The 0.32 s wait after each click outlasts a 0.3 s note clip.
        foreach (int n in notes)
        {
            buttons[n].OnPointerClick(null);
            Host.Run(0.32f);
        }
    }

    [Fact]
    public void TheRightMelodyShowsSuccessAndWins()
    {
        Scene();
        Assert.False(fail.gameObject.activeSelf);
        Play(2);
        Assert.Equal(new Vector2(100f, 50f), new Vector2(bar.sizeDelta.x, bar.anchoredPosition.x));
        Play(0, 1);
        Assert.Equal(300f, bar.sizeDelta.x);
        // After the third note the buttons are locked until the result is shown.
        Assert.False(buttons[0].interactable);
        Host.Run(0.9f);
        Assert.Equal(successClip, audio.clip);
        Assert.True(success.gameObject.activeSelf);
        Assert.Equal(1, wins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NotesLockTheButtonsAndAWrongMelodyFailsAndRestarts()
    {
        Scene();
        buttons[1].OnPointerClick(null);
        // This click lands while note 1 is still playing, so it is ignored: the clip stays n1 and
        // the bar grows only once.
        buttons[2].OnPointerClick(null);
        Host.Run(0.32f);
        Assert.Equal("n1", audio.clip.name);
        Assert.Equal(100f, bar.sizeDelta.x);
        // The sequence 1, 1, 1 does not match "201". The fail clip plays first, and the fail text
        // appears only after another 0.4 s. After that the buttons are interactable again and the
        // bar is empty.
        Play(1, 1);
        Host.Run(0.5f);
        Assert.Equal(failClip, audio.clip);
        Assert.False(fail.gameObject.activeSelf);
        Host.Run(0.4f);
        Assert.True(fail.gameObject.activeSelf);
        Assert.True(buttons[0].interactable);
        Assert.Equal(0f, bar.sizeDelta.x);
        Assert.Equal(0, wins);
        Assert.Empty(Host.Errors);
    }
}
