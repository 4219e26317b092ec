/*
 * Checks EmotionController playback by recording each new _MainTex name over 150 steps. A cutscene
 * at step 50 switches to the angry emotion and then back to index 0.
 */
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

public class J29EmotionTests : EngineTest
{
    static EmotionData Emotion(string name, bool revertable)
    {
        // Each emotion has three 1×1 frames, named after the emotion plus a digit, played at 10
        // frames per second.
        return new EmotionData { name = name, fps = 10, revertable = revertable, frames = Enumerable.Range(0, 3).Select(i => new Texture2D(1, 1) { name = name + i }).ToArray() };
    }

    [Fact]
    public void EmotionsPlayTheirFramesAndRevertOnAChange()
    {
        GameObject robot = new GameObject("Robot");
        EmotionController face = robot.AddComponent<EmotionController>();
        face.renderer = robot.AddComponent<MeshRenderer>();
        face.renderer.sharedMaterial = new Material(Shader.Find("Standard"));
        face.emotions = new[] { Emotion("calm", true), Emotion("angry", false) };
        face.defaultEmotionName = "calm";
        Cutscene change = new GameObject("Change").AddComponent<Cutscene>();
        change.actions.Add(new EmotionAction { emotionName = "angry" });
        change.actions.Add(new EmotionAction { emotionIndex = 0 });
        List<string> shown = new List<string>();
        for (int i = 0; i < 150; i++)
        {
            if (i == 50)
                change.Interact();
            Host.Step();
            Texture t = face.renderer.material.GetTexture("_MainTex");
            if (t != null && (shown.Count == 0 || shown[shown.Count - 1] != t.name))
                shown.Add(t.name);
        }
        // The revertable calm emotion plays forward and then back, from calm0 to calm2 and back to
        // calm0. Angry plays once forward, and then calm starts again.
        Assert.Equal("calm0 calm1 calm2 calm1 calm0 angry0 angry1 angry2 calm0 calm1 calm2", string.Join(" ", shown));
        // The emission map is expected to hold the last calm frame shown.
        Assert.Equal("calm2", face.renderer.material.GetTexture("_EmissionMap").name);
        Assert.Empty(Host.Errors);
    }
}
