/*
 * Checks three spline- and ground-driven movers. A hover car rises toward its height and turns
 * from axis input. A tonel ship steers back when it strays from its spline. TrackBorders queries
 * pull points back onto the track and read positions and tangents from the spline. Each test
 * builds its own objects, and the splines come from the J32 helper.
 */
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class J35HoverCarAndTrackTests : EngineTest
{
    [Fact]
    public void HoverCarClimbsToItsHeightDrivesAndTurns()
    {
        J32HoverMachineTests.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(500, 1, 500));
        GameObject g = new GameObject("Car");
        g.transform.position = new Vector3(0, 2, 0);
        HoverCarMovement car = g.AddComponent<HoverCarMovement>();
        car.anim = g.AddComponent<Animator>();
        Host.SetAxis("Horizontal", 0.5f);
        Host.SetAxis("Throttle", 1);
        Host.Step();
        // One step from y 2 with half steering and full throttle is expected to land at (0, 2.18,
        // -0.2), turned 0.05 degrees, with the steering value copied into the animator's LeftRight
        // float.
        Assert.True(Vector3.Distance(new Vector3(0, 2.18f, -0.2f), g.transform.position) < 1e-5f);
        Assert.Equal(0.05f, g.transform.eulerAngles.y, 3);
        Assert.Equal(0.5f, car.anim.GetFloat("LeftRight"));
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Throttle", 0);
        Host.SetAxis("Vertical", 1);
        Host.Run(3f);
        // After three seconds of Vertical input with no throttle, the car settles at height 10.
        Assert.Equal(10f, g.transform.position.y, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TonelTurnsBackTowardTheSplineWhenTooFar()
    {
        TonelMovement t = new GameObject("Ship").AddComponent<TonelMovement>();
        t.spline = J32HoverMachineTests.Spline(0, 50, 100);
        // Facing +x, the ship starts heading away from a spline that runs along z.
        t.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Run(0.9f);
        // After 0.9 seconds the ship is expected at x 4.5. It must then turn to face mostly +z
        // with a negative x heading, while its x stays between 4 and 5.2.
        Assert.True(Vector3.Distance(new Vector3(4.5f, 0, 0), t.transform.position) < 1e-3f);
        Host.Run(0.4f);
        Assert.True(t.transform.forward.z > 0.8f && t.transform.forward.x < 0);
        Assert.InRange(t.transform.position.x, 4f, 5.2f);
    }

    [Fact]
    public void TrackBordersPullPointsBackAndFindSplinePositions()
    {
        TrackBorders b = new GameObject("Borders").AddComponent<TrackBorders>();
        b.spline = J32HoverMachineTests.Spline(0, 50, 100);
        Vector3 near = new Vector3(0, 0, 20), far = new Vector3(10, 0, 20);
        // A point on the spline keeps both its direction and its position. A point 10 units off is
        // redirected along the track and moved to within 2.8 units of (0, 0, 23).
        Assert.Equal(Vector3.right, b.TestDirection(ref near, Vector3.right));
        Assert.Equal(new Vector3(0, 0, 20), near);
        Vector3 dir = b.TestDirection(ref far, Vector3.right);
        Assert.True(Vector3.Distance(dir, Vector3.forward) < 1e-3f);
        Assert.Equal(2.8f, Vector3.Distance(far, new Vector3(0, 0, 23)), 2);
        Assert.True(Vector3.Distance(b.GetTangent(new Vector3(5, 0, 50)), Vector3.forward) < 1e-3f);
        Assert.Equal(30f, b.GetNearestSplinePos(new Vector3(5, 0, 30)).z, 1);
        // Sampling the spline at 0.5 with 70 is expected to give z 20, and the nearest spline
        // point to (5, 0, 30) lies at z 30.
        Assert.Equal(20f, b.GetSplinePos(0.5f, 70).z, 1);
    }
}
