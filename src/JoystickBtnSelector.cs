using UnityEngine;
using UnityEngine.UI;

public class JoystickBtnSelector : MonoBehaviour
{
    public ScreenController controller;
    public string button;
    public Selectable element;

    void Update()
    {
        var joysticks = Input.GetJoystickNames();
        // Only reacts when some joystick name is non-empty, so the shortcut needs a connected
        // gamepad.
        if(System.Array.Exists(joysticks, n => !string.IsNullOrEmpty(n)) && Input.GetKeyDown(button))
        {
            controller.Select(element);
        }
    }
}
