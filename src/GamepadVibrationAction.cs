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
    /// Returns 0, so the action completes at once. The motor and time fields are not read here.
    /// </summary>
    public override float Run()
    {
        return 0.0f;
    }
}
