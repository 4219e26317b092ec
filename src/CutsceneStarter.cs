/*
 * Plays a cutscene for the way a puzzle ends. Start subscribes to the assigned puzzle's events,
 * and win, lose or exit each run their cutscene through Interact when one is assigned. Starting
 * the puzzle clears the used flag, and each ending sets it.
 */
using AC;
using UnityEngine;

public class CutsceneStarter : MonoBehaviour
{
    public BasePuzzle puzzle;
    public Cutscene winCutscene, looseCutscene, exitCutscene;

    private bool used;

    /// <summary>
    /// Events raised before this runs are not handled.
    /// </summary>
    void Start()
    {
        puzzle.onStart += PuzzleOnStart;
        puzzle.onWin += PuzzleOnWin;
        puzzle.onLose += PuzzleOnLose;
        puzzle.onExit += PuzzleOnExit;
    }

    void PuzzleOnWin(BasePuzzle basePuzzle)
    {
        used = true;
        if (winCutscene)
        {
            winCutscene.Interact();
        }
    }

    void PuzzleOnLose(BasePuzzle basePuzzle)
    {
        used = true;
        if (looseCutscene)
        {
            looseCutscene.Interact();
        }
    }

    void PuzzleOnExit(BasePuzzle basePuzzle)
    {
        used = true;
        if (exitCutscene)
        {
            exitCutscene.Interact();
        }
    }

    void PuzzleOnStart(BasePuzzle basePuzzle)
    {
        used = false;
    }
}
