using UnityEngine;

/// <summary>
/// Starts the puzzle one second after this object starts.
/// </summary>
public class PuzleStarter : MonoBehaviour {
    public BasePuzzle puzzle;

	// Use this for initialization
	void Start () {
        puzzle.Invoke("StartPuzzle", 1f);
	}
	
}
