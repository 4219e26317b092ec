/*
 * Routes the required Button's click to MenuController.Back. It looks up the controller on every
 * click and does nothing when there is none.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonMenuBack : MonoBehaviour
{
	Button btn;

	void Awake()
	{
		btn = GetComponent<Button>();
		btn.onClick.AddListener(OnBack);
	}

	void OnBack()
	{
		MenuController controller = FindObjectOfType<MenuController>();
		if (controller)
		{
			controller.Back();
		}
	}
}
