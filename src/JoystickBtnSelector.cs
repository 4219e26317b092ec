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
        // Only reacts when the first joystick name is non-empty, so the shortcut needs a connected
        // gamepad.
        if(joysticks.Length > 0 && !string.IsNullOrEmpty(joysticks[0]) && Input.GetKeyDown(button))
        {
            controller.Select(element);
        }
    }
}
