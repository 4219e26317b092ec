/*
 * Kept across scene loads; pressing F2 asks the application to quit and launches the executable
 * named by fileName.
 */
using System.Diagnostics;
using UnityEngine;

public class Restarter : MonoBehaviour
{
    public string fileName = "TheUncertain.exe";

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F2))
        {
            Application.Quit();
            Process.Start(fileName);
        }
    }
}
