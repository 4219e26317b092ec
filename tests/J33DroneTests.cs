/*
 * Drives a drone against a hover machine and checks chasing, hovering height, burst firing, hits,
 * stopping, climbing speed and target leading. Each test calls Scene first. Scene builds ground, a
 * car with hit effects and health, and a drone aimed at that car. It then steps the host once
 * before StartDron, so the components start before the drone is told to run. Tests advance
 * simulated time with Host.Run or Host.Step, then read positions, hit effect counts and live
 * bullets.
 */
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

public class J33DroneTests : EngineTest
{
    DronControl d;
    MachineControl car;
    HovercarHitable hitable;

    /// <summary>
    /// Adds an AudioSource and a Sound component so a prefab built from this object can play clips,
    /// and returns the same object so calls can be chained.
    /// </summary>
    static GameObject Sounding(GameObject g)
    {
        g.AddComponent<AudioSource>();
        g.AddComponent<Sound>();
        return g;
    }

    void Scene(float x)
    {
        J32HoverMachineTests.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
        GameObject c = new GameObject("Car");
        c.transform.position = new Vector3(0, 1, 0);
        // The car stays inactive while MachineControl and HovercarHitable receive their prefabs,
        // sounds and injury objects, so their startup sees a full setup; it is activated once
        // these are assigned.
        c.SetActive(false);
        car = c.AddComponent<MachineControl>();
        // MachineControl is disabled, so its own update does not run; the car only changes if a
        // test sets a field such as CurSpeed.
        car.enabled = false;
        car.ParticleHitByDronPrefab = Sounding(Host.Prefab("DronHit"));
        car.ParticleHitByDronPrefab.AddComponent<ParticleSystem>();
        car.ParentHitByDron = new GameObject("Hits");
        car.HitSounds = new[] { AudioClip.Create("bang", 44100, 1, 44100, false) };
        hitable = c.AddComponent<HovercarHitable>();
        hitable.health = 100;
        // Three injury objects; the first test expects all of them active once the car has taken
        // its hits.
        hitable.ParticlesInjurie = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        c.SetActive(true);
        GameObject g = Sounding(new GameObject("Drone"));
        g.transform.position = new Vector3(x, 3, 0);
        d = g.AddComponent<DronControl>();
        d.Target = car;
        // Half-second fire delay and cooldown with three bullets per burst and two gun spawn
        // points; with these values the first test expects six hit effects after 2.2 seconds.
        d.MainDelayFire = 0.5f;
        d.FireCooldown = 0.5f;
        d.BulletsCount = 3;
        d.SpawnPoints = new[] { new GameObject("GunL"), new GameObject("GunR") };
        foreach (GameObject gun in d.SpawnPoints)
            gun.transform.SetParent(g.transform, false);
        d.PrefabProjectile = Sounding(Host.Prefab("Bullet"));
        d.FireSounds = car.HitSounds;
        Host.Step();
        d.StartDron();
    }

    static int Bullets()
    {
        // Counts live projectiles by the clone name Unity gives to instances of the Bullet prefab.
        return Host.objects.Count(o => o.name == "Bullet(Clone)");
    }

    [Fact]
    public void ChasesHoversAndFiresBurstsThatHitTheMachine()
    {
        // Starting 40 units away, the drone must close to between 10 and 20 units of the car and
        // hover between MinHeight and 1.5 times Height.
        Scene(-40);
        Host.Run(2.2f);
        Vector3 p = d.transform.position;
        Assert.InRange(Vector3.Distance(p, car.transform.position), 10f, 20f);
        Assert.InRange(p.y, d.MinHeight, d.Height * 1.5f);
        Assert.Equal(6, car.ParentHitByDron.transform.childCount);
        Transform hit = car.ParentHitByDron.transform.GetChild(0);
        Assert.True(hit.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(hit.GetComponent<AudioSource>().isPlaying);
        Assert.True(hitable.ParticlesInjurie.All(x => x.activeSelf));
        Assert.InRange(Bullets(), 1, 3);
        // After StopDron and one step, no bullets remain, the first gun spawn point is deactivated
        // and the drone's x no longer changes.
        d.StopDron();
        Host.Step();
        Assert.Equal(0, Bullets());
        Assert.False(d.SpawnPoints[0].activeSelf);
        Host.Run(1f);
        Assert.Equal(p.x, d.transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StopsInsideHalfTheFollowDistance()
    {
        // At 9 units the drone is already inside half its follow distance, so its x must stay at
        // -9.
        Scene(-9);
        Host.Run(0.5f);
        Assert.Equal(-9f, d.transform.position.x, 3);
    }

    [Fact]
    public void ClimbsBackAfterAStepUpNoFasterThanTheHover()
    {
        Scene(-9);
        d.Height = 10;
        Host.Run(1f);
        // Raising the ground by 4 units forces a climb, and each of the next 100 steps may lift
        // the drone by at most about 0.2 units.
        GameObject.Find("Ground").transform.position += Vector3.up * 4;
        Host.Step();
        for (int i = 0; i < 100; i++)
        {
            float y = d.transform.position.y;
            Host.Step();
            Assert.True(d.transform.position.y - y < 0.2001f);
        }
    }

    [Fact]
    public void LeadsAMovingTargetSoAStillOneIsMissed()
    {
        Scene(-40);
        // A nonzero CurSpeed makes the drone aim ahead along +z, so its first bullet points
        // forward, but the car itself stays put and no hit effect appears.
        car.CurSpeed = 40;
        Host.Run(1.15f);
        Transform bullet = Host.objects.First(o => o.name == "Bullet(Clone)").transform;
        Assert.True(bullet.forward.z > 0.2f);
        Host.Run(1f);
        Assert.Equal(0, car.ParentHitByDron.transform.childCount);
    }
}
