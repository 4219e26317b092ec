/*
 * Plays connected or notConnected at this object's position and the AC sfx volume when the linked
 * dynamic plate puzzle reports a matched or a missed pair; a clip left empty plays nothing.
 */
using UnityEngine;

public class PlatePuzzleSpecificSounds : MonoBehaviour {
 public PlateConnectDynamic puzzle;
    public AudioClip connected;
    public AudioClip notConnected;


    
	// Use this for initialization
	void Start () {
        puzzle.onConnectSuccess += PuzzleOnConnectSuccess;
        puzzle.onConnectFailed += PuzzleOnConnectFailed;
	}
    
    private void PuzzleOnConnectSuccess()
    {
        if (connected)
            AudioSource.PlayClipAtPoint(connected, transform.position, AC.Options.optionsData.sfxVolume);
    }

    private void PuzzleOnConnectFailed()
    {
        if (notConnected)
            AudioSource.PlayClipAtPoint(notConnected, transform.position, AC.Options.optionsData.sfxVolume);
    }
}
