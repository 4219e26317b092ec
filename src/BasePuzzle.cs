/*
 * Base for puzzle components: StartPuzzle, Win, Lose and Exit each raise the matching event with
 * this puzzle as argument, and subclasses override them and call the base. While the puzzle is
 * started, pressing joystick button 6 wins it at once.
 */
using System;
using UnityEngine;

public class BasePuzzle : MonoBehaviour
{
    public event Action<BasePuzzle> onWin;
    public event Action<BasePuzzle> onLose;
    public event Action<BasePuzzle> onStart;
    public event Action<BasePuzzle> onExit;

    /// <summary>
    /// Cleared by Win and Exit, but not by Lose.
    /// </summary>
    protected bool puzzleStarted;

    void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Joystick1Button6) && puzzleStarted)
            Win();
    }

    public virtual void StartPuzzle()
    {
        puzzleStarted = true;
        if (onStart != null)
            onStart(this);
    }

    public virtual void Win()
    {
        puzzleStarted = false;
        if (onWin != null)
            onWin(this);
    }

    public virtual void Lose()
    {
        if (onLose != null)
            onLose(this);
    }

    public virtual void Restart()
    {

    }

    public virtual void Exit()
    {
        puzzleStarted = false;
        if (onExit != null)
            onExit(this);
    }
}
