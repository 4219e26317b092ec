/*
 * When a joystick is present, the "Cancel" input invokes the assigned button's click handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickBack : MonoBehaviour
{
    public Button btn;
    
	void Update ()
    {
		if (ControlHelper.HaveJoystick() && Input.GetButtonDown("Cancel"))
        {
            btn.onClick.Invoke();
        }
	}
}
