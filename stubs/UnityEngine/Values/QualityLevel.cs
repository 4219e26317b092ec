// Stand-in for Unity's UnityEngine.QualityLevel (the enum of the six default quality levels).
namespace UnityEngine
{
    public enum QualityLevel
    {
        Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    }
}
