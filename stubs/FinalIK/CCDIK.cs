// Stand-in for Final IK's RootMotion.FinalIK.CCDIK and its solver (plain holders of the IK goal).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class CCDIK : MonoBehaviour
    {
        public IKSolverCCD solver = new IKSolverCCD();
    }

    public class IKSolverCCD
    {
        public Vector3 IKPosition;
        public float IKPositionWeight = 1f;

        public void SetIKPosition(Vector3 position)
        {
            IKPosition = position;
        }

        public void SetIKPositionWeight(float weight)
        {
            IKPositionWeight = Mathf.Clamp01(weight);
        }
    }
}
