/*
 * Builds a path puzzle scene and drives it with clicks, axis input and button input. Each test
 * checks which cells are shown, the aim position, win events, the enabled flags and logged errors.
 * Scene must run before Cell or Shown, because both read the grid and the puzzle width that Scene
 * sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J01PathPuzzleTests : EngineTest
{
    PathPuzzle puzzle;
    RectTransform grid;
    Sprite active = new Sprite(), passive = new Sprite();

    /// <summary>
    /// The cell prefab gets an Image holding the active sprite, a PathPuzzleGridElement and a child
    /// Image named DirectionSprite. Shown finds these by component type and by that child name. The
    /// grid gets 100 units per cell in each direction, and the one Host.Step lets the puzzle build
    /// itself before any assert runs.
    /// </summary>
    void Scene(int width, int height, int pathLength)
    {
        GameObject cell = Host.Prefab("Cell");
        cell.AddComponent<Image>().sprite = active;
        cell.AddComponent<PathPuzzleGridElement>();
        new GameObject("DirectionSprite").AddComponent<Image>().transform.SetParent(cell.transform, false);
        GameObject g = new GameObject("PathPuzzle");
        g.AddComponent<AudioSource>();
        puzzle = g.AddComponent<PathPuzzle>();
        puzzle.CellPrefab = cell;
        grid = new GameObject("Grid").AddComponent<GridLayoutGroup>().GetComponent<RectTransform>();
        grid.sizeDelta = new Vector2(100 * width, 100 * height);
        puzzle.GridTransform = grid;
        puzzle.EntranceObj = new GameObject("Entrance").AddComponent<RectTransform>();
        puzzle.ExitObj = new GameObject("Exit").AddComponent<RectTransform>();
        puzzle.Aim = new GameObject("Aim").AddComponent<Image>();
        puzzle.GridWidth = width;
        puzzle.GridHeight = height;
        // Setting both limits to the same value asks for a path of exactly pathLength cells.
        puzzle.MinPathLength = puzzle.MaxPathLength = pathLength;
        puzzle.PassiveCellSprite = passive;
        puzzle.LineSprite = new Sprite();
        puzzle.CornerSprite = new Sprite();
        puzzle.StickSensitivity = 0.5f;
        Host.Step();
    }

    /// <summary>
    /// Grid children are read in row-major order. For example, in a 3-by-1 grid Cell(2, 0) is child
    /// 0 * 3 + 2 = 2. This holds only if the puzzle adds cells row by row.
    /// </summary>
    Transform Cell(int x, int y)
    {
        return grid.GetChild(y * puzzle.GridWidth + x);
    }

    /// <summary>
    /// A cell counts as shown only when both checks hold: its Image still has the active sprite,
    /// not the passive one, and its DirectionSprite image is enabled.
    /// </summary>
    bool Shown(int x, int y)
    {
        return Cell(x, y).GetComponent<Image>().sprite == active && Cell(x, y).Find("DirectionSprite").GetComponent<Image>().enabled;
    }

    [Fact]
    public void TurningTheRowBackConnectsItAndWins()
    {
        Scene(3, 1, 3);
        int wins = 0;
        puzzle.onWin += p => wins++;
        Assert.Equal(3, grid.childCount);
        // A 300-by-100 grid of 3 by 1 cells gives each cell 100 by 100.
        Assert.Equal(new Vector2(100, 100), grid.GetComponent<GridLayoutGroup>().cellSize);
        // With a 3-cell path in a 3-cell row, the first two cells start shown and the last one
        // does not.
        Assert.True(Shown(0, 0) && Shown(1, 0) && !Shown(2, 0));
        Assert.True(puzzle.Aim.enabled);
        Cell(2, 0).GetComponent<PathPuzzleGridElement>().OnClick(); // out of reach: not turned
        // The axis is held at 1 for exactly one step and then released, so the aim moves only
        // once.
        Host.SetAxis("Horizontal", 1);
        Host.Step();
        Host.SetAxis("Horizontal", 0);
        Assert.Equal(150, puzzle.Aim.transform.localPosition.x);
        // The button is held for exactly one step, so it counts as a single press.
        Host.SetKey(KeyCode.Joystick1Button0, true);
        Host.Step();
        Host.SetKey(KeyCode.Joystick1Button0, false);
        Assert.True(Shown(2, 0));
        // Showing the third cell alone does not yet win.
        Assert.Equal(0, wins);
        // Clicking the third cell now counts: this click raises onWin once, and it hides the aim
        // and disables the puzzle.
        Cell(2, 0).GetComponent<PathPuzzleGridElement>().OnClick();
        Assert.Equal(1, wins);
        Assert.False(puzzle.Aim.enabled);
        Assert.False(puzzle.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMaximumLeftAtZeroTakesTheMinimum()
    {
        // Both path limits are 0 here on a 3-by-2 grid.
        Scene(3, 2, 0);
        // The setup step is expected to raise the maximum from 0 to 3.
        Assert.Equal(3, puzzle.MaxPathLength);
        Assert.Empty(Host.Errors);
    }
}
