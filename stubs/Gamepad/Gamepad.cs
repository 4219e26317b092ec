// Stand-in for the gamepad device (not in Unity): its two vibration motors keep the speeds last set, 0 is still.
public static class Gamepad
{
    public static float leftMotor { get; private set; }
    public static float rightMotor { get; private set; }

    static Gamepad()
    {
        UnityEngine.Host.OnReset += () => SetVibration(0f, 0f);
    }

    public static void SetVibration(float left, float right)
    {
        leftMotor = left;
        rightMotor = right;
    }
}
