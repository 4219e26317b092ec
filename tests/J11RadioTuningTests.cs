/*
 * Tests the radio tuning puzzle. A fade cutscene raises the radio volume, then axis or stick input
 * moves the tuning progress. Progress crossfades the noise and target sources and drives the
 * visualiser bars until a win fires. Scene wires every piece onto one Radio object and starts the
 * puzzle, so each test begins at progress 0 with both sources looping.
 */
using System.Linq;
using System.Reflection;
using AC;
using UnityEngine;
using Xunit;

public class J11RadioTuningTests : EngineTest
{
    SoundSearcher searcher;
    JoystickRotationDetector detector;
    AudioSource noise, target;
    Transform[] bars;
    Cutscene fade;
    int wins;

    AudioSource Source(GameObject g)
    {
        AudioSource s = g.AddComponent<AudioSource>();
        s.clip = AudioClip.Create("loop", 1000, 1, 1000, false);
        s.loop = true;
        s.Play();
        return s;
    }

    void Scene()
    {
        GameObject radio = new GameObject("Radio");
        searcher = radio.AddComponent<SoundSearcher>();
        // Noise fades from 1 to 0 over progress and the target from 0 to 1, so only noise is heard
        // at progress 0 and only the target at progress 1.
        searcher.noiseSounds = new[] { new SoundSearcher.SoundData { volumeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f)), sound = noise = Source(radio) } };
        searcher.targetSound = new SoundSearcher.SoundData { volumeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)), sound = target = Source(radio) };
        searcher.view = new GameObject("Needle").transform;
        AudioVizualizator viz = new GameObject("Visualizer").AddComponent<AudioVizualizator>();
        viz.source = target;
        bars = Enumerable.Range(0, 4).Select(i => new GameObject("Bar" + i).transform).ToArray();
        // The bar transforms reach the visualiser through its non-public indicators field, set by
        // reflection.
        typeof(AudioVizualizator).GetField("indicators", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viz, bars);
        searcher.visualizator = viz;
        detector = radio.AddComponent<JoystickRotationDetector>();
        SimpleControl control = radio.AddComponent<SimpleControl>();
        control.animator = radio.AddComponent<Animator>();
        control.animator.SetFloat("TuneVal", 1f);
        control.searcher = searcher;
        control.tuneView = new GameObject("Dial").transform;
        control.rotationDetector = detector;
        control.speed = 1f;
        searcher.onWin += p => wins++;
        fade = new GameObject("Fade").AddComponent<Cutscene>();
        fade.actions.Add(new SetRadioVolume { searcher = searcher, volume = 1f, duration = 1f });
        // One Step lets the new components initialise before StartPuzzle is called.
        Host.Step();
        searcher.StartPuzzle();
    }

    [Fact]
    public void FadeInThenTuningToTheTargetWins()
    {
        Scene();
        fade.Interact();
        Host.Run(0.5f);
        // Halfway through the 1 s fade to volume 1, the noise is expected at about 0.5, checked to
        // one decimal place.
        Assert.Equal(0.5f, noise.volume, 1);
        Host.Run(0.6f);
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { noise.volume, target.volume, bars[0].localScale.y });
        Host.SetAxis("Horizontal", 1f);
        Host.Run(1f);
        // Progress 1 puts the needle exactly at maxX, but the win is not counted yet; it arrives
        // only after one more second on the target.
        Assert.True(searcher.maxX == searcher.view.localPosition);
        Assert.Equal(new[] { 0f, 1f, 1f }, new[] { noise.volume, target.volume, bars[3].localScale.y });
        Assert.Equal(0, wins);
        Host.Run(1f);
        Assert.Equal(1, wins);
        Assert.False(searcher.visualizator.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    void Stick(float degrees, float tilt = 1f)
    {
        // 0° points the stick straight up and angles grow clockwise, so 90° gives Horizontal 1 and
        // Vertical 0.
        Host.SetAxis("Horizontal", tilt * Mathf.Sin(degrees * Mathf.Deg2Rad));
        Host.SetAxis("Vertical", tilt * Mathf.Cos(degrees * Mathf.Deg2Rad));
        Host.Step();
    }

    [Fact]
    public void StickRotationTunesBothWaysAndAHalfTiltIsIgnored()
    {
        Scene();
        Host.SetJoystickNames("Pad");
        for (int i = 0; i < 30; i++)
            Stick(i * 20f);
        // The last of the 30 steps is at 29 × 20° = 580°, which the detector reports as 220°.
        Assert.Equal(220f, detector.angle, 2);
        float p = searcher.progress;
        Assert.InRange(p, 0.5f, 0.6f);
        // A centred stick gives direction 0, and progress must then hold still over 0.1 s.
        Stick(0f, 0f);
        Assert.Equal(0f, detector.direction);
        Host.Run(0.1f);
        Assert.Equal(p, searcher.progress);
        // Turning back from 200° down to -80° lowers progress by 0.2 to 0.3, so the sense of
        // rotation sets the sign of the change.
        for (int i = 0; i < 15; i++)
            Stick(200f - i * 20f);
        Assert.InRange(searcher.progress, p - 0.3f, p - 0.2f);
        for (int i = 0; i < 20; i++)
        {
            // p is read before each step, so the check after the loop covers the last 0.6-tilt
            // step, which must leave progress unchanged.
            p = searcher.progress;
            Stick(i * 20f, 0.6f);
        }
        Assert.Equal(p, searcher.progress);
        Assert.Empty(Host.Errors);
    }
}
