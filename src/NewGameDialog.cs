/*
 * Closes itself and asks the parent MenuController for another screen when no saves exist.
 */
using UnityEngine;

public class NewGameDialog : MonoBehaviour
{
	public string ScreenToShowIfNoSaves;

	private void OnEnable()
	{
		if (!SavingManager.HaveSaves)
		{
			gameObject.SetActive(false);
			GetComponentInParent<MenuController>().ShowItem(ScreenToShowIfNoSaves);
		}
	}
}
