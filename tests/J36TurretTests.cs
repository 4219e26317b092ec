/*
 * Checks an automatic turret as it spots, tracks, charges and fires, returns to idle and picks up
 * a new target. It also checks the idle sweep, the spotting filters and the light curve of
 * projectile effects. Scene builds an inactive turret with a hub, barrel and socket, plus a pooled
 * shot prefab whose impact and muzzle effects come from Fx. It fills private serialized fields
 * through Set and only then activates the turret. Tests step simulated time and read animator
 * bools, spotlight colour, material emission, spawned shots and a cutscene text.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J36TurretTests : EngineTest
{
    AutoTurretScript t;
    GameObject target;
    Transform hub;
    Animator anim;
    Light spot;
    Text said;

    // The inspector's part: sets a serialized field.
    internal static void Set(object o, params object[] pairs)
    {
        // Arguments come as name and value pairs. Each name must be a non-public instance field
        // declared on the object's own type, or GetField returns null and the call throws.
        for (int i = 0; i < pairs.Length; i += 2)
            o.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, pairs[i + 1]);
    }

    /// <summary>
    /// Builds an effect prefab with a light of intensity 2, an audio source and a child fx object.
    /// ProjectileFXScript gets a light curve falling from 1 to 0 and the given lifetime.
    /// </summary>
    static GameObject Fx(string name, float life)
    {
        GameObject p = Host.Prefab(name);
        p.AddComponent<Light>().intensity = 2;
        p.AddComponent<AudioSource>();
        GameObject fx = new GameObject("fx");
        fx.transform.SetParent(p.transform);
        Set(p.AddComponent<ProjectileFXScript>(), "fx", fx, "fxLifeTime", life,
            "fxLightIntensityOvertime", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)));
        return p;
    }

    void Scene(Vector3 at, float range = 45, int layer = 9)
    {
        target = J32HoverMachineTests.Box("Target", at, Vector3.one);
        target.layer = layer;
        GameObject g = new GameObject("Turret");
        // The turret stays inactive until every serialized field is set, so its startup reads the
        // full configuration.
        g.SetActive(false);
        hub = new GameObject("Hub").transform;
        hub.SetParent(g.transform);
        hub.localPosition = Vector3.up;
        Transform barrel = new GameObject("Barrel").transform;
        barrel.SetParent(hub, false);
        Transform socket = new GameObject("Socket").transform;
        socket.SetParent(barrel, false);
        MeshRenderer r = g.AddComponent<MeshRenderer>();
        r.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        GameObject pool = new GameObject("Pool");
        GameObject shot = Host.Prefab("Shot");
        Set(shot.AddComponent<ProjectileScript>(), "impacts", new[] { Fx("Impact", 0.1f) }, "muzzles", new[] { Fx("Muzzle", 0.05f) },
            "projectileSpeed", 50f, "maxLifeTime", 2f);
        // The pool starts with two shots, the count the first test expects after the first
        // engagement.
        Set(pool.AddComponent<ProjectilePoolScript>(), "projectilePrefab", shot, "startPool", 2);
        t = g.AddComponent<AutoTurretScript>();
        anim = g.AddComponent<Animator>();
        spot = g.AddComponent<Light>();
        Set(t, "hub", hub, "barrel", barrel, "spotPoint", socket, "sockets", new[] { socket }, "spotLight", spot,
            "pool", pool.GetComponent<ProjectilePoolScript>(), "barrelRotationSpeed", 5f, "idleRotationSpeed", 60f,
            "idleRotationRange", range, "spotAngle", 20f, "fireRate", 0.2f, "trackRotationSpeed", 10f,
            "minimumAngleToFire", 5f, "aggressionDelay", 0.3f, "deaggressionDelay", 0.5f, "target", target,
            "animator", anim, "releaseConditionName", "Release", "retractConditionName", "Retract",
            "idleColorEmission", new Color(0, 0, 2), "searchColorEmission", new Color(2, 2, 0),
            "chargeColorEmission", new Color(2, 1, 0), "agressionColorEmission", new Color(4, 0, 0),
            "gameObjectRenderer", r, "colorPropertyName", "_EmissionColor", "aSource", g.AddComponent<AudioSource>(),
            "spottedClip", AudioClip.Create("spotted", 4410, 1, 44100, false),
            "aggressionStartClip", AudioClip.Create("go", 8820, 1, 44100, false));
        // Only layer 9 counts for spotting and attacks start within 20 units, so a target on layer
        // 3 or at z 25 is not released on.
        t.LayerHitMask = 1 << 9;
        t.DistanceAttack = 20;
        said = new GameObject("Said").AddComponent<Text>();
        // The cutscene writes "hit" into said, which tells the first test when a shot has reached
        // the target.
        t.targetHitCuscene = J32HoverMachineTests.Says(said, "hit");
        g.SetActive(true);
    }

    Color Emission()
    {
        // Reads _EmissionColor, the property named in colorPropertyName, from the renderer's first
        // material.
        return t.GetComponent<MeshRenderer>().materials[0].GetColor("_EmissionColor");
    }

    int Shots()
    {
        return Host.objects.Count(o => o.name == "Shot(Clone)");
    }

    [Fact]
    public void SpotsTracksChargesFiresAndGoesBackToIdle()
    {
        // A target at (3, 1, 10) is in range and on layer 9, so after one step the turret is
        // released and the spotlight turns yellow.
        Scene(new Vector3(3, 1, 10));
        Host.Step();
        Assert.True(anim.GetBool("Release"));
        Assert.Equal(new Color(1, 1, 0), spot.color);
        // By 0.5 seconds in, past the 0.3 s aggression delay, the spotlight is red and the
        // aggression clip plays, but no shot has landed yet.
        Host.Run(0.2f);
        Assert.Equal(new Color(2, 1, 0), Emission());
        Host.Run(0.3f);
        Assert.Equal(new Color(1, 0, 0), spot.color);
        Assert.True(t.GetComponent<AudioSource>().isPlaying);
        Assert.NotEqual("hit", said.text);
        Host.Run(1.5f);
        Assert.Equal("hit", said.text);
        Assert.Contains(target.transform.Cast<Transform>(), c => c.name == "Shot(Clone)");
        Assert.Equal(2, Shots());
        // Moving the target to z 30 puts it beyond DistanceAttack. The turret searches again and,
        // after the de-aggression delay, retracts with a blue spotlight.
        target.transform.position = new Vector3(3, 1, 30);
        Host.Run(0.4f);
        Assert.True(anim.GetBool("Release"));
        Assert.Equal(new Color(2, 2, 0), Emission());
        Host.Run(0.2f);
        Assert.True(anim.GetBool("Retract"));
        Assert.Equal(new Color(0, 0, 1), spot.color);
        // A fresh target replaces the destroyed one through Set. After 1.3 seconds exactly one
        // more shot instance exists, three in total.
        Object.Destroy(target);
        Set(t, "target", target = J32HoverMachineTests.Box("Target", new Vector3(3, 1, 10), Vector3.one));
        target.layer = 9;
        Host.Run(1.3f);
        Assert.Equal(3, Shots());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void IdleSweepsWithinItsRangeOrSpins()
    {
        Scene(new Vector3(0, 1, -10));
        float min = 0, max = 0;
        // Samples the hub's signed yaw over 200 steps. With the target behind the turret, the
        // sweep must reach about plus and minus 45 degrees and the turret is never released.
        for (int i = 0; i < 200; i++)
        {
            Host.Step();
            float y = Mathf.DeltaAngle(0, hub.localEulerAngles.y);
            min = Mathf.Min(min, y);
            max = Mathf.Max(max, y);
        }
        Assert.InRange(min, -46f, -44f);
        Assert.InRange(max, 44f, 46f);
        Assert.False(anim.GetBool("Release"));
        // With a 360-degree range the hub spins instead: 1.5 seconds at 60 degrees per second
        // leaves it at 90 degrees from its start.
        Host.Reset();
        Scene(new Vector3(0, 1, -10), 360);
        Host.Run(1.5f);
        Assert.Equal(90f, Mathf.Abs(Mathf.DeltaAngle(0, hub.localEulerAngles.y)), 0);
    }

    [Fact]
    public void DoesNotSpotOnAnotherLayerBehindAWallOrOutOfRange()
    {
        // Range 0 keeps the hub still. The target is hidden by its layer, then by distance at z
        // 25, then by a wall, and it is spotted only after the wall is disabled.
        Scene(new Vector3(0, 1, 10), 0, 3);
        Host.Run(0.3f);
        Assert.False(anim.GetBool("Release"));
        target.layer = 9;
        target.transform.position = new Vector3(0, 1, 25);
        Host.Run(0.3f);
        Assert.False(anim.GetBool("Release"));
        target.transform.position = new Vector3(0, 1, 10);
        GameObject wall = J32HoverMachineTests.Box("Wall", new Vector3(0, 1, 5), Vector3.one);
        Host.Run(0.3f);
        Assert.False(anim.GetBool("Release"));
        wall.SetActive(false);
        Host.Run(0.1f);
        Assert.True(anim.GetBool("Release"));
    }

    [Fact]
    public void FxLightFollowsItsCurveAndTurnsOffWhenDone()
    {
        // Partway through a 0.5 s life, the light intensity is expected between 1.2 and 1.8 with
        // the fx child still active. After the lifetime has passed, the effect object deactivates
        // itself.
        GameObject fx = (GameObject)Object.Instantiate(Fx("Flash", 0.5f));
        Host.Run(0.26f);
        Assert.InRange(fx.GetComponent<Light>().intensity, 1.2f, 1.8f);
        Assert.True(fx.transform.GetChild(0).gameObject.activeSelf);
        Host.Run(0.3f);
        Assert.False(fx.activeSelf);
    }
}
