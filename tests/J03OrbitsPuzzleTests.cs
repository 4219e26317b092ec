/*
 * Builds an orbits puzzle with one orbit of radius 100 and two starting tokens, one green and one
 * red. Place rotates every token holder to put either colour on the line's path, and Press sends a
 * key so the puzzle can react to it. The test checks a lose, a restart, a win and re-entry. It
 * records the onLose and onWin events into one string, so both their order and their count are
 * checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J03OrbitsPuzzleTests : EngineTest
{
    OrbitsPuzzle puzzle;
    Transform tokens;
    /// <summary>
    /// Two distinct sprites let the assertions tell full hearts from empty hearts by reference.
    /// </summary>
    Sprite full = new Sprite(), empty = new Sprite();

    void Scene()
    {
        GameObject g = new GameObject("Orbits");
        g.SetActive(false);
        g.AddComponent<AudioSource>();
        puzzle = g.AddComponent<OrbitsPuzzle>();
        tokens = new GameObject("ElementsParent").transform;
        tokens.SetParent(g.transform, false);
        puzzle.GreenElementPrefab = Host.Prefab("GreenElement");
        puzzle.RedElementPrefab = Host.Prefab("RedElement");
        puzzle.LineTransform = new GameObject("Line").AddComponent<RectTransform>();
        puzzle.LineTransform.SetParent(g.transform, false);
        puzzle.LineTransform.localPosition = new Vector3(0, 5, 0);
        puzzle.LineSizeMarker = new GameObject("Marker").AddComponent<Image>().rectTransform;
        puzzle.LostMessage = new GameObject("Lost").AddComponent<CanvasGroup>();
        puzzle.HealthParent = new GameObject("Hearts").transform;
        // With this extra child already under HealthParent and MaxMistakes of 1, the test expects
        // exactly one heart child after start.
        new GameObject("OldHeart").transform.SetParent(puzzle.HealthParent, false);
        puzzle.HealthPrefab = Host.Prefab("Heart");
        puzzle.HealthPrefab.AddComponent<Image>();
        puzzle.FullHealth = full;
        puzzle.EmptyHealth = empty;
        puzzle.VictoryWindow = new GameObject("Victory");
        puzzle.GreenElementsPercent = 50;
        puzzle.LineMoveFrequency = 1;
        puzzle.LineMoveDistance = 50;
        puzzle.LineSensitivity = 10;
        puzzle.StartingElements = 2;
        puzzle.MaxMistakes = 1;
        puzzle.AddRedElements = 1;
        puzzle.Orbits.Add(100);
        g.SetActive(true);
        Host.Step();
        puzzle.StartPuzzle();
    }

    // Turns the orbits: at 0 degrees a token lies on the line's path, at 90 it is 100 above it.
    void Place(float green, float red)
    {
        // Each child of ElementsParent is expected to hold its token as child 0, with "Green" in
        // its name for green tokens.
        foreach (Transform e in tokens)
            e.localRotation = Quaternion.Euler(0, 0, e.GetChild(0).name.Contains("Green") ? green : red);
    }

    static void Press(KeyCode key)
    {
        // The key is held for one step and released on the next, so it reads as a single press.
        Host.SetKey(key, true);
        Host.Step();
        Host.SetKey(key, false);
        Host.Step();
    }

    [Fact]
    public void GreenHitsLoseAPressRestartsAndRedHitsWin()
    {
        Scene();
        string result = "";
        puzzle.onLose += p => result += "lose ";
        puzzle.onWin += p => result += "win ";
        Assert.Equal(1, puzzle.HealthParent.childCount);
        Assert.False(puzzle.VictoryWindow.activeSelf);
        // With green at 0 and red at 90, only the green token sits on the line's path. With
        // MaxMistakes of 1, one green hit loses.
        Place(0, 90);
        Press(KeyCode.F);
        Assert.Equal("lose ", result);
        Assert.Equal(1f, puzzle.LostMessage.alpha);
        Assert.Equal(empty, puzzle.HealthObjects[0].sprite);
        Assert.Equal(2, tokens.childCount);
        Assert.Equal(6f, puzzle.LineTransform.localPosition.y, 3);
        // Pressing this button after a loss clears the lost message and refills the heart, which
        // acts as a restart.
        Press(KeyCode.Joystick1Button0);
        Assert.Equal(0f, puzzle.LostMessage.alpha);
        Assert.Equal(full, puzzle.HealthObjects[0].sprite);
        // Now only the red token is on the path. The hit removes it, leaving one token, and wins.
        Place(90, 0);
        Press(KeyCode.Space);
        Assert.Equal("lose win ", result);
        Assert.Equal(1, tokens.childCount);
        Assert.True(puzzle.VictoryWindow.activeSelf);
        // A win disables the component, and StartPuzzle spawns two tokens again.
        Assert.False(puzzle.enabled);
        puzzle.StartPuzzle();
        Host.Step();
        Assert.Equal(2, tokens.childCount);
        Place(0, 90);
        Press(KeyCode.F);
        // After another loss, Exit and StartPuzzle reset the lost message without raising another
        // event.
        puzzle.Exit();
        puzzle.StartPuzzle();
        Host.Step();
        Assert.Equal("lose win lose ", result);
        Assert.Equal(0f, puzzle.LostMessage.alpha);
        Assert.Empty(Host.Errors);
    }
}
