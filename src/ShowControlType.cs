// The input type for which ShowIfGamepad shows its element.
public enum ShowControlType
{
    Gamepad,
    Keyboard
}
