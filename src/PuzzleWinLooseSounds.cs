/*
 * Plays startSound, winSound or looseSound at this object's position and the AC sfx volume when
 * the linked puzzle raises onStart, onWin or onLose. A clip left empty plays nothing, and events
 * raised before Start subscribes are not heard.
 */
using UnityEngine;

public class PuzzleWinLooseSounds : MonoBehaviour {
    public BasePuzzle puzzle;
    public AudioClip startSound;
    public AudioClip winSound;
    public AudioClip looseSound;

	// Use this for initialization
	void Start ()
	{
	    puzzle.onWin += PuzzleOnWin;
	    puzzle.onLose += PuzzleOnLose;
	    puzzle.onStart += PuzzleOnStart;
	}

    private void PuzzleOnStart(BasePuzzle basePuzzle)
    {
        if (startSound)
            AudioSource.PlayClipAtPoint(startSound, transform.position, AC.Options.optionsData.sfxVolume);
    }

    private void PuzzleOnLose(BasePuzzle basePuzzle)
    {
        if (looseSound)
            AudioSource.PlayClipAtPoint(looseSound, transform.position, AC.Options.optionsData.sfxVolume);
    }

    private void PuzzleOnWin(BasePuzzle basePuzzle)
    {
        if (winSound)
            AudioSource.PlayClipAtPoint(winSound, transform.position, AC.Options.optionsData.sfxVolume);
    }
}
