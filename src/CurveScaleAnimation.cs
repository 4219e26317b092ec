/*
 * Scales the object by per-axis curve values added to a base scale, stepping in FixedUpdate. The
 * base scale is captured once in Awake when initializeOnAwake is set, and on every enable
 * otherwise. Play resets the timer and applies t = 0 at once.
 */
using UnityEngine;

public class CurveScaleAnimation : CurveAnimation {

    public AnimationCurve xCurve;
    public AnimationCurve yCurve;
    public AnimationCurve zCurve;

    public bool additive;

    public AnimationLoopMode loopMode;

    float timer;

    public float time = 1f;

    Vector3 initialScale;

    /// <summary>
    /// Initialize on Awake (only if Needed)
    /// </summary>
    public bool initializeOnAwake;


    /// <summary>
    /// With initializeOnAwake, the base scale is read only once, so later enables reuse it even if
    /// the scale has changed in between.
    /// </summary>
    void Awake() {
        if (initializeOnAwake)
            Init();
    }

    void OnEnable() {
        if (!initializeOnAwake)
            Init();

        if (playOnEnable)
            Play();
    }

    /// <summary>
    /// Must run before Play, so the non-additive branch has a base scale to offset from.
    /// </summary>
    void Init() {
        timer = 0;
        initialScale = localScale;
    }

    [ContextMenu("Play")]
    public override void Play() {
        timer = 0;
        isPlaying = true;

        DoAnimation(0);
    }

    public override void Stop() {
        isPlaying = false;
    }

    void FixedUpdate() {
        if (!isPlaying)
            return;

        timer += Time.deltaTime;

        DoAnimation(timer);
    }

    /// <summary>
    /// Curve values are offsets from initialScale, so a curve value of 0 keeps the base scale. For
    /// example, base (1,1,1) with an x curve value of 0.5 gives an x scale of 1.5.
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
            // Additive mode keeps adding the curve values each step, so the scale keeps growing or
            // shrinking while the curves are nonzero.
            localScale += new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            );

        }
        else {
            localScale = initialScale + new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            );
        }
    }
}
