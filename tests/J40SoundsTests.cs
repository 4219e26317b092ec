/*
 * Checks the audio pieces wired together on one hero object: a surface message picks the footstep
 * set that StepSounds plays through Sound, AudioClipPlayEvent plays clips by index on one or
 * several sources, and a cutscene fades a source's volume. Each stage reuses the objects and clips
 * built by the stage before it.
 */
using AC;
using UnityEngine;
using Xunit;

public class J40SoundsTests : EngineTest
{
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    [Fact]
    public void StepsSwitchSurfaceClipsPlayAndVolumeFades()
    {
        GameObject hero = new GameObject("Hero");
        Sound sound = hero.AddComponent<Sound>();
        StepSounds steps = hero.AddComponent<StepSounds>();
        steps.sound = sound;
        SwitchFootstepSounds surfaces = hero.AddComponent<SwitchFootstepSounds>();
        surfaces.CharacterSounds = steps;
        surfaces.WoodFootsteps = new[] { Clip("woodL"), Clip("woodR") };
        // The second SetSound overrides the first; the assertions below expect 7 to leave
        // WoodFootsteps as the set in use.
        hero.SendMessage("SetSound", 1);
        hero.SendMessage("SetSound", 7);
        // StepR takes the second clip of the two-clip set, hence "woodR".
        steps.StepR();
        Assert.Equal("woodR", sound.audioSource.clip.name);
        Assert.True(sound.audioSource.isPlaying);

        AudioClipPlayEvent events = hero.AddComponent<AudioClipPlayEvent>();
        events.source = sound.audioSource;
        events.multiSources = new[] { hero.AddComponent<AudioSource>(), hero.AddComponent<AudioSource>() };
        events.clips = surfaces.WoodFootsteps;
        events.PlayClip(0);
        Assert.Equal("woodL", events.source.clip.name);
        // Both parameters are 1, so the result shows only that source 1 ends up playing clip 1.
        hero.SendMessage("PlayClipMulti", new AnimationEvent { intParameter = 1, stringParameter = "1" });
        Assert.Equal("woodR", events.multiSources[1].clip.name);
        Assert.True(events.multiSources[1].isPlaying);
        // An empty AnimationEvent leaves both parameters at 0, so source 0 plays clip 0.
        hero.SendMessage("PlayClipMulti", new AnimationEvent());
        Assert.Equal("woodL", events.multiSources[0].clip.name);
        // Index 2 is past the end of the two-clip array; the expected result is a logged error
        // rather than an exception.
        events.PlayClip(2);
        Assert.Contains("Error: Clip 2 is not in array", Debug.messages);

        Cutscene fade = new GameObject("Fade").AddComponent<Cutscene>();
        fade.actions.Add(new SoundVolumeChange { sound = events.multiSources[0], newVolume = 0.2f });
        fade.Interact();
        // Volume starts at 1 and heads for 0.2; halfway through, 1 - 0.8 × 0.5 = 0.6, which is
        // what a one-second fade gives.
        Host.Run(0.5f);
        Assert.Equal(0.6f, events.multiSources[0].volume, 0.02f);
        // By 1.1 s the fade has ended and sits exactly on the target.
        Host.Run(0.6f);
        Assert.Equal(0.2f, events.multiSources[0].volume, 0.0001f);
        Assert.Empty(Host.Errors);
    }
}
