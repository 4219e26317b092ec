/*
 * Switches AC between mouse and controller input each frame, depending on whether a named joystick
 * is connected. When a Player exists, it also scales cursor speed by the static sensifity and,
 * with a pad, maps face buttons to conversation options. It hides the OS cursor every frame. The
 * run threshold is copied to a static each frame, so that the static IsRunInputVals can read the
 * inspector value. Player is looked up once in Start, so without a Player at that moment only the
 * run threshold and the cursor hiding take effect.
 */
using UnityEngine;
using System;
using AC;
// ReSharper disable PossibleNullReferenceException

public class ControlHelper : MonoBehaviour {

    public SettingsManager settingsManager;
    public PlayerInput input;
    public Player player;

    static private float runMagnitudeStatic;
    
    private float joystickCursorSpeed = 10f;
	public float runMagnitude = 0.75f;
    public static float sensifity = 1f;
	// Use this for initialization
	private void Start () {
        player = UnityEngine.Object.FindObjectOfType<Player>();
	}

    // Update is called once per frame
    void Update()
    {
        // Until the first Update this static is 0, and any axis value satisfies >= 0, so
        // IsRunInputVals returns true before then.
        runMagnitudeStatic = runMagnitude;
        if (player)
        {
            // With the base 10 and sensifity 1.5, the cursor speed becomes 15.
            input.cursorMoveSpeed = joystickCursorSpeed * sensifity;
            if (HaveJoystick())
            {
                settingsManager.inputMethod = InputMethod.KeyboardOrController;
                ProcessConversation();
            }
            else
            {
                settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
            }
        }
        Cursor.visible = false;
    }

    public static bool IsRunInputVals()
    {
        // Either axis alone can trigger a run: with runMagnitude 0.75, Horizontal -0.8 gives 0.8
        // >= 0.75, which is true.
        return Mathf.Abs(Input.GetAxis("Horizontal")) >= runMagnitudeStatic || Mathf.Abs(Input.GetAxis("Vertical")) >= runMagnitudeStatic;    
    }
    


    /// <summary>
    /// Unity can list a disconnected pad as an empty name, so some entry must be non-empty.
    /// </summary>
    public static bool HaveJoystick()
    {
        string[] names = Input.GetJoystickNames();
        return Array.Exists(names, n => !string.IsNullOrEmpty(n));
    }

    public static void SetCursorState(bool state)
    {
        // True shows the AC cursor at all times and allows the main cursor; false hides it and
        // disallows it.
        KickStarter.cursorManager.cursorDisplay = state ? CursorDisplay.Always : CursorDisplay.Never;
        KickStarter.cursorManager.allowMainCursor = state;
    }
    private void ProcessConversation()
    {
        if (input.activeConversation != null)
        {
            // Pad buttons 0 to 3 run options 0 to 3. Each press checks activeConversation again
            // before RunOption, and several presses in one frame run in button order.
            if (Input.GetKeyDown(KeyCode.JoystickButton0))
                if (input.activeConversation != null)
                {
                    input.activeConversation.RunOption(0);
                }
            if (Input.GetKeyDown(KeyCode.JoystickButton1))
                if (input.activeConversation != null)
                {
                    input.activeConversation.RunOption(1);
                }
            if (Input.GetKeyDown(KeyCode.JoystickButton2))
                if (input.activeConversation != null)
                {
                    input.activeConversation.RunOption(2);
                }
            if (Input.GetKeyDown(KeyCode.JoystickButton3))
                if (input.activeConversation != null)
                {
                    input.activeConversation.RunOption(3);
                }
        }
    }
}
