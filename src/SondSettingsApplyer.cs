using UnityEngine;
using AC;

public class SondSettingsApplyer : MonoBehaviour
{
    public enum SoundType
    {
        SFX,
        Music,
        Spetch
    }

    public SoundType type;
    float startVolume = -1f;

    void OnEnable()
    {
        AudioSource a = GetComponent<AudioSource>();
        // The source's volume at the first enable is taken as the base and scaled by the matching
        // option, so 0.8 with a music option of 0.5 plays at 0.4, also after enabling it again.
        if (startVolume < 0f)
        {
            startVolume = a.volume;
        }

        float vol = 0;
        switch (type)
        {
            case SoundType.Music:
                vol = Options.optionsData.musicVolume;
                break;
            case SoundType.SFX:
                vol = Options.optionsData.sfxVolume;
                break;
            case SoundType.Spetch:
                vol = Options.optionsData.speechVolume;
                break;
        }

        a.volume = startVolume * vol;
    }
}
