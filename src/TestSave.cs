/*
 * Debug keys: Space saves through SavingManager and A loads the saved game.
 */
using AC;
using UnityEngine;

public class TestSave : MonoBehaviour
{
	
	void Start () {
	
	}
	
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Space))
	    {
            SavingManager.Save();
	    }
        if (Input.GetKeyDown(KeyCode.A))
	    {
            SavingManager.Load();
	    }
	}
}
