/*
 * Tweens exposureAdjustment on every Tonemapping effect found in the scene to targetValue over
 * time seconds. Each effect gets its own tween with its own captured start value. Updates lerp by
 * the elapsed fraction, and completion writes targetValue exactly and removes the tween. Run
 * returns zero, so the action list continues during the change.
 */
using System;
using UnityEngine;

public class TMExposureAction : AC.Action
{
    public float targetValue;
    public float time = 1.0f;

    public TMExposureAction()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Tonemapping Change";
        description = "Change Exposure in tonemapping";
    }

    public override float Run()
    {
        Tonemapping[] tonemappings = UnityEngine.Object.FindObjectsOfType<Tonemapping>();
        foreach (var tonemapping in tonemappings)
        {
            SetupTonemapping(tonemapping);
        }

        return 0.0f;
    }

    private void SetupTonemapping(Tonemapping tonemapping)
    {
        // The start value is captured once, before the tween starts, so the lerp runs from the
        // exposure at Run time.
        float startexposure = tonemapping.exposureAdjustment;

        GoTween tween = new GoTween(tonemapping, time, new GoTweenConfig()
                                    .onUpdate(t =>
                                    {
                                        // With time 1, a start of 1.0 and a target of 2.0, the
                                        // exposure is 1.25 at 0.25 s.
                                        float ratio = t.totalElapsedTime / t.totalDuration;

                                        tonemapping.exposureAdjustment = Mathf.Lerp(startexposure, targetValue, ratio);
                                    }), t =>
                              {
                                  tonemapping.exposureAdjustment = targetValue;
                                  Go.removeTween(t);
                              });

        Go.addTween(tween);
        tween.play();
    }
}
