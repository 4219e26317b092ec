/*
 * Selects firstElement when a gamepad with a non-empty name is connected, both at start and on
 * every later enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectionHelper : MonoBehaviour {

    public Selectable firstElement;

    bool initialized;

    /// <summary>
    /// The first OnEnable runs before Start, so this flag prevents selecting twice at startup.
    /// </summary>
    void OnEnable() {
        if (initialized)
            DoSelect();
    }

	void Start () {
        DoSelect();
        initialized = true;
    }

    void DoSelect() {
        var names = Input.GetJoystickNames();
        if (System.Array.Exists(names, n => !string.IsNullOrEmpty(n)))
            firstElement.Select();

    }
}
