/*
 * Checks curve-driven animation components for movement, scale, rotation, a material float,
 * emission colour and light intensity, along with a canvas alpha fade and a timed raw image fade.
 * All three objects are created inactive, configured, then activated together so each component
 * starts with its curves in place. Values are compared after 0.5 and 1.3 seconds against the
 * linear curves from L, covering play-once, loop and ping-pong modes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J38CurveAnimationTests : EngineTest
{
    /// <summary>
    /// Linear curve from a at time 0 to b at time 1, so its value at t is a + (b - a) * t.
    /// </summary>
    static AnimationCurve L(float a, float b) { return AnimationCurve.Linear(0, a, 1, b); }

    [Fact]
    public void CurvesDriveTheirTargetsOnceLoopAndPingPong()
    {
        GameObject fx = new GameObject("Fx"), ui = new GameObject("UI"), raw = new GameObject("Fade");
        foreach (GameObject g in new[] { fx, ui, raw })
            g.SetActive(false);
        CurveMovementAnimation move = fx.AddComponent<CurveMovementAnimation>();
        move.xCurve = L(0, 2);
        move.yCurve = move.zCurve = L(0, 0);
        CurveScaleAnimation scale = fx.AddComponent<CurveScaleAnimation>();
        scale.loopMode = AnimationLoopMode.Loop;
        scale.xCurve = scale.yCurve = scale.zCurve = L(0, 1);
        CurveRotationAnimation rot = fx.AddComponent<CurveRotationAnimation>();
        rot.loopMode = AnimationLoopMode.PingPong;
        rot.xCurve = rot.yCurve = L(0, 0);
        rot.zCurve = L(0, 90);
        Renderer r = fx.AddComponent<MeshRenderer>();
        r.sharedMaterial = new Material((Shader)null);
        MaterialParamCurve param = fx.AddComponent<MaterialParamCurve>();
        param.loopMode = AnimationLoopMode.PingPong;
        param.renderers = new[] { r };
        param.floatParamName = "_Amount";
        param.curve = L(0, 1);
        param.valueScale = 2;
        EmissionCurveAnimation emission = fx.AddComponent<EmissionCurveAnimation>();
        emission.mode = AnimationLoopMode.Loop;
        emission.direction = -1;
        emission.renderers = new[] { r };
        emission.curve = L(0, 1);
        emission.colorFrom = Color.black;
        LightIntensityCurve intensity = fx.AddComponent<LightIntensityCurve>();
        intensity.lights = new[] { fx.AddComponent<Light>() };
        intensity.curve = L(0, 1);
        intensity.maxValue = 2;
        Image image = ui.AddComponent<Image>();
        SpriteGroupAlphaCurve group = ui.AddComponent<SpriteGroupAlphaCurve>();
        group.curve = L(1, 0);
        AlphaSimpleChange fade = raw.AddComponent<AlphaSimpleChange>();
        fade.Image = raw.AddComponent<RawImage>();
        // Fade over 2 seconds, so alpha is expected at elapsed time divided by 2: 0.25 after 0.5 s
        // and 0.65 after 1.3 s.
        fade.Time = 2;
        foreach (GameObject g in new[] { fx, ui, raw })
            g.SetActive(true);

        // At 0.5 s every one-second curve is halfway. Move x is 1, scale is 1 plus 0.5, rotation
        // is 45, the material float is 0.5 times valueScale 2, light intensity is 0.5 times
        // maxValue 2, and group alpha is 0.5.
        Host.Run(0.5f);
        Assert.Equal(1f, move.localPosition.x, 0.01f);
        Assert.Equal(1.5f, scale.localScale.y, 0.01f);
        Assert.Equal(45f, rot.transform.eulerAngles.z, 0.5f);
        Assert.Equal(1f, r.material.GetFloat("_Amount"), 0.01f);
        Assert.Equal(0.5f, r.material.GetColor("_EmissionColor").g, 0.03f);
        Assert.Equal(1f, intensity.lights[0].intensity, 0.01f);
        Assert.Equal(0.5f, image.color.a, 0.01f);
        Assert.Equal(0.25f, fade.Image.color.a, 0.01f);

        // At 1.3 s the play-once move has stopped at x 2. The looping scale is 0.3 into its next
        // cycle, giving 1.3. The ping-pong rotation is coming back: (1 - 0.3) * 90 = 63. The
        // reversed looping emission reads 1 - 0.3 = 0.7.
        Host.Run(0.8f);
        Assert.False(move.isPlaying);
        Assert.Equal(2f, move.localPosition.x, 0.01f);
        Assert.Equal(1.3f, scale.localScale.x, 0.01f);
        Assert.Equal(63f, rot.transform.eulerAngles.z, 0.5f);
        Assert.Equal(1.44f, r.material.GetFloat("_Amount"), 0.05f);
        Assert.Equal(0.7f, r.material.GetColor("_EmissionColor").r, 0.03f);
        Assert.Equal(2f, intensity.lights[0].intensity, 0.01f);
        Assert.Equal(0f, image.color.a, 0.01f);
        Assert.Equal(0.65f, fade.Image.color.a, 0.01f);
        // Switching emission to ping-pong and taking one 1 s step, then 0.04 s, puts both
        // ping-pong components near the start of a cycle: 0.04 * 2 = 0.08 for the material float
        // and 0.04 for emission red.
        emission.mode = AnimationLoopMode.PingPong;
        Host.Step(1f);
        Host.Run(0.04f);
        Assert.Equal(0.08f, r.material.GetFloat("_Amount"), 0.01f);
        Assert.Equal(0.04f, r.material.GetColor("_EmissionColor").r, 0.01f);
        Assert.Empty(Host.Errors);
    }
}
