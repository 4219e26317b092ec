/*
 * Saves a new AC save game each time F2 is pressed.
 */
using UnityEngine;

public class SaveGameTest : MonoBehaviour
{
    void Start()
    {

    }
    
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F2))
        {
            AC.KickStarter.saveSystem.SaveNewSaveGame();
        }
    }
}
