/*
 * Passes the start, restart and exit button clicks to the serialized puzzle.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
    [SerializeField]
    private BasePuzzle puzzle;

    public void OnStartButtonClick()
    {
        puzzle.StartPuzzle();
    }

    public void OnRestartButtonClick()
    {
        puzzle.Restart();
    }

    public void OnExitButtonClick()
    {
        puzzle.Exit();
    }
}
