/*
 * Runs a quick-time event: QTEStart resets the state and shows the UI, then each Update while in
 * progress counts down the timer, decays an accumulated weight and reads keys and axes. Pressing a
 * configured key adds weightStep and completes once weight reaches targetWeight, while an axis
 * pushed the expected way completes at once. Running out of time, letting weight decay to zero
 * after the first press, or a wrong key or axis fails it, but only when canBeFailed is set.
 * Listeners follow each stage through the events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BaseQTE : MonoBehaviour
{
    [Header( "Settings" )]
    public float timer = 1f;
    /// <summary>
    /// When set, any other key press, or an axis pushed the opposite way, counts as a failure.
    /// </summary>
    public bool failOnWrong = true;
    /// <summary>
    /// Weight lost per second at full strength, scaled each frame by decreaseStrength.
    /// </summary>
    public float maxDecreaseSpeed;
    public bool canBeFailed;
    public float targetWeight = 1f;
    public float weightStep = 1f;
    /// <summary>
    /// Sampled at weight/targetWeight, so the decay rate can change with progress; the default
    /// gives a constant factor of 1.
    /// </summary>
    public AnimationCurve decreaseStrength = AnimationCurve.Linear(0f, 1f, 1f, 1f);

    [Header("KeyboardKeys")]
    public KeyCode keyboardKey;
    public KeyCode keyboardAltKey;
    [Header( "GamepadButtons" )]
    public GamepadButtonMap gamepadKey;
    public GamepadButtonMap gamepadAltKey;
    [Header( "Axis" )]
    public string axisToPositive;
    public string axisToNegative;

    [Header("UI")]
    public GameObject uiGameObject;
    public Image timerProgress;
    public Image progress;

    private float weight;
    private bool inProgress;
    private bool triggered;
    private float timeLeft = -1f;

    public event Action<BaseQTE> onStarted;
    public event Action<BaseQTE> onCompleted;
    public event Action<BaseQTE> onFailed;
    public event Action<BaseQTE> onTrigger;
    public event Action<BaseQTE> onFirstTrigger;
    
    public virtual void QTEStart()
    {
        triggered = false;
        if (uiGameObject)
        {
            uiGameObject.SetActive(true);
        }
        timeLeft = timer;
        weight = 0f;
        inProgress = true;
        UpdateUI();
        if (onStarted != null)
        {
            onStarted(this);
        }
    }

    void Update()
    {
        if (inProgress)
        {
            UpdateQTE();
            UpdateUI();
        }
    }

    protected virtual void UpdateUI()
    {
        if(timerProgress)
            timerProgress.fillAmount = timeLeft / timer;
        if(progress)
            progress.fillAmount = weight / targetWeight;
    }
    
    protected virtual void UpdateQTE()
    {
        // A timer of zero or less turns the time limit off.
        if (timer > 0f)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                QTEFailed();
            }
        }

        // With maxDecreaseSpeed 2, a curve value of 1 and deltaTime 0.02, weight drops by 0.04
        // this frame.
        weight -= Time.deltaTime * maxDecreaseSpeed * decreaseStrength.Evaluate(weight/targetWeight);
        if (weight < 0f)
        {
            weight = 0f;
            // Decaying to zero fails only after the first press, so an event nobody has touched is
            // not failed this way.
            if (triggered)
            {
                QTEFailed();
            }
        }
        
        if (!string.IsNullOrEmpty(axisToPositive))
        {
            // Raw axis values within 0.1 of zero are treated as neutral.
            if (Input.GetAxisRaw(axisToPositive) > 0.1f)
            {
                QTECompleted();
            }
            else if (Input.GetAxisRaw(axisToPositive) < -0.1f && failOnWrong)
            {
                QTEFailed();
            }
        }

        if (!string.IsNullOrEmpty(axisToNegative))
        {
            if (Input.GetAxisRaw(axisToNegative) < -0.1f)
            {
                QTECompleted();
            }
            else if (Input.GetAxisRaw(axisToNegative) > 0.1f && failOnWrong)
            {
                QTEFailed();
            }
        }

        // The gamepad values are cast straight to KeyCode, so they are read through the same key
        // check as the keyboard keys.
        bool pressed = Input.GetKeyDown(keyboardKey) || Input.GetKeyDown(keyboardAltKey) ||
                       Input.GetKeyDown((KeyCode)gamepadKey) || Input.GetKeyDown((KeyCode)gamepadAltKey);

        if (pressed)
        {
            // The first press raises onFirstTrigger and later presses raise onTrigger; both add
            // weight.
            if (!triggered)
            {
                if (onFirstTrigger != null)
                {
                    onFirstTrigger(this);
                }
                triggered = true;
            }
            else
            {
                if (onTrigger != null)
                {
                    onTrigger(this);
                }
            }
            weight += weightStep;
            if (weight >= targetWeight)
            {
                QTECompleted();
            }
        }
        else if (Input.anyKeyDown && !pressed && failOnWrong)
        {
            QTEFailed();
        }
    }

    protected virtual void QTECompleted()
    {
        // An event that ended earlier in this frame stays ended.
        if (!inProgress)
            return;
        inProgress = false;
        if (uiGameObject)
        {
            uiGameObject.SetActive(false);
        }
        if (onCompleted != null)
        {
            onCompleted(this);
        }
    }

    /// <summary>
    /// Without canBeFailed every failure path is ignored and the event keeps running until it is
    /// completed.
    /// </summary>
    protected virtual void QTEFailed()
    {
        if (canBeFailed && inProgress)
        {
            inProgress = false;
            if (uiGameObject)
            {
                uiGameObject.SetActive(false);
            }
            if (onFailed != null)
            {
                onFailed(this);
            }
        }
    }
}
