// Stand-in for GoKit's GoTweenConfig (the chained tween settings).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal Action<AbstractGoTween> updateHandler;
    internal Action<AbstractGoTween> completeHandler;
    internal GoEaseType easeType = GoEaseType.Linear;
    internal bool paused;

    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty(propertyName, endValue, isRelative));
        return this;
    }

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty("position", endValue, isRelative));
        return this;
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty("localPosition", endValue, isRelative));
        return this;
    }

    public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty("eulerAngles", endValue, isRelative));
        return this;
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoTweenProperty("localScale", endValue, isRelative));
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public GoTweenConfig startPaused()
    {
        paused = true;
        return this;
    }

    public GoTweenConfig onUpdate(Action<AbstractGoTween> handler)
    {
        updateHandler = handler;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> handler)
    {
        completeHandler = handler;
        return this;
    }
}
