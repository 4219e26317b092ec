/*
 * While playing, sets a float material property on every renderer to the curve value times
 * valueScale. Elapsed time moves forward, or back and forth, and at the ends playback stops, wraps
 * or reverses according to loopMode.
 */
using UnityEngine;

public class MaterialParamCurve : CurveAnimation {
    
    public AnimationLoopMode loopMode;

    public Renderer[] renderers;

    /// <summary>
    /// sharedMaterial changes every object that uses the material, while material gives this
    /// renderer its own copy.
    /// </summary>
    public bool isSharedMaterial;

    public string floatParamName;

    public AnimationCurve curve;

    float elapsedTime;

    public float valueScale = 1;

    public float time = 1;

    int direction = 1;

    /// <summary>
    /// Resets the time but not the direction; if a ping-pong was running backward, the first frame
    /// drops below 0, then is clamped and flipped.
    /// </summary>
    public override void Play() {
        elapsedTime = 0;
        base.Play();
    }

    void Update() {
        if (isPlaying) {
            elapsedTime += Time.deltaTime * direction;

            foreach (var r in renderers) {
                if (isSharedMaterial) {
                    r.sharedMaterial.SetFloat(floatParamName, curve.Evaluate(elapsedTime / time) * valueScale);
                } else {
                    r.material.SetFloat(floatParamName, curve.Evaluate(elapsedTime / time) * valueScale);
                }
            }

            if (elapsedTime <= 0 || elapsedTime >= time) {
                switch (loopMode) {
                    case AnimationLoopMode.Once:
                        Stop();
                        break;

                    case AnimationLoopMode.PingPong:
                        elapsedTime = Mathf.Clamp(elapsedTime, 0, time);
                        direction *= -1;
                        break;
                    case AnimationLoopMode.Loop:
                        // Subtracting keeps the overshoot; with time 1, an elapsed time of 1.03
                        // becomes 0.03.
                        elapsedTime -= time;
                        break;

                }
            }
        }
    }
}
