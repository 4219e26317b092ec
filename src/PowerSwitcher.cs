/*
 * Two-position switch. Switch flips state between 0 and 1, raises onSwich, and tweens the local x
 * to stateAPosX or stateBPosX, raising onSwiched when the tween ends; a disabled component ignores
 * Switch. Awake records the starting state as the default, labels the switch with powerVal and
 * snaps it into place.
 */
using System;
using UnityEngine;

public class PowerSwitcher : MonoBehaviour {
    public int state;
    public float stateAPosX = 0.0979447f;
    public float stateBPosX = -0.0862f;
    public float switchTime = 0.2f;
    public int powerVal = 10;
    private int defaultState = -1;

    public event Action<PowerSwitcher> onSwich;
    public event Action<PowerSwitcher> onSwiched;

    void Awake()
    {
        defaultState = state;
        GetComponentInChildren<TextMesh>().text = powerVal.ToString();
        Reset(true);
    }

    /// <summary>
    /// Instant snaps to the default with no events. Otherwise, if the state differs, one animated
    /// switch runs even while disabled, firing both events; with two states one switch always
    /// reaches the default.
    /// </summary>
    public void Reset(bool instant = false)
    {
        if (instant)
        {
            state = defaultState;
            var pos = transform.localPosition;
            pos.x = state == 0 ? stateAPosX : stateBPosX;
            transform.localPosition = pos;
        }
        else if (state != defaultState)
        {
            var wasEnabled = enabled;
            enabled = true;
            Switch();
            enabled = wasEnabled;
        }
    }

    public void Switch()
    {
        if (enabled)
        {
            // Steps 0 to 1 and 1 to 2 % 2 = 0.
            state++;
            state %= 2;
            if (onSwich != null)
                onSwich(this);
            var pos = transform.localPosition;
            pos.x = state == 0 ? stateAPosX : stateBPosX;

            var tw = new GoTween(transform, switchTime, new GoTweenConfig().localPosition(pos), OnComplete);
            Go.addTween(tw);
            tw.play();
        }
    }

    private void OnComplete(AbstractGoTween abstractGoTween)
    {
        Go.removeTween(abstractGoTween);
        if (onSwiched != null)
            onSwiched(this);
    }
}
