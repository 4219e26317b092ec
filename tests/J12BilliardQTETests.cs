/*
 * Tests the billiard timing bar. After StartPuzzle the line moves along the track. A single press
 * of Space, pad button 0 or F ends the run: a win when the line is inside the sensitivity region,
 * a loss otherwise. After each result the component is disabled until the next start.
 */
using UnityEngine;
using Xunit;

public class J12BilliardQTETests : EngineTest
{
    static RectTransform Rect(string name, float x, float width)
    {
        RectTransform r = new GameObject(name).AddComponent<RectTransform>();
        r.position = new Vector3(x, 0, 0);
        r.sizeDelta = new Vector2(width, 10);
        return r;
    }

    /// <summary>
    /// Press holds the key for one frame and then releases it, so each call counts as a single
    /// press.
    /// </summary>
    static void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        Host.Step();
        Host.SetKey(key, false);
    }

    [Fact]
    public void PressInsideTheRegionWinsOutsideLoses()
    {
        GameObject g = new GameObject("Billiard");
        g.AddComponent<AudioSource>();
        BilliardQTE qte = g.AddComponent<BilliardQTE>();
        qte.MovingLine = Rect("Line", 0, 2);
        qte.MoveDistance = Rect("Track", 0, 200);
        // The region is centred at x 50 and 20 wide, covering 40 to 60.
        qte.SensitivityRegion = Rect("Region", 50, 20);
        qte.MoveSpeed = 100;
        string result = "";
        qte.onWin += p => result += "win ";
        qte.onLose += p => result += "lose ";
        Host.Step();
        Host.Run(1);
        // Before StartPuzzle the line does not move.
        Assert.Equal(0, qte.MovingLine.position.x);
        qte.StartPuzzle();
        Host.Run(1.2f);
        Assert.Equal(80, qte.MovingLine.position.x, 3);
        // At x 80 the line is outside 40 to 60, so this press loses.
        Press(KeyCode.Space);
        Assert.Equal("lose ", result);
        Assert.False(qte.enabled);
        qte.StartPuzzle();
        Host.Run(0.2f);
        Press(KeyCode.JoystickButton0);
        Assert.Equal("lose win ", result);
        Assert.False(qte.enabled);
        qte.MoveDistance.localScale = qte.SensitivityRegion.localScale = Vector3.one * 2; // as on a canvas scaled by 2
        qte.StartPuzzle();
        Host.Run(5.1f);
        Press(KeyCode.F);
        Assert.Equal("lose win win ", result);
        Assert.Empty(Host.Errors);
    }
}
