/*
 * Aims a head bone at a target in LateUpdate, in edit mode as well as play mode. It points the
 * bone's up axis at the target, applies eulerFix, converts each local Euler angle to a signed
 * value, and clamps it to that axis's interval. With no target, the bone is left alone.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HeadIK : MonoBehaviour {
     
    [System.Serializable]
    public class AngleInterval
    {
        public float min;
        public float max;
        public float ClampInRange(float value)
        {
            return Mathf.Clamp(value, min, max);
        }

        public float EulerToAngle(float val)
        {
            // Unity reports Euler angles in 0..360, so 350 becomes -10; this lets min and max be
            // negative.
            if (val>180f)
            {
                return val-360f;
            }
            return val;
        }
    }

    public Transform headBone;
    public Transform target;

    public AngleInterval x;
    public AngleInterval y;
    public AngleInterval z;

    public Vector3 eulerFix = Vector3.up * -90;
    public float smooth = 0.1f;

    private Quaternion lastRotation;
     
    public void LateUpdate() {
            if (target)
            {
                // Run in LateUpdate, after animation, so that the aim overrides the animated head
                // pose for this frame.
                headBone.up = (target.position - headBone.position).normalized;
                // The default eulerFix turns the bone -90 degrees about its local y axis after the
                // aim.
                headBone.localRotation = headBone.localRotation * Quaternion.Euler(eulerFix);
                Vector3 vec = headBone.localRotation.eulerAngles;
                vec.x = x.ClampInRange(x.EulerToAngle(vec.x));
                vec.y = y.ClampInRange(y.EulerToAngle(vec.y));
                vec.z = z.ClampInRange(z.EulerToAngle(vec.z));

                headBone.localRotation = Quaternion.Euler(vec);

                Debug.DrawLine(headBone.position, target.position, Color.blue);
            }
    }

}
