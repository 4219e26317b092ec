/*
 * A serializable animation of texture frames that steps forward or backward at fps. Each Update
 * call advances at most one frame. At either end the frame index is clamped to a valid frame and
 * isPlaying turns false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EmotionData {
    public string name;
    public Texture2D[] frames;
    public int fps = 5;
    public bool revertable = true;

    public bool isPlaying { get; private set; }
    public Texture2D currentFrame {
        get {
            return frames[frame];
        }
    }
    private int frame;
    private float frameTimer;
    private EmotionData nextEmotion;
    private int delta = 1;

    public void Play(bool reverse = false) {
        // Reverse on a non-revertable emotion is ignored and leaves its state unchanged.
        if (reverse && !revertable) return;
        frame = reverse ? frames.Length - 1 : 0;
        delta = reverse ? -1 : 1;
        isPlaying = true;
    }

    public void Update(float deltaTime) {
        if (!isPlaying) return;
        float frameLength = 1f / fps;
        frameTimer += deltaTime;
        // With fps 5, a frame lasts 0.2 s. A 0.5 s frame time advances only one frame, and the 0.3
        // s left over carries into the next call.
        if (frameTimer > frameLength) {
            frameTimer -= frameLength;
            frame += delta;
            if (frame >= frames.Length || frame < 0) {
                DoOverend();
            }
        }
    }

    void DoOverend() {
        if (frame < 0) frame = 0; else frame = frames.Length - 1;
        isPlaying = false;
    }
}
