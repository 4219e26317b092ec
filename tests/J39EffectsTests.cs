/*
 * Runs many small effect and utility components in one scene and checks each at fixed times. They
 * include an image frame animator, a logo glitch and police light swapping. Others are a dissolve
 * and a texture scroll, a player position passed to a shader, random lightning bolts, a random
 * animator state, a clock and slider-driven time scale. Lit gives each renderer its own named
 * material, so swaps and per-material values can be read back. Each check depends on the simulated
 * time already run, so the order of Host.Run and Host.Step calls matters.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J39EffectsTests : EngineTest
{
    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static MeshRenderer Lit(string name)
    {
        MeshRenderer r = Add<MeshRenderer>(name);
        r.sharedMaterial = new Material((Shader)null) { name = name };
        return r;
    }

    [Fact]
    public void EffectsAnimateOverTime()
    {
        Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        AnimatedImage anim = Add<AnimatedImage>("Anim");
        anim.image = anim.gameObject.AddComponent<Image>();
        anim.frames = frames;
        GameObject logoGo = new GameObject("Logo");
        logoGo.SetActive(false);
        Image logo = logoGo.AddComponent<Image>();
        Logo_noise noise = logoGo.AddComponent<Logo_noise>();
        noise.defaultSprite = frames[0];
        noise.glitchSprites = new[] { frames[1] };
        // Equal minimum and maximum fix the glitch delay at one second. The logo shows the default
        // sprite at 0.66 s, the glitch sprite at 1.16 s and the default again at 1.66 s.
        noise.timeBeforeGlitchMin = noise.timeBeforeGlitchMax = 1;
        logoGo.SetActive(true);
        PoliceLights police = Add<PoliceLights>("Police");
        police.redLight = Lit("Red");
        police.blueLight = Lit("Blue");
        MeshRenderer dissolve = Lit("Dissolve");
        // With destruction speed 1, _Amount is expected to equal elapsed time at first, 0.66 after
        // 0.66 s.
        dissolve.gameObject.AddComponent<Timed>().m_fDestruktionSpeed = 1;
        MeshRenderer scroll = Lit("Scroll");
        scroll.gameObject.AddComponent<ExampleClass>();
        MeshRenderer ground = Lit("Ground");
        PlayerToShader toShader = ground.gameObject.AddComponent<PlayerToShader>();
        toShader.playerGO = new GameObject("Player").transform;
        // The player's z of 4 is expected in the ground material's _playerz.
        toShader.playerGO.position = new Vector3(3, 0, 4);
        toShader.runScript = true;
        Lightning_Rnd_Anim bolts = Add<Lightning_Rnd_Anim>("Lightning");
        bolts.Objects_Rnd.Add(Host.Prefab("Bolt"));
        bolts.From_Pos = new GameObject("From");
        bolts.To_Pos = new GameObject("To");
        bolts.To_Pos.transform.position = new Vector3(2, 2, 2);
        // With a 2 s total life, four bolts sit under the parent at both 0.66 and 1.66 s, and the
        // object has disabled itself by 2.06 s.
        bolts.tLife_All = 2;
        bolts.tLife_Start_min = bolts.tLife_Start_max = 0.1f;
        bolts.tLife_Update_min = bolts.tLife_Update_max = 0.5f;
        bolts.iEff_number = 1;
        Animator animator = Add<Animator>("Robot");
        AnimRandomPlay_1 random = animator.gameObject.AddComponent<AnimRandomPlay_1>();
        random.nameState.Add("Jump");
        // A single Jump state of length 0.5; the animator is expected in Jump by 0.66 s and
        // objHide destroyed by then.
        random.lenghtState.Add(0.5f);
        random.objHide = new GameObject("Hide");
        Clock clock = Add<Clock>("Clock");
        foreach (string hand in new[] { "minutenzeiger", "stundenzeiger", "pendel" })
            new GameObject(hand).transform.SetParent(clock.transform, false);
        clock.hasPendulum = true;
        clock.timeHours = 2;
        clock.timeSpeed = 60;
        clock.gameObject.AddComponent<FPS>();
        clock.gameObject.AddComponent<RainGUI>();
        clock.gameObject.AddComponent<LagSimulator>();

        Host.Run(0.66f);
        Assert.Same(frames[2], anim.image.sprite);
        Assert.Same(frames[0], logo.sprite);
        // At 0.66 s the red light's renderer holds the Blue material instance, and at 1.66 s it
        // holds Red again.
        Assert.Equal("Blue (Instance)", police.redLight.sharedMaterial.name);
        Assert.Equal(0.66f, dissolve.material.GetFloat("_Amount"), 0.001f);
        Assert.Equal(0.33f, scroll.material.GetTextureOffset("_MainTex").x, 0.001f);
        Assert.Equal(4f, ground.sharedMaterial.GetFloat("_playerz"));
        Assert.Equal(4, bolts.transform.childCount);
        foreach (Transform b in bolts.transform)
            Assert.InRange(b.position.y, 0f, 2f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Assert.True(random.objHide == null);

        Host.Run(0.5f);
        Assert.Same(frames[1], logo.sprite);
        Assert.Equal(6f, clock.transform.Find("minutenzeiger").localEulerAngles.z, 0.01f);
        Assert.Equal(60.5f, clock.transform.Find("stundenzeiger").localEulerAngles.z, 0.01f);
        Assert.Equal(360 + Mathf.Sin(57 * 0.08f) * 4, clock.transform.Find("pendel").localEulerAngles.z, 0.01f);
        Assert.Contains("50", GUI.labels);

        Host.Run(0.5f);
        Assert.Same(frames[0], logo.sprite);
        Assert.Equal("Red (Instance)", police.redLight.sharedMaterial.name);
        Assert.Equal(0.15f, dissolve.material.GetFloat("_Amount"), 0.015f);
        Assert.Equal(4, bolts.transform.childCount);
        Host.Run(0.4f);
        Assert.False(bolts.gameObject.activeSelf);

        MeshRenderer grenade = Lit("Grenade");
        grenade.gameObject.AddComponent<GrenadeBlink>();
        // The grenade's emissive power is expected at 0 after 0.15 s and at 150 after a further
        // 0.1 s.
        Host.Step(0.15f);
        Assert.Equal(0f, grenade.material.GetFloat("_Emissivepower"));
        Host.Step(0.1f);
        Assert.Equal(150f, grenade.material.GetFloat("_Emissivepower"));
        // A slider value of 0 is expected to set the time scale to 0.02.
        GUI.sliderValue = 0f;
        Host.Step();
        Assert.Equal(0.02f, Time.timeScale);
        ParticleStarter starter = Add<ParticleStarter>("Sparks");
        starter.myParticles = new[] { starter.gameObject.AddComponent<ParticleSystem>() };
        // RunParticle(0) is expected to start the first listed particle system at once.
        starter.RunParticle(0);
        Assert.True(starter.myParticles[0].isPlaying);
        EventMaterialChanger changer = Add<EventMaterialChanger>("Changer");
        changer.objectToInteract = police.blueLight;
        // SwitchMaterial is expected to assign the given material as the target renderer's shared
        // material.
        changer.SwitchMaterial(grenade.sharedMaterial);
        Assert.Same(grenade.sharedMaterial, police.blueLight.sharedMaterial);

        GUI.sliderValue = 1f;
        clock.timeMinutes = 15;
        Host.Step();
        // The hour hand moves 30 degrees per hour plus 0.5 per minute. 2 h 15 min gives 60 + 7.5 =
        // 67.5, and one 60 s step at time speed 60 adds an hour, giving 97.5.
        Assert.Equal(67.5f, clock.transform.Find("stundenzeiger").localEulerAngles.z, 0.01f);
        Host.Step(60f);
        Assert.Equal(97.5f, clock.transform.Find("stundenzeiger").localEulerAngles.z, 0.01f);
        Assert.Empty(Host.Errors);
    }
}
