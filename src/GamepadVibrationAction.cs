using System;
using UnityEngine;

public class GamepadVibrationAction : AC.Action
{
    public float leftMotor;
    public float rightMotor;
    public float time = 1.0f;

    public GamepadVibrationAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Gamepad vibration";
        description = "Vibration Setup";
    }

    /// <summary>
    /// Starts the vibration and returns 0, so the action completes at once.
    /// </summary>
    public override float Run()
    {
        VibrationManager.DoVibration(time, leftMotor, rightMotor);
        return 0.0f;
    }
}
