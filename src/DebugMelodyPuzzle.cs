/*
 * Button handlers that forward start, restart and exit to the assigned melody puzzle, for testing
 * it from the UI.
 */
using UnityEngine;

public class DebugMelodyPuzzle : MonoBehaviour {

    [SerializeField] private MelodyPuzzle melodyPuzzle;

    public void OnStartBtnClick()
    {
        melodyPuzzle.StartPuzzle();
    }

    public void OnRestartBtnClick()
    {
        melodyPuzzle.Restart();
    }

    public void OnExitBtnClick()
    {
        melodyPuzzle.Exit();
    }
}
