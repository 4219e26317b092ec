/*
 * Covers the settings screen and GameSettings persistence. World writes English and Russian
 * localisation files, builds a main camera with SSAO, fog and antialiasing effects, and adds
 * Options; each test starts from it, including the second one after Host.Reset. The first test
 * moves controls and expects GameSettings and live audio to follow, with quality and resolution
 * applied through Apply. The second saves every field, restarts and checks that each value and its
 * engine-side effect come back. The third steps the active display both ways.
 */
using System.IO;
using AC;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class J19SettingsTests : EngineTest
{
    Camera cam;

    void World()
    {
        // Each file maps the key title to a per-language string, read back after a language
        // change.
        Directory.CreateDirectory(Path.Combine(folder, "Localization"));
        File.WriteAllText(Path.Combine(folder, "Localization", "en.txt"), "title=Settings");
        File.WriteAllText(Path.Combine(folder, "Localization", "ru.txt"), "title=Nastroiki");
        GameObject c = new GameObject("Camera");
        c.tag = "MainCamera";
        cam = c.AddComponent<Camera>();
        c.AddComponent<SSAOPro>();
        c.AddComponent<GlobalFog>();
        c.AddComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
        new GameObject("AC").AddComponent<Options>();
    }

    static GameObject Panel(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    static T Control<T>(GameObject parent, string name) where T : Component
    {
        return Panel(parent, name).AddComponent<T>();
    }

    [Fact]
    public void ScreenKeepsControlsAndSettingsInStepAndAppliesThem()
    {
        World();
        new GameObject("Events").AddComponent<EventSystem>();
        Sound music = new GameObject("Music").AddComponent<Sound>();
        music.soundType = AC.SoundType.Music;
        UpdateProbs probs = new GameObject("Probes").AddComponent<UpdateProbs>();
        probs.LightProbs.Add(probs.gameObject.AddComponent<ReflectionProbe>());
        // These two debug components draw the resolution labels and buttons checked through GUI at
        // the end of the test.
        new GameObject("Debug").AddComponent<Resolution>();
        new GameObject("Debug").AddComponent<ResolutionTest>();

        GameObject screen = new GameObject("Settings");
        // The screen stays inactive until every control is assigned, so it fills them from the
        // current settings when turned on.
        screen.SetActive(false);
        SettingsUI ui = screen.AddComponent<SettingsUI>();
        ui.select = Panel(screen, "Select");
        ui.sound = Panel(screen, "Sound");
        ui.control = Panel(screen, "Control");
        ui.control.SetActive(false);
        ui.language = Control<Text>(screen, "Language");
        ui.subtitles = Control<Toggle>(ui.sound, "Subtitles");
        ui.hints = Control<Toggle>(ui.sound, "Hints");
        ui.musicVolume = Control<Slider>(ui.sound, "Music");
        ui.sfxVolume = Control<Slider>(ui.sound, "Sfx");
        ui.spetchVolume = Control<Slider>(ui.sound, "Speech");
        ui.vibration = Control<Toggle>(ui.control, "Vibration");
        ui.gamepadSensifity = Control<Slider>(ui.control, "Sensitivity");
        ui.applybtn = Control<UnityEngine.UI.Button>(screen, "Apply");
        ui.applybtn.onClick.AddListener(ui.Apply);
        screen.SetActive(true);
        Host.Step();

        GameSettings settings = GameSettings.current;
        Assert.Equal(0.6f, ui.musicVolume.value);
        Assert.Equal("English", ui.language.text);
        Assert.True(ui.vibration.isOn);
        ui.musicVolume.value = 0.3f;
        ui.subtitles.isOn = false;
        // After 0.04 s the slider and toggle changes are already in GameSettings and on the music
        // source, with no Apply.
        Host.Run(0.04f);
        Assert.Equal(0.3f, settings.musicVolume);
        Assert.False(settings.subtitles);
        Assert.Equal(0.3f, music.audioSource.volume, 3);

        // Changing language loads the Russian strings and stores the language at once, without
        // touching the resolution.
        ui.PrevLanguage();
        Assert.Equal(1920, Screen.width);
        Assert.Equal("Nastroiki", LanguageManager.Instance.GetTextValue("title"));
        Assert.Equal(0, Options.GetLanguage());
        Assert.Equal(0, PlayerPrefs.GetInt("SettingsLanguage"));
        ui.NextQuality();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The Apply input button commits quality level 3, stores it under SettingsQuality and
        // renders the one probe three times.
        Host.SetButton("Apply", true);
        Host.Step();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(3, PlayerPrefs.GetInt("SettingsQuality"));
        Assert.Equal(3, probs.LightProbs[0].renders);
        // Next followed by Apply gives width 1280; Prev followed by Apply brings the height back
        // to 1080.
        ui.NextResolution();
        ui.Apply();
        Assert.Equal(1280, Screen.width);
        ui.PrevResolution();
        ui.Apply();
        Assert.Equal(1080, Screen.height);

        ui.control.SetActive(true);
        // Closing the screen resets it to the select panel and hides both sub-panels.
        screen.SetActive(false);
        Assert.False(ui.control.activeSelf);
        Assert.False(ui.sound.activeSelf);
        Assert.True(ui.select.activeSelf);

        GameObject voice = new GameObject("Voice");
        voice.SetActive(false);
        voice.AddComponent<AudioSource>().volume = 0.5f;
        voice.AddComponent<SondSettingsApplyer>().type = SondSettingsApplyer.SoundType.Music;
        voice.SetActive(true);
        // The 0.5 source volume times the 0.3 music volume gives 0.15. Enabling it again still
        // gives 0.15, not 0.045, so the factor is not compounded.
        Assert.Equal(0.15f, voice.GetComponent<AudioSource>().volume, 3);
        voice.SetActive(false);
        voice.SetActive(true);
        Assert.Equal(0.15f, voice.GetComponent<AudioSource>().volume, 3);

        Assert.Contains("Current: 1920x1080", GUI.labels);
        Assert.Contains("Res: 1600 / 900", GUI.labels);
        // Clicking the 1280x720 debug button applies that resolution on the next frame.
        GUI.pressedButtons.Add("1280x720");
        Host.Step();
        Assert.Equal(1280, Screen.width);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EveryFieldOutlivesARestartAndApplyReachesTheCameraEffects()
    {
        World();
        GameSettings s = GameSettings.current;
        // Every flag except vibration is turned off and each number is distinct, so swapped or
        // unreloaded values show up in the checks below.
        s.useSSAO = s.useMotionBlur = s.usePostProcessing = s.useSSR = s.useVSync = s.subtitles = s.showHints = s.useFXAA = false;
        s.vibration = true;
        s.quality = QualityLevel.Fastest;
        s.language = Language.Russian;
        s.activeDisplay = 1;
        s.musicVolume = 0.1f;
        s.sfxVolume = 0.2f;
        s.spetchVolume = 0.3f;
        s.gamepadSensifity = 2.5f;
        s.resolutionIndex = 1;
        s.SaveSettings();
        // Quit followed by Host.Reset simulates a restart, and World runs again so the reloaded
        // settings find the camera and Options.
        Application.Quit();

        Host.Reset();
        World();
        s = GameSettings.current;
        Assert.False(s.useSSAO || s.useMotionBlur || s.usePostProcessing || s.useSSR || s.useVSync || s.subtitles || s.showHints);
        Assert.True(s.vibration);
        Assert.Equal(new object[] { QualityLevel.Fastest, Language.Russian, 1, 0.1f, 0.2f, 0.3f, 2.5f },
            new object[] { s.quality, s.language, s.activeDisplay, s.musicVolume, s.sfxVolume, s.spetchVolume, s.gamepadSensifity });
        // Loading also applies the settings: quality level 0, vSyncCount 0 and a 900 high screen.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(2.5f, ControlHelper.sensifity);
        Assert.Equal(900, Screen.height);
        ControlHelper.sensifity = 1f; // a static of src, shared with other tests
        Assert.Equal(0.1f, Options.optionsData.musicVolume);
        Assert.Equal(0, Options.GetLanguage());
        // With the effect flags off, all three camera effects are disabled after loading.
        Assert.False(cam.GetComponent<SSAOPro>().enabled);
        Assert.False(cam.GetComponent<GlobalFog>().enabled);
        Assert.False(cam.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SteppingTheDisplayEitherWayShowsIt()
    {
        World();
        // With three displays, stepping back from 0 wraps to 2 and activates it, and stepping
        // forward from 2 wraps to 0.
        Display.Reset(3);
        GameSettings s = GameSettings.current;
        s.PrevDisplay();
        Assert.Equal(2, s.activeDisplay);
        Assert.True(Display.displays[2].active);
        s.NextDisplay();
        Assert.Equal(0, s.activeDisplay);
    }
}
