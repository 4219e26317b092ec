/*
 * Fades the AudioSource's volume to newVolume over time seconds with a Go tween and completes at
 * once. The tween animates the source's volume property directly, and its completion callback
 * removes it from Go.
 */
using System;
using UnityEngine;

public class SoundVolumeChange : AC.Action
{
    public AudioSource sound;
    public float newVolume = 1.0f;
    public float time = 1.0f;

    public SoundVolumeChange()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup Sound volume";
        description = "Setup Sound volume";
    }

    public override float Run()
    {
        Play();
        return 0;
    }

    private void Play()
    {
        GoTween tween = new GoTween(sound, time, new GoTweenConfig()
                                         .floatProp("volume", newVolume), t => 
                 {
                            Go.removeTween(t);
         });
         Go.addTween(tween);
         tween.play();
    }
}
