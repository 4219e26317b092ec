/*
 * Wires one puzzle to every helper that listens to it: cutscene starter, win/lose sounds, puzzle
 * manager, a start action and a delayed starter. Each outcome must reach its cutscene text or its
 * one-shot sound. Sounds are read from AudioSource.playedAtPoint in play order.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J13PuzzleWiringTests : EngineTest
{
    Text log;

    Cutscene Say(string what)
    {
        Cutscene c = new GameObject(what).AddComponent<Cutscene>();
        c.actions.Add(new SetUIText { text = log, value = what });
        return c;
    }

    [Fact]
    public void StartersPadWinExitAndLoseRunCutscenesAndSounds()
    {
        log = new GameObject("Log").AddComponent<Text>();
        new GameObject("AC").AddComponent<Options>();
        // The start sound should play at this sfx volume and at the rig's position (1, 2, 3).
        Options.optionsData.sfxVolume = 0.5f;
        GameObject p = new GameObject("Puzzle");
        BasePuzzle puzzle = p.AddComponent<BasePuzzle>();
        // The puzzle begins inactive, and running PuzzleStartAction is expected to activate it.
        p.SetActive(false);
        GameObject rig = new GameObject("Rig");
        rig.transform.position = new Vector3(1, 2, 3);
        CutsceneStarter cs = rig.AddComponent<CutsceneStarter>();
        cs.puzzle = puzzle;
        cs.winCutscene = Say("win");
        cs.looseCutscene = Say("lose");
        cs.exitCutscene = Say("exit");
        PuzzleWinLooseSounds s = rig.AddComponent<PuzzleWinLooseSounds>();
        s.puzzle = puzzle;
        s.startSound = AudioClip.Create("start", 100, 1, 100, false);
        s.winSound = AudioClip.Create("won", 100, 1, 100, false);
        PuzzleManager m = rig.AddComponent<PuzzleManager>();
        // The manager's puzzle field is non-public, so it is set by reflection.
        typeof(PuzzleManager).GetField("puzzle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(m, puzzle);
        ActionList list = rig.AddComponent<ActionList>();
        list.actions.Add(new PuzzleStartAction { puzzle = puzzle });
        Host.Step();

        list.Interact();
        Assert.True(p.activeSelf);
        Assert.Equal("start", AudioSource.playedAtPoint[0].clip.name);
        Assert.Equal(0.5f, AudioSource.playedAtPoint[0].volume);
        Assert.Equal(new Vector3(1, 2, 3), AudioSource.playedAtPoint[0].position);
        // Holding joystick 1 button 6 is expected to win the puzzle, running the win cutscene and
        // playing the win sound.
        Host.SetKey(KeyCode.Joystick1Button6, true);
        Host.Step();
        Assert.Equal("win", log.text);
        Assert.Equal("won", AudioSource.playedAtPoint[1].clip.name);
        m.OnExitButtonClick();
        Assert.Equal("exit", log.text);
        // No lose sound is assigned, so losing only changes the text and the played-sound count
        // stays at 2.
        puzzle.Lose();
        Assert.Equal("lose", log.text);
        new GameObject("Starter").AddComponent<PuzleStarter>().puzzle = puzzle;
        // PuzleStarter starts the puzzle after a delay between 0.96 s and 1.02 s, checked by the
        // start sound.
        Host.Run(0.96f);
        Assert.Equal(2, AudioSource.playedAtPoint.Count);
        Host.Run(0.06f);
        Assert.Equal("start", AudioSource.playedAtPoint[2].clip.name);
        Assert.Empty(Host.Errors);
    }
}
