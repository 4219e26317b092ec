// Gamepad buttons by name; each value is Unity's KeyCode number for that joystick button (JoystickButton0 = 330).
public enum GamepadButtonMap
{
    A = 330,
    B = 331,
    X = 332,
    Y = 333,
    LB = 334,
    RB = 335,
    Back = 336,
    Start = 337
}
