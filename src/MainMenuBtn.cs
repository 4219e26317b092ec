/*
 * Clicking the attached button asks the nearest parent MenuStarter to load the main menu, if one
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class MainMenuBtn : MonoBehaviour
{
	private Button btn;

	private void Start()
	{
		btn = GetComponent<Button>();
		btn.onClick.AddListener(OnMainMenu);
	}

	private void OnMainMenu()
	{
		var m = btn.GetComponentInParent<MenuStarter>();
		if (m)
		{
			m.LoadMainMenu();
		}
	}
}
