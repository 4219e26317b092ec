/*
 * Checks an aircraft that follows a spline. Axis input moves it sideways and up or down within
 * limits above the ground, and the inversion flags flip that input. Obstacles slow a Player-tagged
 * aircraft and spawn particles. Scene uses the shared J32 helpers to build the ground, a unit box
 * tagged Player that carries AircraftMovement, and a straight spline.
 */
using UnityEngine;
using Xunit;

public class J34AircraftTests : EngineTest
{
    AircraftMovement a;

    void Scene()
    {
        J32HoverMachineTests.Box("Ground", new Vector3(0, -3.5f, 50), new Vector3(100, 1, 200));
        GameObject g = J32HoverMachineTests.Box("Plane", Vector3.zero, Vector3.one);
        g.tag = "Player";
        a = g.AddComponent<AircraftMovement>();
        a.spline = J32HoverMachineTests.Spline(0, 50, 100);
        // Ground probing starts from the plane's own transform.
        a.groundRaycastPoint = g.transform;
    }

    [Fact]
    public void FliesAlongTheSplineShiftedAndAboveTheGround()
    {
        Scene();
        a.sidewayMaxDistance = 3;
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", -1);
        Host.Run(1f);
        Vector3 p = a.transform.position;
        // After one second the plane is expected at z 10, with x clamped to sidewayMaxDistance 3
        // and height at the ground top of -3 plus minHeight.
        Assert.Equal(10f, p.z, 1);
        Assert.Equal(3f, p.x, 2);
        Assert.Equal(-3f + a.minHeight, p.y, 2);
        // With both axes inverted for half a second, the plane is expected back at x 0.5 and 3
        // units above the ground top.
        a.inverseX = a.inverseY = true;
        Host.Run(0.5f);
        Assert.Equal(0.5f, a.transform.position.x, 2);
        Assert.Equal(-3f + 3f, a.transform.position.y, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ObstacleSlowsAPlayerAndSpawnsParticles()
    {
        Scene();
        GameObject rock = J32HoverMachineTests.Box("Rock", new Vector3(0, 5, 20), new Vector3(10, 10, 1), true);
        AircraftObstacle o = rock.AddComponent<AircraftObstacle>();
        o.particles = Host.Prefab("Boom");
        o.slowdown = 4;
        Host.Run(2.5f);
        // One hit with slowdown 4 drops forward speed to 6. A pass while untagged leaves it at 6.
        // A slowdown of 20 brings it down to 0, not below.
        Assert.Equal(6f, a.forwardSpeed);
        Assert.InRange(GameObject.Find("Boom(Clone)").transform.position.z, 19f, 21f);
        a.tag = "Untagged";
        rock.transform.position = new Vector3(0, 5, 30);
        Host.Run(2f);
        Assert.Equal(6f, a.forwardSpeed);
        a.tag = "Player";
        o.slowdown = 20;
        rock.transform.position = new Vector3(0, 5, 40);
        Host.Run(1.5f);
        Assert.Equal(0f, a.forwardSpeed);
    }
}
