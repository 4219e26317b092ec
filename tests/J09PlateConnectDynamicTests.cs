/*
 * Drives the dynamic plate-connect game through StaticQuestSetup with 2 pairs and a 3 s turn. The
 * tests check the selection colour, the clips played at the Sounds object's position, the win and
 * lose dialogs, and the time taken off for a wrong pick. The setup writes static fields on
 * PlateConnectDynamic, so Dispose restores them before the base cleanup so that later tests start
 * from the defaults.
 */
using System;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J09PlateConnectDynamicTests : EngineTest, IDisposable
{
    PlateConnectDynamic game;
    PlatePoint[] points;
    GameObject winDialog, loseDialog, sounds;
    AudioClip connected = AudioClip.Create("connected", 100, 1, 100, false), missed = AudioClip.Create("missed", 100, 1, 100, false);

    void IDisposable.Dispose()
    {
        // The defaults are 5 pairs and 5 s, and Scene asserts that the count field shows "5"
        // before setup.
        PlateConnectDynamic.setup = false;
        PlateConnectDynamic.pairsCount = 5;
        PlateConnectDynamic.turnDuration = 5;
        Dispose();
    }

    void Scene()
    {
        new GameObject("PersistentEngine").AddComponent<Options>();
        StaticQuestSetup setup = new GameObject("Setup").AddComponent<StaticQuestSetup>();
        setup.dynamic = true;
        setup.count = setup.gameObject.AddComponent<InputField>();
        setup.time = new GameObject("Time").AddComponent<InputField>();
        game = new GameObject("Game").AddComponent<PlateConnectDynamic>();
        game.timer = new GameObject("Timer").AddComponent<Image>();
        game.icons = Enumerable.Range(0, 4).Select(i => new Sprite { name = "icon" + i }).ToArray();
        points = Enumerable.Range(0, 5).Select(i =>
        {
            PlatePoint p = new GameObject("P" + i).AddComponent<PlatePoint>();
            p.transform.SetParent(game.transform, false);
            p.puzzle = game;
            p.icon = p.gameObject.AddComponent<Image>();
            p.doneIndicator = new GameObject("Done").AddComponent<Image>().gameObject;
            p.doneIndicator.transform.SetParent(p.transform, false);
            p.done = Color.green;
            p.selected = Color.yellow;
            return p;
        }).ToArray();
        sounds = new GameObject("Sounds");
        sounds.transform.position = new Vector3(1, 2, 3);
        PlatePuzzleSpecificSounds s = sounds.AddComponent<PlatePuzzleSpecificSounds>();
        s.puzzle = game;
        s.connected = connected;
        s.notConnected = missed;
        WinDialog w = new GameObject("WinDialog").AddComponent<WinDialog>();
        w.gameLogic = game;
        w.gameObj = game.gameObject;
        winDialog = w.gameObject;
        LooseDialog l = new GameObject("LoseDialog").AddComponent<LooseDialog>();
        l.gameLogic = game;
        l.gameObj = game.gameObject;
        loseDialog = l.gameObject;
        Host.Step();
        Assert.Equal("5", setup.count.text);
        // The game object stays inactive until setup and StartPuzzle run, after which later
        // assertions expect it to be active.
        Assert.False(game.gameObject.activeSelf);
        setup.count.text = "2";
        setup.time.text = "3";
        setup.SetupDynamic();
        game.StartPuzzle();
        Host.Step();
    }

    PlatePoint Point(int type)
    {
        // Single throws unless exactly one active point has the type. The four active points are
        // expected to hold types 0 to 3, which pair as 0 with 2 and 1 with 3.
        return points.Single(p => p.gameObject.activeSelf && p.type == type);
    }

    void Pick(int type)
    {
        Point(type).DoSelect();
        Host.Step();
    }

    [Fact]
    public void PickingEveryPairWins()
    {
        Scene();
        Assert.Equal(4, points.Count(p => p.gameObject.activeSelf));
        Assert.Same(game.icons[3], Point(3).icon.sprite);
        // Picking a point marks it with the selected colour until its partner is picked.
        Pick(2);
        Assert.Equal(Color.yellow, Point(2).doneIndicator.GetComponent<Image>().color);
        Pick(0);
        // playedAtPoint records each clip played at a point, and Single checks that exactly one
        // was played.
        Assert.Equal(connected, AudioSource.playedAtPoint.Single().clip);
        Assert.Equal(sounds.transform.position, AudioSource.playedAtPoint[0].position);
        Assert.False(Point(0).interactive || Point(2).interactive);
        Assert.True(Point(0).doneIndicator.activeSelf && !Point(1).doneIndicator.activeSelf);
        // Picking the already connected point 0 again does not disturb the next pair, 1 with 3.
        Pick(0);
        Pick(1);
        Assert.False(Point(1).interactive);
        Pick(3);
        Assert.True(winDialog.activeSelf);
        Assert.False(game.gameObject.activeSelf || loseDialog.activeSelf);
        // Starting again after the win makes the points interactive once more. After Restart, 2 s
        // stays under the 3 s turn, so no lose dialog appears.
        game.StartPuzzle();
        Host.Step();
        Assert.True(Point(0).interactive);
        game.Restart();
        Host.Run(2f);
        Assert.False(loseDialog.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // A wrong pick costs SubTimeWhenFail (2 s) of the 3 s turn, so the turn runs out a second later.
    [Fact]
    public void AWrongPickCostsTimeAndTheTimerLoses()
    {
        Scene();
        Pick(0);
        Pick(1);
        Assert.Equal(missed, AudioSource.playedAtPoint.Single().clip);
        // The 3 s turn minus the 2 s penalty leaves about 1 s, roughly a third of the full bar.
        Assert.True(game.timer.fillAmount < 0.35f);
        Host.Run(0.9f);
        Assert.True(game.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(loseDialog.activeSelf);
        Assert.False(game.gameObject.activeSelf || winDialog.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDialogsServeAnyPuzzle()
    {
        // A plain BasePuzzle shows that both dialogs respond to its Win and Lose. Each dialog is
        // hidden after the first step and shown by the matching call.
        BasePuzzle puzzle = new GameObject("Puzzle").AddComponent<BasePuzzle>();
        WinDialog w = new GameObject("Win").AddComponent<WinDialog>();
        LooseDialog l = new GameObject("Lose").AddComponent<LooseDialog>();
        w.gameLogic = l.gameLogic = puzzle;
        w.gameObj = l.gameObj = puzzle.gameObject;
        Host.Step();
        Assert.False(w.gameObject.activeSelf || l.gameObject.activeSelf);
        puzzle.Lose();
        Assert.True(l.gameObject.activeSelf);
        puzzle.Win();
        Assert.True(w.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
