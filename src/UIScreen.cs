using UnityEngine;

// Base for UI screens: Open shows the screen by activating its object, Close hides it again.
public class UIScreen : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
