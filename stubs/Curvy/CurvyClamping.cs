// Stand-in for Curvy's FluffyUnderware.Curvy.CurvyClamping (what happens past a spline's ends).
namespace FluffyUnderware.Curvy
{
    public enum CurvyClamping
    {
        Clamp,
        Loop,
        PingPong
    }
}
