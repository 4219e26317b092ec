/*
 * Clicking the attached button closes the pause menu of the nearest MenuStarter above it in the
 * hierarchy, if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HidePauseBtn : MonoBehaviour
{
	private Button btn;

	private void Start()
	{
		btn = GetComponent<Button>();
		btn.onClick.AddListener(OnBackToMenu);
	}

	private void OnBackToMenu()
	{
		var m = btn.GetComponentInParent<MenuStarter>();
		if (m)
		{
			m.HideMenu();
		}
	}
}
