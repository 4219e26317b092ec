/*
 * Sets up a power puzzle with five switchers and a lamp that follows switcher 2. The first three
 * switchers start in state 0 and count toward A, and the other two start in state 1 and count
 * toward B. Each test flips switchers and checks the fill amounts, the lamp colour, and how many
 * times onWin and onLose fired. The fill amounts scale at 100 per full bar, so 90 gives 0.9.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J04PowerPuzzleTests : EngineTest
{
    PowerPuzzle puzzle;
    PowerSwitcher[] sw;
    SpriteRenderer light;
    int wins, losses;

    // A gets 50+30+10 = 90 (optimal), B gets 40+35 = 75.
    void Scene()
    {
        GameObject root = new GameObject("Power");
        GameObject ui = new GameObject("UI");
        ui.SetActive(false);
        sw = new[] { 50, 30, 10, 40, 35 }.Select((v, i) =>
        {
            GameObject s = new GameObject("Switcher" + i);
            new GameObject("Label").AddComponent<TextMesh>().transform.SetParent(s.transform);
            s.SetActive(false);
            PowerSwitcher p = s.AddComponent<PowerSwitcher>();
            p.powerVal = v;
            // State 0 puts a switcher on A and state 1 puts it on B, which gives the sums in the
            // comment above.
            p.state = i < 3 ? 0 : 1;
            s.SetActive(true);
            return p;
        }).ToArray();
        GameObject lamp = new GameObject("Lamp");
        light = lamp.AddComponent<SpriteRenderer>();
        PowerIndicator ind = lamp.AddComponent<PowerIndicator>();
        ind.switcher = sw[2];
        ind.clrEnable = Color.green;
        ind.clrDisable = Color.red;
        puzzle = root.AddComponent<PowerPuzzle>();
        puzzle.powerA = new PowerPuzzle.PowerReciever();
        puzzle.powerB = new PowerPuzzle.PowerReciever();
        puzzle.powerIndicatorA = new GameObject("A").AddComponent<Image>();
        puzzle.powerIndicatorB = new GameObject("B").AddComponent<Image>();
        puzzle.ui = ui;
        puzzle.switchers = sw;
        puzzle.onWin += p => wins++;
        puzzle.onLose += p => losses++;
        Host.Step();
        puzzle.StartPuzzle();
        Host.Run(0.3f);
    }

    [Fact]
    public void MovingTenToBBalancesBothAndWins()
    {
        Scene();
        Assert.Equal("10", sw[2].GetComponentInChildren<TextMesh>().text);
        Assert.Equal(0.9f, puzzle.powerIndicatorA.fillAmount, 3);
        Assert.Equal(Color.green, light.color);
        // Moving 10 to B leaves A at 80 and B at 85, so the bars read 0.8 and 0.85 and the puzzle
        // wins. While switcher 2 moves, the other switchers are expected to be disabled.
        sw[2].Switch();
        Host.Run(0.1f);
        Assert.False(sw[0].enabled);
        Host.Run(0.35f);
        Assert.Equal(sw[2].stateBPosX, sw[2].transform.localPosition.x, 4);
        Assert.Equal(Color.red, light.color);
        Assert.Equal(0.8f, puzzle.powerIndicatorA.fillAmount, 3);
        Assert.Equal(0.85f, puzzle.powerIndicatorB.fillAmount, 3);
        Assert.Equal((1, 0), (wins, losses));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OverloadLosesOnceThenSwitchesBackAndRestarts()
    {
        Scene();
        // Moving 35 and then 40 from B to A gives A 165 and B 0, which is expected to lose once
        // and send both switchers back to state 1. After the move back, A reads 0.9 again, and
        // moving 10 then wins as in the first test.
        sw[4].Switch();
        sw[3].Switch();
        Host.Run(0.45f);
        Assert.Equal((0, 1), (wins, losses));
        Assert.Equal(1, sw[4].state);
        Assert.Equal(1, sw[3].state);
        Host.Run(0.6f);
        Assert.Equal(sw[4].stateBPosX, sw[4].transform.localPosition.x, 4);
        Assert.Equal(0.9f, puzzle.powerIndicatorA.fillAmount, 3);
        sw[2].Switch();
        Host.Run(0.5f);
        Assert.Equal((1, 1), (wins, losses));
        Assert.Empty(Host.Errors);
    }
}
