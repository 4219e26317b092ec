/*
 * Fills the AC namespace's LocalVariables with Code0 to Code3 set to 4, 0, 7 and 2, then builds a
 * keypad whose code is read from those variables and a hint that displays Code2 and Code0. The
 * tests type digits with SetNumber and submit with Enter, checking the entry text, the raycaster,
 * the one-shot sounds and, through CutsceneStarter, the win cutscene. The second test changes
 * Code3 at runtime to show that the keypad uses the new value.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J07PasswordPuzzleTests : EngineTest
{
    PasswordPuzzle pad;
    PasswordHint hint;
    AudioClip good = AudioClip.Create("good", 100, 1, 100, false), wrong = AudioClip.Create("wrong", 100, 1, 100, false);

    void Scene()
    {
        LocalVariables vars = new GameObject("GameEngine").AddComponent<LocalVariables>();
        int[] values = { 4, 0, 7, 2 };
        for (int i = 0; i < 4; i++)
            vars.localVars.Add(new GVar { id = i, label = "Code" + i, val = values[i] });
        GameObject keypad = new GameObject("Keypad");
        pad = keypad.AddComponent<PasswordPuzzle>();
        pad.currentPas = new GameObject("Entry").AddComponent<Text>();
        pad.raycaster = keypad.AddComponent<GraphicRaycaster>();
        pad.soundSource = keypad.AddComponent<AudioSource>();
        pad.goodPass = good;
        pad.wrongPass = wrong;
        pad.vars = new[] { "Code0", "Code1", "Code2", "Code3" };
        keypad.AddComponent<PasswordView>().viewText = pad.currentPas;
        hint = new GameObject("Hint").AddComponent<PasswordHint>();
        hint.vars = new[] { "Code2", "Code0" };
        hint.hintViews = new[] { new GameObject("H0").AddComponent<Text>(), new GameObject("H1").AddComponent<Text>() };
        Host.Step();
        pad.StartPuzzle();
    }

    [Fact]
    public void RightDigitsThenEnterWin()
    {
        Scene();
        Text door = new GameObject("Door").AddComponent<Text>();
        Cutscene win = new GameObject("Win").AddComponent<Cutscene>();
        win.actions.Add(new SetUIText { text = door, value = "open" });
        CutsceneStarter starter = pad.gameObject.AddComponent<CutsceneStarter>();
        starter.puzzle = pad;
        starter.winCutscene = win;
        Host.Step();
        Assert.Equal("7", hint.hintViews[0].text);
        Assert.Equal("4", hint.hintViews[1].text);
        foreach (int d in new[] { 4, 0, 7, 2, 9 })
            pad.SetNumber(d);
        Assert.Equal("4072", pad.currentPas.text);
        pad.Enter();
        // The cutscene's SetUIText action shows on the door only after a step.
        Host.Step();
        Assert.Equal("open", door.text);
        Assert.False(pad.raycaster.enabled);
        Assert.Equal(new[] { good }, pad.soundSource.oneShotsPlayed);
        Assert.Empty(Host.Errors);
    }

    // The code follows the variables as they change; a wrong entry plays wrongPass and clears.
    [Fact]
    public void CodeFollowsTheVariablesAndAWrongEntryClears()
    {
        Scene();
        // After Code3 changes to 5, 4072 becomes wrong and 4075 becomes right.
        KickStarter.localVariables.localVars[3].SetValue(5);
        Host.Step();
        foreach (int d in new[] { 4, 0, 7, 2 })
            pad.SetNumber(d);
        pad.Enter();
        // A wrong entry clears the text and keeps the raycaster enabled, so the player can type
        // again.
        Assert.Equal("", pad.currentPas.text);
        Assert.True(pad.raycaster.enabled);
        Assert.Equal(new[] { wrong }, pad.soundSource.oneShotsPlayed);
        foreach (int d in new[] { 4, 0, 7, 5 })
            pad.SetNumber(d);
        pad.Enter();
        Assert.False(pad.raycaster.enabled);
        Assert.Empty(Host.Errors);
    }
}
