// Stand-in for GoKit's AbstractGoTween (play state, time and callbacks of a tween).
using System;

public abstract class AbstractGoTween
{
    public float totalElapsedTime { get; protected set; }
    public float totalDuration { get; protected set; }
    public bool autoRemoveOnComplete = true;
    public bool isAbsoluteTime;
    protected bool paused;
    protected bool reversed;
    protected bool complete;
    protected Action<AbstractGoTween> updateHandler;
    protected Action<AbstractGoTween> completeHandler;

    public void play()
    {
        paused = false;
    }

    public void pause()
    {
        paused = true;
    }

    public void playForward()
    {
        complete = complete && !reversed;
        reversed = false;
        paused = false;
    }

    public void playBackwards()
    {
        complete = complete && reversed;
        reversed = true;
        paused = false;
    }

    internal void Advance(float dt)
    {
        if (paused || complete)
            return;
        float t = totalElapsedTime + (reversed ? -dt : dt);
        bool done = reversed ? t <= 0f : t >= totalDuration;
        totalElapsedTime = Math.Clamp(t, 0f, Math.Max(totalDuration, 0f));
        Apply();
        if (updateHandler != null)
            updateHandler(this);
        if (!done)
            return;
        complete = true;
        if (completeHandler != null)
            completeHandler(this);
        if (autoRemoveOnComplete)
            Go.removeTween(this);
    }

    protected abstract void Apply();
}
