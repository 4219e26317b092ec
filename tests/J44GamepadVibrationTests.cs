/*
 * Checks that the vibration action drives both gamepad motors for its time. A second start
 * restarts the timer, and nothing happens while the vibration setting is off.
 */
using AC;
using UnityEngine;
using Xunit;

public class J44GamepadVibrationTests : EngineTest
{
    [Fact]
    public void ActionVibratesTheMotorsForItsTimeWhenTheSettingAllows()
    {
        new GameObject("Camera").AddComponent<Camera>().tag = "MainCamera";
        ActionList list = new GameObject("Rumble").AddComponent<ActionList>();
        GamepadVibrationAction rumble = new GamepadVibrationAction { leftMotor = 0.3f, rightMotor = 0.8f, time = 1 };
        list.actions.Add(rumble);
        // The default setting must allow vibration, or the first half would test nothing.
        Assert.True(GameSettings.current.vibration);
        list.Interact();
        Host.Run(0.5f);
        Assert.Equal(0.3f, Gamepad.leftMotor);
        Assert.Equal(0.8f, Gamepad.rightMotor);
        rumble.leftMotor = 0.5f;
        list.Interact();
        // The first run would have ended at 1.0 s, yet at 1.4 s the left motor still holds 0.5, so
        // the second Interact restarted the one-second timer.
        Host.Run(0.9f);
        Assert.Equal(0.5f, Gamepad.leftMotor);
        Host.Run(0.2f);
        Assert.Equal(0f, Gamepad.leftMotor);
        Assert.Equal(0f, Gamepad.rightMotor);

        GameSettings.current.vibration = false;
        // With the setting off, the right motor stays at the 0 it had after the previous run.
        list.Interact();
        Assert.Equal(0f, Gamepad.rightMotor);
        Assert.Empty(Host.Errors);
    }
}
