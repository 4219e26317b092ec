// Stand-in for GoKit's GoTween: tweens a target's properties by name from their current values.
using System;

public class GoTween : AbstractGoTween
{
    private readonly object target;
    private readonly GoTweenConfig config;
    private bool prepared;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        this.target = target;
        this.config = config;
        totalDuration = duration;
        paused = config.paused;
        updateHandler = config.updateHandler;
        completeHandler = config.completeHandler + onComplete;
    }

    protected override void Apply()
    {
        if (!prepared)
        {
            foreach (GoTweenProperty p in config.properties)
                p.Prepare(target);
            prepared = true;
        }
        float ratio = totalDuration > 0f ? totalElapsedTime / totalDuration : 1f;
        float eased = GoEase.Evaluate(config.easeType, ratio);
        foreach (GoTweenProperty p in config.properties)
            p.Apply(target, eased);
    }
}
