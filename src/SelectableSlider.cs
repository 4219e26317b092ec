/*
 * A selectable that, instead of moving focus left or right, steps its slider's normalized value by
 * step. The slider is interactive only when a joystick is present or needGamepad is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableSlider : Selectable {

    public bool needGamepad;

    public Slider slider;

    public float step = 0.1f;

    void Update() {
        slider.interactable = ControlHelper.HaveJoystick() || !needGamepad;
    }

    public override Selectable FindSelectableOnLeft() {
        if (slider.interactable) {
            Debug.Log(name + " Switch left");
            slider.normalizedValue -= step;
        }
        // Returning this keeps navigation focus on the slider.
        return this;
    }

    public override Selectable FindSelectableOnRight() {
        if (slider.interactable) {
            Debug.Log(name + " Switch right");
            slider.normalizedValue += step;
        }
        return this;
    }

}
