// Stand-in for the UBlur asset's X.UBlur.UBlur component (plain holder of the blur amount).
using UnityEngine;

namespace X.UBlur
{
    public class UBlur : MonoBehaviour
    {
        public float _blurIterations;
    }
}
