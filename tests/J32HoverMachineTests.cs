/*
 * Drives MachineControl, a hovercar that follows a spline over a flat ground box, and
 * HovercarHitable, which handles its damage. Scene builds the car inactive and wires the spline,
 * obstacles, UI prefabs, dust, hit particles and hit and death cutscenes before activating it.
 * Each test places one rock, then checks movement, hovering, steering, jumping, obstacle
 * collisions or injury particles.
 */
using AC;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J32HoverMachineTests : EngineTest
{
    MachineControl m;
    HovercarHitable hitable;
    Text said;
    GameObject ui;

    // A straight spline at the origin along +z, its points at the given z.
    internal static CurvySpline Spline(params float[] zs)
    {
        CurvySpline s = new GameObject("Spline").AddComponent<CurvySpline>();
        foreach (float z in zs)
            new GameObject("P").transform.SetParent(s.transform);
        for (int i = 0; i < zs.Length; i++)
            s.transform.GetChild(i).position = new Vector3(0, 0, zs[i]);
        return s;
    }

    /// <summary>
    /// Builds a named box collider of the given size centred at the given point; a trigger box
    /// reports overlaps without blocking.
    /// </summary>
    internal static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = false)
    {
        GameObject g = new GameObject(name);
        g.transform.position = at;
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return g;
    }

    internal static Cutscene Says(Text text, string value)
    {
        Cutscene c = new GameObject(value).AddComponent<Cutscene>();
        c.actions.Add(new SetUIText { text = text, value = value });
        return c;
    }

    static GameObject Prefab(string name)
    {
        GameObject p = Host.Prefab(name);
        p.AddComponent<Image>();
        return p;
    }

    void Scene(Vector3 rock)
    {
        // The ground is 1 unit thick and centred at y −0.5, so its top is at y 0. It spans z −125
        // to 275, which covers the whole spline from 0 to 150.
        Box("Ground", new Vector3(0, -0.5f, 75), new Vector3(200, 1, 400));
        GameObject car = Box("Car", Vector3.zero, Vector3.one);
        car.layer = 8;
        car.SetActive(false);
        m = car.AddComponent<MachineControl>();
        m.MainSpline = Spline(0, 50, 100, 150);
        // 1 << 8 is 256, the bit for layer 8, which is the layer given to both the car and the
        // rock.
        m.IgnoreLayerRaycastGround = 1 << 8;
        m.ParentObstacles = new GameObject("Obstacles");
        GameObject o = Box("Rock", rock, new Vector3(2, 20, 1), true);
        o.layer = 8;
        o.AddComponent<Obstacle>();
        o.transform.SetParent(m.ParentObstacles.transform);
        m.ParentUi = ui = new GameObject("Ui");
        m.PrefabUi = Prefab("Icon");
        m.PrefabBorderLeft = Prefab("Left");
        m.PrefabBorderRight = Prefab("Right");
        m.Dust = car.AddComponent<ParticleSystem>();
        m.DustEmissionRate = 10;
        m.ParticleHitObstacle = Host.Prefab("Sparks");
        hitable = car.AddComponent<HovercarHitable>();
        hitable.health = 1;
        hitable.ParticlesInjurie = new[] { new GameObject("Smoke"), new GameObject("Fire") };
        said = new GameObject("Said").AddComponent<Text>();
        hitable.OnHitCutscene = Says(said, "hit");
        hitable.OnDieCutscene = Says(new GameObject("Dead").AddComponent<Text>(), "dead");
        car.SetActive(true);
    }

    [Fact]
    public void RunsAlongTheSplineHoveringAndShowsTheObstacleAhead()
    {
        Scene(new Vector3(3, 0, 60));
        Host.Run(1f);
        Vector3 p = m.transform.position;
        // The expected range means about 14 to 15.5 units are covered along z in the first second.
        Assert.InRange(p.z, 14f, 15.5f);
        Assert.InRange(p.x, -0.01f, 0.01f);
        Assert.InRange(p.y, m.MinHeight, m.Height * 1.5f);
        Assert.True(m.Dust.particleCount > 0);
        // Child 0 is expected to be the rock's marker: active, placed to the right for a rock at x
        // 3, and about 0.6 opaque from roughly 45 units away.
        Image icon = ui.transform.GetChild(0).GetComponent<Image>();
        Assert.True(icon.gameObject.activeSelf);
        Assert.False(ui.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(((RectTransform)icon.transform).anchoredPosition.x > 0);
        Assert.InRange(icon.color.a, 0.55f, 0.65f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClimbsBackAfterAStepUpNoFasterThanTheHover()
    {
        Scene(new Vector3(3, 0, 140));
        m.Height = 10;
        Host.Run(1f);
        // Raising the ground 6 units at once tests the climb rate: each later step may lift the
        // car by at most about 0.2.
        GameObject.Find("Ground").transform.position += Vector3.up * 6;
        Host.Step();
        for (int i = 0; i < 100; i++)
        {
            float y = m.transform.position.y;
            Host.Step();
            Assert.True(m.transform.position.y - y < 0.2001f);
        }
    }

    [Fact]
    public void SteersWithinMaxShiftInvertedWhenInverseWithBorders()
    {
        Scene(new Vector3(3, 0, 140));
        m.MaxShift = 4;
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.3f);
        // In Unity's 0–360 euler range, a z angle above 180 is a negative roll, which is expected
        // while steering right.
        Assert.True(m.transform.localEulerAngles.z > 180);
        Host.Run(1.2f);
        float x = m.transform.position.x;
        Assert.True(x > 3.5f);
        Host.Run(0.5f);
        // With MaxShift 4, the car is expected to stop near its limit, so x holds to three
        // decimals for another half second.
        Assert.Equal(x, m.transform.position.x, 3);
        Assert.False(ui.transform.Find("Left(Clone)").gameObject.activeSelf);
        // After DoInverse, the same input is expected to move the car back left by more than one
        // unit and to show the left border marker.
        m.DoInverse();
        Host.Run(0.5f);
        Assert.True(m.transform.position.x < x - 1);
        Assert.True(ui.transform.Find("Left(Clone)").gameObject.activeSelf);
    }

    [Fact]
    public void JumpsOnlyAfterTheCooldown()
    {
        Scene(new Vector3(3, 0, 140));
        Host.Run(2f);
        Jump();
        // The second Jump, 2.2 s after the first, is expected to be refused. The third, about 0.9
        // s later, is expected to lift the car by more than 2 units within 0.2 s.
        Host.Run(2.2f);
        float y = m.transform.position.y;
        Jump();
        Host.Run(0.1f);
        Assert.True(m.transform.position.y < y);
        Host.Run(0.8f);
        y = m.transform.position.y;
        Jump();
        Host.Run(0.2f);
        Assert.True(m.transform.position.y > y + 2);
    }

    static void Jump()
    {
        Host.SetButton("Jump", true);
        Host.Step();
        Host.SetButton("Jump", false);
    }

    [Fact]
    public void ObstacleSlowsPushesAwayAndDamages()
    {
        // A 2-wide rock at x 1 spans x 0 to 2, so it overlaps the unit-wide car's x −0.5 to 0.5 at
        // z 10. The loop steps until the hit spawns sparks, up to 50 times.
        Scene(new Vector3(1, 0, 10));
        for (int i = 0; i < 50 && GameObject.Find("Sparks(Clone)") == null; i++)
            Host.Step();
        Assert.True(m.CurSpeed < m.MaxSpeed * 0.5f);
        Host.Step();
        Assert.True(m.transform.position.x < -0.1f);
        Assert.NotNull(GameObject.Find("Sparks(Clone)"));
        Assert.True(hitable.ParticlesInjurie[0].activeSelf);
        Assert.False(hitable.ParticlesInjurie[1].activeSelf);
        Assert.Equal("hit", said.text);
        Assert.Equal("dead", GameObject.Find("Dead").GetComponent<Text>().text);
    }

    [Fact]
    public void ParticlesByPercentTurnOnAtEachShareOfHealth()
    {
        Scene(new Vector3(3, 0, 140));
        hitable.PartcileByPercentOrHit = true;
        // With health 6 and two injury particles, the first is expected on after 2 points of
        // damage and the second after 4, while the car stays alive.
        hitable.health = 6;
        hitable.Hit(1);
        Assert.False(hitable.ParticlesInjurie[0].activeSelf);
        hitable.Hit(1);
        Assert.True(hitable.ParticlesInjurie[0].activeSelf);
        hitable.Hit(2);
        Assert.True(hitable.ParticlesInjurie[1].activeSelf);
        Assert.NotEqual("dead", GameObject.Find("Dead").GetComponent<Text>().text);
    }
}
