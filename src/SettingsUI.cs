/*
 * Binds the settings screen's toggles, sliders and buttons to the shared GameSettings instance.
 * OnEnable reloads the saved values into the controls; each frame, visible controls write into the
 * settings and hidden ones are refreshed from them. Volumes go to the AC options every frame, so
 * slider moves are heard at once. Apply pushes everything into the engine and saves; it runs when
 * the screen closes and after each language change.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using UnityEngine.EventSystems;

public class SettingsUI : MonoBehaviour
{
    public Toggle subtitles;
    public Toggle hints;
    public Toggle vibration;
    public Text language;
    public Slider musicVolume;
    public Slider sfxVolume;
    public Slider spetchVolume;
    public Slider gamepadSensifity;
    public UnityEngine.UI.Button applybtn;

    public GameObject control;
    public GameObject sound;
    public GameObject select;


    GameSettings settings;
    Options _options;

    private void OnEnable()
    {
        // Settings are reloaded from the prefs each time the screen opens, so unapplied edits from
        // a previous visit are dropped.
        LoadSettings();
        _options = FindObjectOfType<Options>();
    }

    private void OnDisable()
    {
        // Closing the screen always applies and saves, then returns to the selection panel with
        // the control and sound panels hidden.
        Apply();

        control.SetActive(false);
        sound.SetActive(false);
        select.SetActive(true);
    }

    public void LoadSettings()
    {
        settings = GameSettings.current;
        if (settings)
        {
            settings.LoadSettings();
            musicVolume.value = settings.musicVolume;
            sfxVolume.value = settings.sfxVolume;
            spetchVolume.value = settings.spetchVolume;
            gamepadSensifity.value = settings.gamepadSensifity;
        }
        else
        {
            Debug.LogError("No settings object found");
        }
        if (UpdateProbs.Instance != null)
        {
            UpdateProbs.Instance.UpdateProbses();
        }
    }

    void Update()
    {
        // The "Apply" input submits the apply button as if it were clicked.
        if (Input.GetButtonDown("Apply") && applybtn)
        {
            var evData = new BaseEventData(FindObjectOfType<EventSystem>());

            applybtn.OnSubmit(evData);
        }
        if (!settings) return;

        language.text = settings.language.ToString();

        // The AC volumes are updated every frame while AC options data exists, so the sliders are
        // heard before saving.
        if (Options.optionsData != null) {
            Options.optionsData.musicVolume = settings.musicVolume;
            Options.optionsData.sfxVolume = settings.sfxVolume;
            Options.optionsData.speechVolume = settings.spetchVolume;

            _options.SetVolume(SoundType.Music);
            _options.SetVolume(SoundType.SFX);
            _options.SetVolume(SoundType.Other);

        }
        // Each control writes to the settings while visible and is refreshed from them while
        // hidden, so a panel switched off picks up values loaded elsewhere before it is shown
        // again.
        if (subtitles.gameObject.activeInHierarchy)
        {
            settings.subtitles = subtitles.isOn;
        }
        else
        {
            subtitles.isOn = settings.subtitles;
        }
        if (musicVolume.gameObject.activeInHierarchy)
        {
            settings.musicVolume = musicVolume.value;
        }
        else
        {
            musicVolume.value = settings.musicVolume;
        }
        if (sfxVolume.gameObject.activeInHierarchy)
        {
            settings.sfxVolume = sfxVolume.value;
        }
        else
        {
            sfxVolume.value = settings.sfxVolume;
        }
        if (spetchVolume.gameObject.activeInHierarchy)
        {
            settings.spetchVolume = spetchVolume.value;
        }
        else
        {
            spetchVolume.value = settings.spetchVolume;
        }
        if (gamepadSensifity.gameObject.activeInHierarchy)
        {
            settings.gamepadSensifity = gamepadSensifity.value;
        }
        else
        {
            gamepadSensifity.value = settings.gamepadSensifity;
        }


        if (hints.gameObject.activeInHierarchy)
        {
            settings.showHints = hints.isOn;
        }
        else
        {
            hints.isOn = settings.showHints;
        }


        if (vibration.gameObject.activeInHierarchy)
        {
            settings.vibration = vibration.isOn;
        }
        else
        {
            vibration.isOn = settings.vibration;
        }

    }

    public void NextResolution()
    {
        settings.NextResolution();
    }
    public void PrevResolution()
    {
        settings.PrevResolution();
    }

    public void PrevQuality()
    {
        settings.PrevQuality();
    }

    public void NextQuality()
    {
        settings.NextQuality();
    }

    public void NextDisplay()
    {
        settings.NextDisplay();
    }
    public void PrevDisplay()
    {
        settings.PrevDisplay();
    }

    /// <summary>
    /// Language changes are applied and saved at once, so the text switches language immediately.
    /// </summary>
    public void NextLanguage()
    {
        settings.NextLanguage();
        Apply();
    }

    public void PrevLanguage()
    {
        settings.PrevLanguage();
        Apply();
    }

    public void Apply()
    {
        // The true arguments switch to the chosen resolution and save; SaveSettings then runs a
        // second time.
        settings.ApplySettings(true, true);
        settings.SaveSettings();
        if(UpdateProbs.Instance != null)
        {
            UpdateProbs.Instance.UpdateProbses();
        }
    }
}
