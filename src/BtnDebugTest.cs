/*
 * Writes whatever string is passed to DoDebug to the Unity console.
 */
using UnityEngine;

public class BtnDebugTest : MonoBehaviour
{
    public void DoDebug(string text)
    {
        Debug.Log(text);
    }
}
