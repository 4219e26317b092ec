/*
 * Checks that a keyed text label and an audio source both follow the current language. English
 * text and clip come first, then the Russian ones after the settings move to the next language and
 * are applied. The voice component is applied by hand after each change, while the label is
 * expected to update without any extra call.
 */
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J20LocalisationTests : EngineTest
{
    [Fact]
    public void TextAndVoiceFollowTheChosenLanguage()
    {
        Directory.CreateDirectory(Path.Combine(folder, "Localization"));
        // Both files define the same key in key=value form, so only the chosen language file
        // decides what the label shows.
        File.WriteAllText(Path.Combine(folder, "Localization", "en.txt"), "door=Door");
        File.WriteAllText(Path.Combine(folder, "Localization", "ru.txt"), "door=Dver");
        GameObject cam = new GameObject("Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        new GameObject("AC").AddComponent<Options>();
        GameObject label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        label.AddComponent<TextLocalization>().key = "door";
        GameObject speaker = new GameObject("Speaker");
        AudioSource source = speaker.AddComponent<AudioSource>();
        ChooseAudioByLanguage voice = speaker.AddComponent<ChooseAudioByLanguage>();
        voice.AudioEnglish = AudioClip.Create("en", 100, 1, 100, false);
        voice.AudioRussian = AudioClip.Create("ru", 100, 1, 100, false);
        GameSettings settings = GameSettings.current;
        Host.Step();
        voice.Apply();
        Assert.Equal("Door", text.text);
        Assert.Same(voice.AudioEnglish, source.clip);

        settings.NextLanguage();
        settings.ApplySettings();
        voice.Apply();
        Assert.Equal("Dver", text.text);
        Assert.Same(voice.AudioRussian, source.clip);
        Assert.Empty(Host.Errors);
    }
}
