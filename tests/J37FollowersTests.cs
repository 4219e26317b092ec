/*
 * Checks several small followers and aimers. A smoothed follow camera, a car whose wheels tilt
 * with cursor input, a gravity-driven character controller, an orbiting object and a transform
 * copier share one scene. A second scene covers cursor aiming and a tree that turns away from a
 * Sun-tagged object. Positions are compared within 0.02 units through Near.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class J37FollowersTests : EngineTest
{
    /// <summary>
    /// Creates a named object at a position and returns the added component, so a test can place
    /// and configure it in one expression.
    /// </summary>
    static T Add<T>(string name, Vector3 at) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.position = at;
        return g.AddComponent<T>();
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Uses the actual vector as the failure message, so a miss shows where the object ended
        // up.
        Assert.True(Vector3.Distance(expected, actual) < 0.02f, actual.ToString());
    }

    [Fact]
    public void FollowersFollowRollFallOrbitAndCopy()
    {
        Transform car = new GameObject("Car").transform;
        MySmoothFollow01 cam = Add<MySmoothFollow01>("Cam", new Vector3(0, 5, -10));
        // High damping values let the camera catch up almost fully within the test's run.
        J36TurretTests.Set(cam, "target", car, "viewTarget", car, "rotationDamping", 50f, "heightDamping", 50f);
        Nick_move nick = car.gameObject.AddComponent<Nick_move>();
        // The left and right wheels are the same object, so both updates land on that one object.
        nick.Whell_L = nick.Whell_R = new GameObject("L");
        nick.Whell_C = new GameObject("C");
        nick.Whell_L.transform.SetParent(car);
        nick.Whell_C.transform.SetParent(car);
        GravityAffector fall = Add<GravityAffector>("Fall", Vector3.zero);
        fall.charController = fall.gameObject.AddComponent<CharacterController>();
        RotateAround orbit = Add<RotateAround>("Moon", new Vector3(5, 0, 0));
        orbit.Target = car;
        orbit.Speed = 90;
        Host.Step();
        car.position = new Vector3(0, 0, 0.1f);
        // Cursor input of 1 tilts the centre wheel to -20 degrees and the shared side wheel to -21
        // degrees in one step.
        Host.SetAxis("CursorHorizontal", 1);
        Host.Step();
        Assert.Equal(-20f, Mathf.DeltaAngle(0, nick.Whell_C.transform.localEulerAngles.x), 2);
        Assert.Equal(-21f, Mathf.DeltaAngle(0, nick.Whell_L.transform.localEulerAngles.x), 2);
        Host.Run(0.96f);
        // The camera is expected 10 units behind the car and 20 degrees around it, with the
        // falling object 9.81 units down. The orbiter, at 90 degrees per second, has moved from
        // (5, 0, 0) to (0, 0, -5).
        Near(new Vector3(10 * Mathf.Sin(20 * Mathf.Deg2Rad), 5, 0.1f - 10 * Mathf.Cos(20 * Mathf.Deg2Rad)), cam.transform.position);
        Near(new Vector3(0, -9.81f, 0), fall.transform.position);
        Near(new Vector3(0, 0, -5), orbit.transform.position);
        // The copier keeps its own position until its first update, then matches the orbiter's
        // position and rotation.
        CopyTransformTarget copy = Add<CopyTransformTarget>("Copy", Vector3.zero);
        copy.Target = orbit.gameObject;
        Assert.Equal(Vector3.zero, copy.transform.position);
        Host.Step();
        Assert.Equal(orbit.transform.position, copy.transform.position);
        Assert.Equal(orbit.transform.rotation, copy.transform.rotation);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AimersAimAtTheCursorAndFaceAwayFromTheSun()
    {
        // The arrow sits 100 pixels left of screen centre and the camera faces +x. With the mouse
        // at centre, both aimers are expected to point along +x.
        LookAtCursor look = Add<LookAtCursor>("Arrow", new Vector3(Screen.width / 2 - 100, Screen.height / 2, 5));
        Camera cam = Add<Camera>("Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        CursorAlignScript align = Add<CursorAlignScript>("Gun", Vector3.zero);
        ShadowCasterForTrees tree = Add<ShadowCasterForTrees>("Tree", Vector3.zero);
        tree.transform.rotation = Quaternion.Euler(0, 45, 0);
        Host.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Host.Step();
        // Without a Sun-tagged object the tree keeps its 45-degree yaw. Once a sun with yaw 30
        // exists, the tree turns to 210, opposite the sun.
        Assert.Equal(45f, tree.transform.eulerAngles.y, 3);
        GameObject sun = new GameObject("Sun");
        sun.tag = "Sun";
        sun.transform.rotation = Quaternion.Euler(50, 30, 0);
        Host.Run(1f);
        Near(Vector3.right, align.transform.forward);
        Near(Vector3.right, look.transform.up);
        Assert.Equal(210f, tree.transform.eulerAngles.y, 3);
    }
}
