/*
 * Activates a puzzle's GameObject and calls StartPuzzle on it. The puzzle is either the single
 * assigned one or one picked at random from puzzles. The start only happens while isRunning is
 * false, and the return value comes from the base Run.
 */
using System;
using AC;
using UnityEngine;

[Serializable]
public class PuzzleStartAction : AC.Action
{
    public BasePuzzle puzzle;
    public bool useRandomSelection;
    public BasePuzzle[] puzzles;

    public PuzzleStartAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Start puzzle";
        description = "Starts puzzle";
    }

    public override float Run()
    {
        if(!isRunning)
        {
            if(useRandomSelection)
            {
                // Range(0, int.MaxValue) modulo the length gives an index from 0 to Length - 1;
                // with 3 puzzles, a draw of 7 picks index 1.
                int index = UnityEngine.Random.Range(0, int.MaxValue) % (puzzles.Length);
                Debug.Log("Start random puzzle " + index);

                BasePuzzle rPuzzle = puzzles[index];
                rPuzzle.gameObject.SetActive(true);
                rPuzzle.StartPuzzle();
            }
            else
            {
                puzzle.gameObject.SetActive(true);
                puzzle.StartPuzzle();
            }
        }

        return base.Run();
    }
}
