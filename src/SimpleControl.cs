/*
 * Each LateUpdate reads a control value, the joystick turning direction when ControlHelper reports
 * a joystick and the AC Horizontal axis otherwise, and uses it to drive the tuner: animator bools
 * for left and right past ±0.1, a smoothed TuneValSign, the searcher's progress and the dial
 * rotation. Progress and rotation are scaled by the animator float TuneVal, so a zero value
 * freezes tuning.
 */
using UnityEngine;

public class SimpleControl : MonoBehaviour
{
    public Animator animator;
    public SoundSearcher searcher;
    public Transform tuneView;
    public JoystickRotationDetector rotationDetector;
    public float speed = 0.1f;
    public float angularSpeed = 90f;
    public float joystickAngleDelata = 5;
    private Quaternion tuneRot;

    public string leftParam = "HzTuneLeft";
    public string rightParam = "HzTuneRight";
    public string tuneValParam = "TuneVal";

    private float lastVal;

    // Use this for initialization
    void Start()
    {
        tuneRot = tuneView.localRotation;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        var inTheTuning = animator.GetFloat(tuneValParam);

        var control = GetControl();
        animator.SetBool(leftParam, control < -0.1f);
        animator.SetBool(rightParam, control > 0.1f);

        // Moves 10% of the way to the control each frame: from 0 with control 1 it reads 0.1, then
        // 0.19.
        lastVal = Mathf.Lerp(lastVal, control, 0.1f);

        animator.SetFloat("TuneValSign", lastVal);

        // With speed 0.1, control 1, TuneVal 1 and a 0.02 frame, progress rises by 0.002, kept
        // within 0 to 1.
        searcher.progress = Mathf.Clamp01(searcher.progress + speed*Time.deltaTime*control*inTheTuning);

        // The dial turns with the control as the progress does, and stands still when it is zero.
        tuneRot *= Quaternion.Euler(Vector3.forward*angularSpeed*Time.deltaTime*inTheTuning*control);
        tuneView.localRotation = tuneRot;
    }

    private float GetControl()
    {
        if (ControlHelper.HaveJoystick())
        {
            return rotationDetector.direction;
        }
        return AC.KickStarter.playerInput.InputGetAxis("Horizontal");
    }
}
