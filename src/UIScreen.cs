using UnityEngine;

// Base for UI screens: Open shows the screen by activating its object.
public class UIScreen : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
