/*
 * A selectable that, while it is the controller's current item, turns horizontal input past half
 * deflection into left or right triggers. Each trigger sends a named message to a chosen object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectableList : Selectable {

    public CustomEventTriger onLeftSelect;

    public CustomEventTriger onRightSelect;

    public ScreenController controller;

    float lastHorizontal;

    void Update() {
        if (controller.currentItem == this) {
            var hor = Input.GetAxis("Horizontal");

            // Fires once as the axis crosses 0.5, for example going from 0.2 to 0.6, and not again
            // while the axis is held.
            if (lastHorizontal < 0.5f && hor >= 0.5f) {
                onRightSelect.Trigger();
            }
            if (lastHorizontal > -0.5f && hor <= -0.5f) {
                onLeftSelect.Trigger();
            }

            lastHorizontal = hor;
        }
    }

}

[Serializable]
public class CustomEventTriger {
    public GameObject gameObject;
    public string methodName;

    public void Trigger() {
        if (gameObject) {
            // Without a target object nothing is sent.
            gameObject.SendMessage(methodName);
        }
    }

}
