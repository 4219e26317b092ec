/*
 * Draws a draggable IMGUI window listing the width and height of every resolution the screen
 * reports.
 */
using UnityEngine;

public class ResolutionTest : MonoBehaviour
{
    Rect winRect;

    void OnGUI()
    {
        // The returned rect is stored back so a dragged window keeps its place next frame.
        winRect = GUILayout.Window(0, winRect, OnWindow, "Resolutions");
    }

    void OnWindow(int ID)
    {
        GUI.DragWindow();
        GUILayout.BeginVertical();
        foreach (var reso in Screen.resolutions)
        {
            GUILayout.Label(string.Format("Res: {0} / {1}", reso.width, reso.height), GUILayout.MinWidth(200));
        }
        GUILayout.EndVertical();
    }
}
