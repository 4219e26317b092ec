/*
 * On click, asks the scene's MenuController to show the item named by MenuItemName. The listener
 * is added in Start, and clicks do nothing when there is no controller.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonMenuShow : MonoBehaviour
{
	public string MenuItemName;

	Button btn;

	// Use this for initialization
	void Start()
	{
		btn = GetComponent<Button>();
		btn.onClick.AddListener(OnShow);
	}

	void OnShow()
	{
		MenuController controller = FindObjectOfType<MenuController>();
		if(controller)
		{
			controller.ShowItem(MenuItemName);
		}
	}
}
