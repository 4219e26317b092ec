/*
 * Holds the player's graphics, audio, language, input and display options in one persistent
 * component, keeps them in PlayerPrefs and pushes them into the engine, the AC options and the
 * main camera's image effects. LoadSettings reads the prefs, fixes the screen size and then calls
 * ApplySettings without saving. ApplySettings sets quality and vsync, optionally the resolution,
 * then runs ApplyLevelDepend and optionally SaveSettings. ApplyLevelDepend runs again after each
 * level load because the language and camera effects live on scene objects. The Next/Prev methods
 * only change fields until ApplySettings runs, except the display ones, which activate the new
 * display at once.
 */
using UnityEngine;
using SmartLocalization;

public class GameSettings : MonoBehaviour
{
    /// <summary>
    /// The single instance: `current` creates one on demand, and CheckUnique lets an instance
    /// placed in a scene claim the slot or destroy itself.
    /// </summary>
    static GameSettings _current;
    public bool isDurty = false;
    public bool useSSAO = true;
    public bool useMotionBlur = true;
    public bool usePostProcessing = true;
    public bool useSSR = true;
    public bool useVSync = true;
    public bool subtitles = true;
    public bool showHints = true;
    public bool useFXAA = true;
    /// <summary>
    /// Its integer value is passed straight to QualitySettings as the quality level index.
    /// </summary>
    public QualityLevel quality;
    public Language language;
    /// <summary>
    /// Index into Screen.resolutions; SaveSettings reads that array with it, so it must stay in
    /// range, which NextResolution and PrevResolution keep by wrapping.
    /// </summary>
    public int resolutionIndex = 0;
    public int activeDisplay = 0;
    public float musicVolume;
    public float sfxVolume;
    public float spetchVolume;
    public float gamepadSensifity;
    public bool vibration = false;


    /// <summary>
    /// Unity's overloaded null test means a destroyed instance also counts as missing, so a new
    /// SettingsManager object is built after the old one is gone.
    /// </summary>
    public static GameSettings current
    {
        get
        {
            if (!_current)
            {
                var go = new GameObject("SettingsManager");
                _current = go.AddComponent<GameSettings>();
                // AddComponent on an active object runs OnEnable at once, which already calls
                // LoadSettings, so the prefs are read and applied twice here.
                _current.LoadSettings();
            }
            return _current;
        }
    }

    private void OnEnable()
    {
        LoadSettings();
    }

    private void Start()
    {
        // Runs after OnEnable has loaded the saved quality and replaces it with the level the
        // engine is using now.
        quality = (QualityLevel)QualitySettings.GetQualityLevel();
        CheckUnique();
    }

    public string[] GetResolutions()
    {
        System.Collections.Generic.List<string> tmp = new System.Collections.Generic.List<string>();
        foreach (var item in Screen.resolutions)
        {
            tmp.Add(string.Format("{0}x{1}", item.width, item.height));
        }
        return tmp.ToArray();
    }

