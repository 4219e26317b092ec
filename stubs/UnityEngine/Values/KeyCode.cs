// Stand-in for Unity's UnityEngine.KeyCode: only the keys that src/, tests/ and example/ name, each with Unity's number, so numeric casts land on the same keys.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Space = 32,
        Alpha0 = 48,
        A = 97,
        F = 102,
        F2 = 283,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        Joystick1Button0 = 350,
        Joystick1Button1 = 351,
        Joystick1Button2 = 352,
        Joystick1Button3 = 353,
        Joystick1Button6 = 356
    }
}
