/*
 * Loads a save through SaveManager, but only when SaveManager reports that loading is available.
 */
using AC;
using UnityEngine;

public class LoadGame : MonoBehaviour
{
	public void Load()
	{
		if (SaveManager.LoadingAvailable())
		{
			SaveManager.Load();
		}
	}
}
