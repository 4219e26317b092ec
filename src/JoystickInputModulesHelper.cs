/*
 * Each frame, enables the joystick input component only when a joystick is present and isMenu is
 * false, and enables the keyboard one otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoystickInputModulesHelper : MonoBehaviour
{
	public UIBehaviour joystickInput;
	public UIBehaviour kbInput;
	public bool isMenu;

	private void Update()
	{
		if (ControlHelper.HaveJoystick () && isMenu == false) {
			joystickInput.enabled = true;
			kbInput.enabled = false;
		} else {
			joystickInput.enabled = false;
			kbInput.enabled = true;
		}
	}
}
