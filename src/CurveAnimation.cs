/*
 * Base for curve-driven animations: it holds the playing flag and starts playback on enable when
 * playOnEnable is set, while subclasses supply the motion.
 */
using UnityEngine;

public enum AnimationLoopMode {
    Once, Loop, PingPong
}

public class CurveAnimation : AObject {

    public string comment;
    public bool playOnEnable = true;

    public bool isPlaying {
        get; protected set;
    }

    public virtual void Play() {
        isPlaying = true;
    }

    public virtual void Stop() {
        isPlaying = false;
    }

    void OnEnable() {
        if (playOnEnable)
            Play();
    }
}