    /// <summary>
    /// A newly loaded scene has its own main camera and AC options, so the language, volumes and
    /// effect toggles are applied to them again.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        ApplyLevelDepend();
    }

    public void ApplySettings(bool updateresolution = false, bool save = true)
    {
        QualitySettings.SetQualityLevel((int)quality);
        QualitySettings.vSyncCount = useVSync ? 1 : 0;

        if (updateresolution)
        {
            // Goes through the currentScreenResIndex setter, which wraps the index and switches to
            // that size in fullscreen.
            currentScreenResIndex = resolutionIndex;
        }

        // The sensitivity takes effect through the static field on ControlHelper, not through this
        // component.
        ControlHelper.sensifity = gamepadSensifity;

        ApplyLevelDepend();

        if (save)
        {
            SaveSettings();
        }
    }
    
    /// <summary>
    /// The default label shares the English branch, so any value other than Russian yields "en".
    /// </summary>
    public string MapLanguage(Language lang)
    {
        switch(lang)
        {
            default:
            case Language.English:
                {
                    return "en";
                }
            case Language.Russian:
                {
                    return "ru";
                }
        }
    }

    void ApplyLevelDepend()
    {
        LanguageManager.Instance.ChangeLanguage(MapLanguage(language));

        var Options = FindObjectOfType<AC.Options>();
        // Skips the AC options when their data is not loaded yet; the volumes are only heard after
        // SetVolume reads the updated data.
        if (AC.Options.optionsData != null)
        {
            AC.Options.optionsData.language = (int)language;
            AC.Options.SetLanguage((int)language);
            AC.Options.optionsData.showSubtitles = subtitles;
            AC.Options.optionsData.musicVolume = musicVolume;
            AC.Options.optionsData.sfxVolume = sfxVolume;
            AC.Options.optionsData.speechVolume = spetchVolume;
            Options.SetVolume(AC.SoundType.Music);
            Options.SetVolume(AC.SoundType.SFX);
            Options.SetVolume(AC.SoundType.Other);
            AC.Options.SavePrefs();
        }

        // Each effect is switched on or off only if it is present on the main camera; one flag,
        // usePostProcessing, drives several effects together.
        SetCameraComponentState(typeof(SSAOPro), useSSAO);
        SetCameraComponentState(typeof(AmplifyMotionEffect), useMotionBlur);
        SetCameraComponentState(typeof(SENaturalBloomAndDirtyLens), usePostProcessing);
        SetCameraComponentState(typeof(LensDirtiness), usePostProcessing);
        SetCameraComponentState(typeof(NoiseAndGrain), usePostProcessing);
        SetCameraComponentState(typeof(ScreenWater), usePostProcessing);
        SetCameraComponentState(typeof(VintageImageEffects.VintageHudson), usePostProcessing);
        SetCameraComponentState(typeof(UnityStandardAssets.CinematicEffects.ScreenSpaceReflection), useSSR);
        SetCameraComponentState(typeof(UnityStandardAssets.ImageEffects.Antialiasing), useFXAA);
        SetCameraComponentState(typeof(VintageImageEffects.VintageNashville), usePostProcessing);
        // GlobalFog is found by its type name as a string rather than by a type reference.
        SetCameraComponentState("GlobalFog", usePostProcessing);

    }
    void SetCameraComponentState(System.Type componentType, bool state)
    {
        var camera = Camera.main;
        // A component that is not a MonoBehaviour becomes null after the cast and is skipped, as
        // is one that is missing.
        var cmp = camera.GetComponent(componentType) as MonoBehaviour;
        if(cmp != null)
        {
            cmp.enabled = state;
        }
    }

    void SetCameraComponentState(string componentType, bool state)
    {
        var camera = Camera.main;
        var cmp = camera.GetComponent(componentType) as MonoBehaviour;
        if (cmp != null)
        {
            cmp.enabled = state;
        }
    }

    public void NextResolution()
    {
        resolutionIndex++;
        // Wraps forward: with 5 resolutions, index 4 becomes 5 and then 5 % 5 = 0.
        resolutionIndex %= Screen.resolutions.Length;
    }
    public void PrevResolution()
    {
        resolutionIndex--;
        if (resolutionIndex < 0)
        {
            resolutionIndex = Screen.resolutions.Length - 1;
        }
    }

    public int currentScreenResIndex
    {
        get
        {
            // Finds the running resolution in the supported list; when it is not listed, the game
            // switches to the last entry in fullscreen and reports that index.
            var index = System.Array.IndexOf(Screen.resolutions, Screen.currentResolution);
            if (index < 0)
            {
                var res = Screen.resolutions[Screen.resolutions.Length - 1];
                Screen.SetResolution(res.width, res.height, true);
                index = Screen.resolutions.Length - 1;
            }
            return index;
        }
        set
        {
            // Negative values wrap to the last entry and large ones wrap by modulo: with 5
            // resolutions, -1 gives 4 and 7 gives 7 % 5 = 2.
            if (value < 0)
                value = Screen.resolutions.Length - 1;
            var result = Screen.resolutions[value % Screen.resolutions.Length];
            Screen.SetResolution(result.width, result.height, true);
        }
    }

    void CheckUnique()
    {
        // A second instance, such as one placed in a later scene, destroys its own object so the
        // first one stays current.
        if (_current != null && this != _current)
        {
            Destroy(gameObject);
        }
        else
        {
            _current = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void NextQuality()
    {
        // Wraps through the enum by its count, which assumes the values run from 0 with no gaps:
        // with 3 values, 2 + 1 = 3 and 3 % 3 = 0.
        quality = (QualityLevel)(((int)quality + 1) % System.Enum.GetValues(typeof(QualityLevel)).Length);
    }

    public void PrevQuality()
    {
        var q = (int)quality - 1;
        if(q < 0)
        {
            q = System.Enum.GetValues(typeof(QualityLevel)).Length - 1;
        }
        quality = (QualityLevel)q;
    }

    public void NextLanguage()
    {
        language = (Language)(((int)language + 1) % System.Enum.GetValues(typeof(Language)).Length);
    }

    public void PrevLanguage()
    {
        var q = (int)language - 1;
        if (q < 0)
        {
            q = System.Enum.GetValues(typeof(Language)).Length - 1;
        }
        language = (Language)q;
    }

    public void SaveSettings()
    {
        // Eight toggles are packed into one int, one bit each from SSAO at bit 0 to hints at bit
        // 7; all on gives 255, and only SSAO with subtitles gives 1 + 16 = 17.
        PlayerPrefs.SetInt("ActiveDisplay", activeDisplay);
        int flags = 0;
        flags |= useSSAO ? 1 : 0;
        flags |= (useMotionBlur ? 1 : 0) << 1;
        flags |= (usePostProcessing ? 1 : 0) << 2;
        flags |= (useVSync ? 1 : 0) << 3;
        flags |= (subtitles ? 1 : 0) << 4;
        flags |= (useSSR ? 1 : 0) << 5;
        flags |= (vibration ? 1 : 0) << 6;
        flags |= (showHints ? 1 : 0) << 7;
        PlayerPrefs.SetInt("SettingsFlags", flags);
        PlayerPrefs.SetFloat("SettingsMusicVolume", musicVolume);
        PlayerPrefs.SetFloat("SettingsSFXVolume", sfxVolume);
        PlayerPrefs.SetFloat("SettingsSpetchVolume", spetchVolume);
        PlayerPrefs.SetFloat("GamepadSensifity", gamepadSensifity);
        PlayerPrefs.SetInt("SettingsShowHints", showHints ? 1 : 0);
        // FXAA is stored under its own key rather than in the flags; hints are stored in both
        // places.
        PlayerPrefs.SetInt("SettingsFXAA", useFXAA ? 1 : 0);
        PlayerPrefs.SetInt("SettingsQuality", (int)quality);
        PlayerPrefs.SetInt("SettingsLanguage", (int)language);
        // Saves the width and height of the entry the index points to, which LoadSettings then
        // applies as the startup size.
        var resolution = Screen.resolutions[resolutionIndex];
        PlayerPrefs.SetInt("ResolutionWidth", resolution.width);
        PlayerPrefs.SetInt("ResolutionHeight", resolution.height);
    }

    public void LoadSettings()
    {
        activeDisplay = PlayerPrefs.GetInt("ActiveDisplay", 0);
        // 127 sets bits 0 to 6, so with no saved flags every packed option except hints starts on;
        // hints are read again from their own key below.
        int flags = PlayerPrefs.GetInt("SettingsFlags", 127);
        useSSAO = !((flags & 1) == 0);
        useMotionBlur = !((flags & 2) == 0);
        usePostProcessing = !((flags & 4) == 0);
        useVSync = !((flags & 8) == 0);
        subtitles = !((flags & 16) == 0);
        useSSR = !((flags & 32) == 0);
        vibration = !((flags & 64) == 0);
        showHints = !((flags & 128) == 0);
        // The stored integers are cast to the enums with no range check, so a value outside the
        // enum passes through unchanged.
        quality = (QualityLevel)PlayerPrefs.GetInt("SettingsQuality", 2);
        language = (Language)PlayerPrefs.GetInt("SettingsLanguage", 1);
        musicVolume = PlayerPrefs.GetFloat("SettingsMusicVolume", 0.6f);
        sfxVolume = PlayerPrefs.GetFloat("SettingsSFXVolume", 0.9f);
        spetchVolume = PlayerPrefs.GetFloat("SettingsSpetchVolume", 1f);
        gamepadSensifity = PlayerPrefs.GetFloat("GamepadSensifity", 1f);

        // SaveSettings writes these keys; 1920x1080 applies until a size is saved.
        int resolutionWidth = PlayerPrefs.GetInt("ResolutionWidth", 1920);
        int resolutionHeight = PlayerPrefs.GetInt("ResolutionHeight", 1080);

        // The separate hints key is read after the flags, so it is the value that holds.
        showHints = PlayerPrefs.GetInt("SettingsShowHints", 1) == 1;
        useFXAA = PlayerPrefs.GetInt("SettingsFXAA", 1) == 1;

        LanguageManager.Instance.ChangeLanguage(MapLanguage(language));

        // Calls SetResolution only when the saved size differs from the current one or the game is
        // windowed, so a matching fullscreen mode is left alone.
        if (Screen.currentResolution.width != resolutionWidth || Screen.currentResolution.height != resolutionHeight || !Screen.fullScreen)
        {
            Screen.SetResolution(resolutionWidth, resolutionHeight, true);
        }
        // The index is read back from the live resolution list rather than from the saved width
        // and height.
        resolutionIndex = currentScreenResIndex;
        // Applies without changing the resolution again and without saving, so loading does not
        // rewrite the prefs it has just read.
        ApplySettings(false, false);
        PlayerPrefs.Save();
    }

    public void NextDisplay()
    {
        // Wraps to the first display after the last one and activates the new display immediately.
        int active = (activeDisplay + 1) % Display.displays.Length;
        Display.displays[active].Activate();
        activeDisplay = active;
    }
    public void PrevDisplay()
    {
        // C# remainder keeps the sign, so 0 - 1 gives -1 and wraps to the last display.
        int active = (activeDisplay - 1) % Display.displays.Length;
        if (active < 0)
            active = Display.displays.Length - 1;
        Display.displays[active].Activate();
        activeDisplay = active;
    }
}
