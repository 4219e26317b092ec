/*
 * Rotates the object each frame by Euler angles read from three per-axis curves. The rotation is
 * either relative to the rotation captured on enable or compounded onto the current rotation. In
 * Once mode the component disables itself at the end, and re-enabling restarts the timer.
 */
using UnityEngine;

public class CurveRotationAnimation : MonoBehaviour {

    public AnimationCurve xCurve;
    public AnimationCurve yCurve;
    public AnimationCurve zCurve;

    public bool additive;

    public AnimationLoopMode loopMode;

    float timer;

    public float time = 1f;

    Quaternion initialRot;

    void OnEnable() {
        timer = 0;
        // Captures the world rotation, so non-additive output is initialRot multiplied by the
        // curve rotation.
        initialRot = transform.rotation;
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        var t = 0f;
        switch (loopMode) {
            case AnimationLoopMode.Once:
                // With time 2, timer 1 gives t 0.5; once timer reaches 2, t is 1, that pose is
                // applied this frame, and then updates stop.
                t = timer / time;
                if (t >= 1f) {
                    enabled = false;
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
            // Additive mode multiplies in the curve rotation every frame, so the curve values act
            // as per-frame angle increments.
            transform.rotation *= Quaternion.Euler(new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            ));

        }
        else {
            transform.rotation = initialRot * Quaternion.Euler(new Vector3(
                xCurve.Evaluate(t),
                yCurve.Evaluate(t),
                zCurve.Evaluate(t)
            ));
        }
    }
}
