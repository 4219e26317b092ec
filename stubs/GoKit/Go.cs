// Stand-in for GoKit's Go (the tween manager): tweens advance each engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go
{
    public static readonly Go instance = new Go();
    private static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    static Go()
    {
        Host.OnUpdate += Tick;
        Host.OnReset += tweens.Clear;
    }

    private static void Tick()
    {
        if (tweens.Count == 0)
            return;
        float dt = Time.deltaTime;
        float unscaled = Time.unscaledDeltaTime;
        foreach (AbstractGoTween t in tweens.ToArray())
        {
            if (!tweens.Contains(t))
                continue;
            try
            {
                t.Advance(t.isAbsoluteTime ? unscaled : dt);
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }
    }

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        addTween(tween);
        return tween;
    }

    public static void addTween(AbstractGoTween tween)
    {
        if (tween != null && !tweens.Contains(tween))
            tweens.Add(tween);
    }

    public static void removeTween(AbstractGoTween tween)
    {
        tweens.Remove(tween);
    }
}
