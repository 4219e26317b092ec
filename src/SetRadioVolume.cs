/*
 * Fades the searcher's volumeMul from its current value to volume over duration seconds with a Go
 * tween, and calls UpdateVolume after each change. Run starts the fade and returns zero, so the
 * action list does not wait for it.
 */
using System;
using UnityEngine;

[Serializable]
public class SetRadioVolume : AC.Action
{
    private float prevVolume;

    public SoundSearcher searcher;
    public float volume = 1.0f;
    public float duration = 1.0f;

    public SetRadioVolume()
        : base()
    {
        this.isDisplayed = true;
        category = AC.ActionCategory.Custom;
        title = "Setup radio volume";
        description = "Setup radio";
    }

    public override float Run()
    {
        DoVolumeChange();

        return 0;
    }

    private void DoVolumeChange()
    {
        // The start value is kept in a field that the update callback reads, so each run captures
        // it afresh.
        prevVolume = searcher.volumeMul;
        GoTween tween = new GoTween(searcher, duration, new GoTweenConfig()
                                        .onUpdate(DoTweenUpdate)
                                        .onComplete(DoTweenComplete));
        Go.addTween(tween);
        tween.play();
    }

    private void DoTweenComplete(AbstractGoTween obj)
    {
        Go.removeTween(obj);
        searcher.volumeMul = volume;
        searcher.UpdateVolume();

        
    }

    private void DoTweenUpdate(AbstractGoTween obj)
    {

        // Halfway through a fade from 0.2 to 1.0, the multiplier is 0.6.
        searcher.volumeMul = Mathf.Lerp(prevVolume, volume, obj.totalElapsedTime / obj.totalDuration);

        searcher.UpdateVolume();
    }
}
