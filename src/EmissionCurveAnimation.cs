/*
 * Each frame, lerps the emission colour of every renderer from colorFrom to colorTo by the curve
 * value, then tells global illumination the materials changed. When the timer leaves the 0 to
 * duration range, it stops, bounces or wraps according to mode.
 */
using UnityEngine;

public class EmissionCurveAnimation : MonoBehaviour {
    
    public AnimationCurve curve;

    public AnimationLoopMode mode;

    public Renderer[] renderers;

    public bool resetOnEnable;

    float timer;

    public float duration = 1f;

    public Vector4 colorFrom = Color.white;

    public Vector4 colorTo = Color.white;


    public int direction = 1;

    /// <summary>
    /// Without resetOnEnable the timer continues from its old value, so a finished Once animation
    /// evaluates one more frame and disables again.
    /// </summary>
    void OnEnable() {
        if (resetOnEnable)
            timer = 0;
    }

    // Update is called once per frame
    void Update () {
        // direction is 1 or -1; PingPong flips it, making the timer run back toward 0.
        timer += Time.deltaTime * direction;

        // The curve value is the lerp weight, and Color.Lerp clamps that weight to 0 to 1.
        var col = Color.Lerp(colorFrom, colorTo, curve.Evaluate(timer / duration));

        foreach (var renderer in renderers) {
            renderer.material.SetColor("_EmissionColor", col);
            DynamicGI.UpdateMaterials(renderer);
        }

        if (timer > duration || timer < 0) {
            switch (mode) {
                case AnimationLoopMode.Once:
                    enabled = false;
                    break;

                case AnimationLoopMode.PingPong:
                    // Clamps to the edge before reversing; with duration 1, a timer of 1.02
                    // becomes 1 and then counts down.
                    timer = Mathf.Clamp(timer, 0, duration);
                    direction *= -1;
                    break;
                case AnimationLoopMode.Loop:
                    // With duration 1, a timer of 1.05 becomes 0.05, and going backward a timer of
                    // -0.05 becomes 0.95.
                    if (timer > 0)
                        timer -= duration;
                    else
                        timer += duration;
                    break;

            }
        }
    }
}
