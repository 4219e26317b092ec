// Stand-in for Unity Standard Assets' camera image effects (plain components holding the fields src sets).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfField : MonoBehaviour
    {
        public float aperture = 0.5f;
        public float focalLength = 10f;
        public float focalSize = 0.05f;
        public float maxBlurSize = 2f;
    }

    public class Antialiasing : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.CinematicEffects
{
    public class ScreenSpaceReflection : MonoBehaviour
    {
    }
}

namespace VintageImageEffects
{
    public class VintageHudson : MonoBehaviour
    {
    }

    public class VintageNashville : MonoBehaviour
    {
    }
}
