/*
 * Tweens the intensity, the color or both of either one light or an array of lights over time
 * seconds. Run starts the tween and returns zero, so the action list continues while the change
 * plays out. SetupLight first captures the starting values. The update callback then lerps from
 * them by the elapsed fraction, and the completion callback writes the exact targets and removes
 * the tween. useMultipleLights picks whether light or lights is touched, and changeIntensity and
 * changeColor switch each property on or off independently.
 */
using System;
using UnityEngine;

[Serializable]
public class LightControlAction : AC.Action
{
    public bool changeColor;
    public Color newColor;
    public Light light;
    /// <summary>
    /// Every branch of the tween uses lights when this is true and light when it is false.
    /// </summary>
    public bool useMultipleLights;
    public bool changeIntensity = true;
    public float intensity = 1.0f;
    public float time = 1.0f;
    /// <summary>
    /// Starts empty, so with nothing assigned the multi-light loops run zero times.
    /// </summary>
    public Light[] lights = new Light[0];

    public LightControlAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup Light";
        description = "Light setup";
    }

    public override float Run()
    {
        SetupLight();
        return 0f;
    }

    private void SetupLight ()
    {
        Color startColor;
        Color[] startColors = null;
        float[] startIntensities = null;
        // The single-light start values stay at zero intensity and a default color when light is
        // null.
        float startIntencity = 0.0f;

        startColor = new Color();

        if (light != null)
        {
            startIntencity = light.intensity;
            startColor = light.color;
        }

        // The start arrays are sized to lights, so index i in each lines up with lights[i].
        if(lights != null)
        {
            startColors = new Color[lights.Length];
            startIntensities = new float[lights.Length];
        }

        // Per-light start values are captured only in multiple mode; single mode uses startColor
        // and startIntencity from above.
        if(useMultipleLights)
        {
            for(int i = 0; i < startColors.Length; ++i)
            {
                startColors[i] = lights[i].color;
                startIntensities[i] = lights[i].intensity;
            }
        }

        // No property of the tween target is animated; every change happens in the callbacks, so
        // Go.instance serves only as the tween's owner.
        GoTween tween = new GoTween(Go.instance, time, new GoTweenConfig()
                                    .onUpdate(t => 
                                    {
                                        // This is the fraction of the duration elapsed. With time
                                        // 2 and 0.5 s elapsed, ratio is 0.25, so an intensity
                                        // going from 1 toward 3 is 1.5.
                                        float ratio = t.totalElapsedTime / t.totalDuration;

                                        if (changeIntensity)
                                        {
                                            if(useMultipleLights)
                                            {
                                                for(int i = 0; i < lights.Length; ++i)
                                                {
                                                    Light l = lights[i];
                                                    // Each light lerps from its own captured start, so
                                                    // lights that begin at different intensities all
                                                    // reach the target together.
                                                    l.intensity = Mathf.Lerp(startIntensities[i], intensity, ratio);
                                                }
                                            }
                                            else
                                            {
                                                light.intensity = Mathf.Lerp(startIntencity, intensity, ratio);
                                            }
                                        }
                                            

                                        if (changeColor)
                                        {
                                            if(useMultipleLights)
                                            {
                                                for(int i = 0; i < lights.Length; ++i)
                                                {
                                                    Light l = lights[i];
                                                    // As with intensity, each light's color lerps from
                                                    // its own captured start color.
                                                    l.color = Color.Lerp(startColors[i], newColor, ratio);
                                                }
                                            }
                                            else
                                            {
                                                light.color = Color.Lerp(startColor, newColor, ratio);
                                            }
                                        }
                                    }), t => 
                                    {
                                        // Completion writes the exact targets, so the end state
                                        // does not depend on the ratio of the last update.
                                        if (changeIntensity)
                                        {
                                            if(useMultipleLights)
                                            {
                                                for(int i = 0; i < lights.Length; ++i)
                                                {
                                                    Light l = lights[i];
                                                    l.intensity = intensity;
                                                }
                                            }
                                            else
                                            {
                                                light.intensity = intensity;
                                            }
                                        }

                                        if (changeColor)
                                        {
                                            if(useMultipleLights)
                                            {
                                                for(int i = 0; i < lights.Length; ++i)
                                                {
                                                    Light l = lights[i];
                                                    l.color = newColor;
                                                }
                                            }
                                            else
                                            {
                                                light.color = newColor;
                                            }
                                        }

                                        // Removes the finished tween from Go's list.
                                        Go.removeTween(t);
                                    });

        Go.addTween(tween);
        tween.play();
    }
}
