using UnityEngine;

public class LightIntensityCurve : MonoBehaviour {

    public AnimationCurve curve;

    public Light[] lights;

    float timer;

    public float duration = 1f;

    public float maxValue = 1f;

    public bool Loop;

    void OnEnable () {
        timer = 0;
    }
	
	// Update is called once per frame
	void Update () {
	    // Intensity is curve(t) scaled by maxValue. After duration, every frame holds curve(1)
	    // scaled the same way.
	    if (timer <= duration) {
            // The timer advances before sampling, so the first frame samples at deltaTime, not at
            // 0.
            timer += Time.deltaTime;

            var t = timer / duration;

            var colorValue = curve.Evaluate(t) * maxValue;

            foreach (var l in lights) {
                l.intensity = colorValue;
            }
        }
        else {
            foreach (var l in lights) {
                l.intensity = curve.Evaluate(1) * maxValue;
            }
        }
        // Loop restarts from 0 and drops any overshoot.
        if (Loop && timer > duration) {
            timer = 0;
        }
    }

}
