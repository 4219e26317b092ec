using UnityEngine;

/// <summary>
/// Shows the element only for the matching input type, checked every frame. A ScreenController on
/// the same object is toggled along with it.
/// </summary>
public class ShowIfGamepad : MonoBehaviour {

    public ShowControlType showType;

    CanvasGroup group;

    ScreenController controller;

    void Awake() {
        if (!group)
            group = gameObject.AddComponent<CanvasGroup>();

        if (!controller) {
            controller = GetComponent<ScreenController>();
        }
        VisibleCheck();
        
    }

    // Update is called once per frame
    void Update () {
        VisibleCheck();
	}

    void VisibleCheck() {
        var names = Input.GetJoystickNames();
        // An empty name is a disconnected pad, so a gamepad needs some non-empty name.
        var haveGamepad = System.Array.Exists(names, n => !string.IsNullOrEmpty(n));

        var visible = haveGamepad && showType == ShowControlType.Gamepad || !haveGamepad && showType == ShowControlType.Keyboard;
        if (group) {
            group.alpha = visible ? 1 : 0;
            // Hidden also means not clickable and not interactive, not just transparent.
            group.blocksRaycasts = group.interactable = visible;
        }

        if (controller) {
            controller.enabled = visible;
        }
    }
}
