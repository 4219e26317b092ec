/*
 * Runs tweening actions for lights, material emission, depth of field and tonemapping exposure
 * from one action list. It checks the halfway values at 0.5 s and exact targets once the tweens
 * have ended. A text action at the end shows when the list gets past the depth-of-field action,
 * which waits to finish.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class J43TweenedActionsTests : EngineTest
{
    /// <summary>
    /// Gives each component its own GameObject, named after the type.
    /// </summary>
    static T Add<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }

    static Renderer Lamp()
    {
        Renderer r = Add<MeshRenderer>();
        // The null shader is cast to pick the Shader overload of the Material constructor.
        r.sharedMaterial = new Material((Shader)null);
        return r;
    }

    [Fact]
    public void ActionsTweenFromStartToTargetsAndEndOnThem()
    {
        Light single = Add<Light>();
        Light[] many = { Add<Light>(), Add<Light>() };
        many[0].intensity = 0;
        many[1].intensity = 2;
        Renderer[] r = { Lamp(), Lamp(), Lamp() };
        DepthOfField[] dofs = { Add<DepthOfField>(), Add<DepthOfField>() };
        Tonemapping[] tms = { Add<Tonemapping>(), Add<Tonemapping>() };
        Text done = Add<Text>();
        ActionList list = Add<ActionList>();
        list.actions.Add(new LightControlAction { light = single, intensity = 3, changeColor = true, newColor = Color.red });
        // Each light tweens from its own starting intensity to the shared target of 1.
        list.actions.Add(new LightControlAction { lights = many, useMultipleLights = true, intensity = 1 });
        list.actions.Add(new MaterialFloatParamAction { renderer = r[0], startValue = Color.black, endValue = Color.white });
        // No start colour is given, so these renderers tween from the default; r[1] is read
        // through its material and r[2] through the recorded DynamicGI emission.
        list.actions.Add(new MaterialFloatParamAction { useMultiple = true, renderers = new[] { r[1], r[2] }, endValue = Color.red });
        list.actions.Add(new DOFAction { aperture = 1.5f, distance = 20, focalSize = 1.05f, maxBlurSize = 4, waitFinish = true });
        list.actions.Add(new TMExposureAction { targetValue = 2.5f });
        list.actions.Add(new SetUIText { text = done, value = "done" });
        list.Interact();

        Host.Run(0.5f);
        // The single light goes from 1 to 3, so halfway is 2; its colour goes from white to red,
        // so green falls from 1 to 0.5.
        Assert.Equal(2f, single.intensity, 0.001f);
        Assert.Equal(0.5f, single.color.g, 0.001f);
        // Lights at 0 and 2 meet in the middle, at 0.5 and 1.5, on their way to 1.
        Assert.Equal(0.5f, many[0].intensity, 0.001f);
        Assert.Equal(1.5f, many[1].intensity, 0.001f);
        Assert.Equal(0.5f, r[0].material.GetColor("_EmissionColor").b, 0.001f);
        Assert.Equal(0.5f, DynamicGI.emissive[r[2]].r, 0.001f);
        Assert.Equal(1f, dofs[1].aperture, 0.001f);
        Assert.Equal(0.55f, dofs[0].focalSize, 0.001f);
        Assert.Equal(1.5f, tms[0].exposureAdjustment);
        // The text is still empty because the list has not yet passed the waiting depth-of-field
        // action.
        Assert.Equal("", done.text);

        Host.Run(3f);
        // Exact equality here shows that the tweens end on their targets and not merely near them.
        Assert.Equal(3f, single.intensity);
        Assert.Equal(Color.red, single.color);
        Assert.Equal(1f, many[0].intensity);
        Assert.Equal(1f, many[1].intensity);
        Assert.Equal(Color.white, r[0].material.GetColor("_EmissionColor"));
        Assert.Equal(Color.red, r[1].material.GetColor("_EmissionColor"));
        Assert.Equal(Color.red, DynamicGI.emissive[r[2]]);
        foreach (DepthOfField d in dofs)
            Assert.Equal(new[] { 1.5f, 20, 1.05f, 4 }, new[] { d.aperture, d.focalLength, d.focalSize, d.maxBlurSize });
        Assert.Equal(2.5f, tms[0].exposureAdjustment);
        Assert.Equal(2.5f, tms[1].exposureAdjustment);
        Assert.Equal("done", done.text);
        Assert.Empty(Host.Errors);
    }
}
