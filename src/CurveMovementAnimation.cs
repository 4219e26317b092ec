/*
 * Moves the object along three per-axis curves over time seconds, stepping in FixedUpdate. It
 * either offsets from the position captured on enable or adds the curve values on every step.
 */
using UnityEngine;

public class CurveMovementAnimation : CurveAnimation {

    public AnimationCurve xCurve;
    public AnimationCurve yCurve;
    public AnimationCurve zCurve;

    public bool additive;

    public AnimationLoopMode loopMode;

    float timer;

    public float time = 1f;

    Vector3 initialPos;

    /// <summary>
    /// Captures the base position before Play, so non-additive mode offsets from where the object
    /// stood when enabled.
    /// </summary>
    void OnEnable() {
        timer = 0;
        initialPos = localPosition;

        if (playOnEnable)
            Play();
    }

    [ContextMenu("Play")]
    public override void Play() {
        timer = 0;
        isPlaying = true;

        // Applies the curves at t = 0 immediately, so the start pose shows before the first fixed
        // step.
        DoAnimation(0);
    }

    public override void Stop() {
        isPlaying = false;
    }

    void FixedUpdate() {
        if (!isPlaying)
            return;

        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        timer += Time.deltaTime;

        DoAnimation(timer);
    }

    /// <summary>
    /// Converts seconds into curve time. With time 2 and timer 3, Once gives t 1.5 and stops; Loop
    /// gives 0.5; PingPong gives 0.5 on the way back.
    /// </summary>
    protected virtual void DoAnimation(float timer) {
        var t = 0f;
        switch (loopMode) {
            case AnimationLoopMode.Once:
                t = timer / time;
                if (t >= 1f) {
                    isPlaying = false;
                }
                break;
            case AnimationLoopMode.Loop:
                t = Mathf.Repeat(timer / time, 1f);
                break;
            case AnimationLoopMode.PingPong:
                t = Mathf.PingPong(timer / time, 1f);
                break;

        }

        if (additive) {
            // Additive mode adds the curve values on every step, so they act as per-step movement
            // rather than an offset.
            localPosition += new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            );

        }
        else {
            localPosition = initialPos + new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            );
        }
    }


}
