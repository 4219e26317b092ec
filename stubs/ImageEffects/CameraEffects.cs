// Stand-in for the global-namespace camera effect assets GameSettings and TMExposureAction name.
using UnityEngine;

public class Tonemapping : MonoBehaviour
{
    public float exposureAdjustment = 1.5f;
}

public class GlobalFog : MonoBehaviour
{
}

public class SSAOPro : MonoBehaviour
{
}

public class AmplifyMotionEffect : MonoBehaviour
{
}

public class SENaturalBloomAndDirtyLens : MonoBehaviour
{
}

public class LensDirtiness : MonoBehaviour
{
}

public class NoiseAndGrain : MonoBehaviour
{
}

public class ScreenWater : MonoBehaviour
{
}
