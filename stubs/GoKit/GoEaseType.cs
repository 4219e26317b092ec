// Stand-in for GoKit's GoEaseType and its easing functions.
using System;

public enum GoEaseType
{
    Linear,
    SineIn,
    SineOut,
    SineInOut,
    QuadIn,
    QuadOut,
    QuadInOut,
    CubicIn,
    CubicOut,
    CubicInOut,
    BackIn,
    BackOut
}

internal static class GoEase
{
    public static float Evaluate(GoEaseType type, float t)
    {
        const float s = 1.70158f;
        float u = 1f - t;
        switch (type)
        {
            case GoEaseType.SineIn: return 1f - MathF.Cos(t * MathF.PI / 2f);
            case GoEaseType.SineOut: return MathF.Sin(t * MathF.PI / 2f);
            case GoEaseType.SineInOut: return 0.5f - 0.5f * MathF.Cos(t * MathF.PI);
            case GoEaseType.QuadIn: return t * t;
            case GoEaseType.QuadOut: return 1f - u * u;
            case GoEaseType.QuadInOut: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
            case GoEaseType.CubicIn: return t * t * t;
            case GoEaseType.CubicOut: return 1f - u * u * u;
            case GoEaseType.CubicInOut: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
            case GoEaseType.BackIn: return t * t * ((s + 1f) * t - s);
            case GoEaseType.BackOut: return 1f - u * u * ((s + 1f) * u - s);
            default: return t;
        }
    }
}
