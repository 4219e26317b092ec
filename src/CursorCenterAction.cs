/*
 * Moves the gamepad cursor to the screen center. Under mouse-and-keyboard input, the action keeps
 * reporting itself as running until the real mouse is within 10 pixels of that center.
 */
using System;
using UnityEngine;

public class CursorCenterAction : AC.Action
{
    const int ITERATIONS = 8;

    public CursorCenterAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Cursor center";
        description = "Set cursor to screen center";
    }

    public override float Run()
    {
		isRunning = true;

		// The center uses integer division, so a screen 1921 pixels wide gives x = 960.
		AC.KickStarter.playerInput.xboxCursor = new Vector2 (Screen.width / 2, Screen.height / 2);

		if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.MouseAndKeyboard)
		{
			var pos = new Vector2(Screen.width/2, Screen.height/2);
			if(((Vector2)Input.mousePosition - pos).magnitude > 10.0f)
			{
				return 0.01f;
			}
		}

		isRunning = false;
		return 0.0f;
    }
}
