/*
 * Draws an immediate-mode GUI that shows the current screen resolution and one button per
 * supported resolution; pressing a button switches to that resolution in fullscreen.
 */
using UnityEngine;

public class Resolution : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

    void OnGUI()
    {
        UnityEngine.Resolution res = Screen.currentResolution;
        GUILayout.Label("Current: " + res.width + "x" + res.height);

        foreach (UnityEngine.Resolution r in Screen.resolutions)
        {
            if (GUILayout.Button(r.width + "x" + r.height))
            {
                Screen.SetResolution(r.width, r.height, true);
            }
        }
    }
}
