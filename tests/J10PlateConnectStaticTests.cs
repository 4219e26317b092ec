/*
 * Drives the static plate-connect game through StaticQuestSetup with 2 pairs and a 1 s label
 * delay. The game borrows its icons from a disabled PlateConnectDynamic that every point
 * references. Labels start visible and hide once the delay ends, a matched pair shows its labels
 * again, and a mismatch loses. Dispose restores the statics that the setup writes, including the
 * delay default of 10 that Scene asserts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J10PlateConnectStaticTests : EngineTest, IDisposable
{
    PlateConnectStatic game;
    PlatePoint[] points;
    int won, lost;
    Text log;

    void IDisposable.Dispose()
    {
        PlateConnectStatic.setup = false;
        PlateConnectStatic.pairsCount = 5;
        PlateConnectStatic.delay = 10;
        Dispose();
    }

    void Scene()
    {
        StaticQuestSetup setup = new GameObject("Setup").AddComponent<StaticQuestSetup>();
        setup.count = setup.gameObject.AddComponent<InputField>();
        setup.time = new GameObject("Time").AddComponent<InputField>();
        PlateConnectDynamic icons = new GameObject("Icons").AddComponent<PlateConnectDynamic>();
        // The component is disabled, so it serves only as a holder for the icons.
        icons.enabled = false;
        icons.icons = Enumerable.Range(0, 2).Select(i => new Sprite { name = "icon" + i }).ToArray();
        game = new GameObject("Game").AddComponent<PlateConnectStatic>();
        points = Enumerable.Range(0, 5).Select(i =>
        {
            PlatePoint p = new GameObject("P" + i).AddComponent<PlatePoint>();
            p.transform.SetParent(game.transform, false);
            p.puzzle = icons;
            p.icon = p.gameObject.AddComponent<Image>();
            return p;
        }).ToArray();
        game.onWin += p => won++;
        log = new GameObject("Log").AddComponent<Text>();
        CutsceneStarter starter = game.gameObject.AddComponent<CutsceneStarter>();
        starter.puzzle = game;
        starter.winCutscene = new GameObject("Won").AddComponent<AC.Cutscene>();
        starter.winCutscene.actions.Add(new SetUIText { text = log, value = "won" });
        ((BasePuzzle)game).onLose += p => lost++;
        Host.Step();
        Assert.Equal("10", setup.time.text);
        setup.count.text = "2";
        setup.time.text = "1";
        setup.SetupStatic();
        game.StartPuzzle();
    }

    PlatePoint[] Pair(int type)
    {
        return points.Where(p => p.gameObject.activeSelf && p.type == type).ToArray();
    }

    [Fact]
    public void LabelsHideAfterTheDelayAndMatchingEveryPairWins()
    {
        Scene();
        game.StartPuzzle();
        Assert.Equal(4, points.Count(p => p.gameObject.activeSelf && p.icon.enabled));
        Assert.All(Pair(1), p => Assert.Equal("icon1", p.icon.sprite.name));
        // The point is selected before the delay ends, and after 1.02 s every icon is hidden
        // anyway.
        Pair(0)[0].DoSelect();
        Host.Run(1.02f);
        Assert.DoesNotContain(points, p => p.icon.enabled);
        // Selecting the same point twice and then its partner still counts as a match, and both
        // labels stay shown.
        Pair(1)[0].DoSelect();
        Pair(1)[0].DoSelect();
        Pair(1)[1].DoSelect();
        Assert.True(Pair(1).All(p => p.icon.enabled));
        // Completing the second pair, in reverse order, wins once; the cutscene text updates only
        // after a step.
        Pair(0)[1].DoSelect();
        Pair(0)[0].DoSelect();
        Assert.Equal(1, won);
        Assert.Equal(0, lost);
        Host.Step();
        Assert.Equal("won", log.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMismatchLoses()
    {
        Scene();
        Host.Run(1.02f);
        // After one point of pair 0, a point of pair 1 is a mismatch that loses. The following
        // pick does not add a second loss.
        Pair(0)[0].DoSelect();
        Pair(1)[0].DoSelect();
        Pair(1)[1].DoSelect();
        Assert.Equal(1, lost);
        Assert.Equal(0, won);
        Assert.Empty(Host.Errors);
    }
}
