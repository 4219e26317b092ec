// Stand-in for Adventure Creator's Options (player settings kept in PlayerPrefs), OptionsData, SoundType and Sound over an AudioSource.
using System;
using UnityEngine;

namespace AC
{
    public enum SoundType
    {
        SFX,
        Music,
        Other
    }

    [Serializable]
    public class OptionsData
    {
        public int language;
        public bool showSubtitles;
        public float sfxVolume = 1f;
        public float musicVolume = 1f;
        public float speechVolume = 1f;
    }

    public class Options : MonoBehaviour
    {
        /// <summary>
        /// This stub keeps one settings record under one key, while Adventure Creator keeps one for
        /// each profile.
        /// </summary>
        private const string PrefsKey = "AC_Options";
        public static OptionsData optionsData;

        static Options()
        {
            Host.OnReset += () => optionsData = null;
        }

        private void Awake()
        {
            if (optionsData == null)
            {
                string saved = PlayerPrefs.GetString(PrefsKey, string.Empty);
                optionsData = string.IsNullOrEmpty(saved) ? new OptionsData() : Serializer.DeserializeObjectBinary<OptionsData>(saved);
            }
        }

        public static void SavePrefs()
        {
            if (optionsData != null)
            {
                PlayerPrefs.SetString(PrefsKey, Serializer.SerializeObjectBinary(optionsData));
                PlayerPrefs.Save();
            }
        }

        public static void SetLanguage(int i)
        {
            if (optionsData != null)
            {
                optionsData.language = i;
            }
        }

        public static int GetLanguage()
        {
            return optionsData != null ? optionsData.language : 0;
        }

        internal static float GetVolume(SoundType soundType)
        {
            if (optionsData == null || soundType == SoundType.Other)
            {
                return 1f;
            }
            return soundType == SoundType.Music ? optionsData.musicVolume : optionsData.sfxVolume;
        }

        public void SetVolume(SoundType _soundType)
        {
            foreach (Sound sound in FindObjectsOfType<Sound>())
            {
                if (sound.soundType == _soundType)
                {
                    sound.SetMaxVolume();
                }
            }
        }
    }

    public class Sound : MonoBehaviour
    {
        public SoundType soundType = SoundType.SFX;
        public AudioSource audioSource;
        private float relativeVolume = 1f;

        private void Awake()
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = gameObject.AddComponent<AudioSource>();
                }
            }
            relativeVolume = audioSource.volume;
        }

        internal void SetMaxVolume()
        {
            if (audioSource != null)
            {
                audioSource.volume = relativeVolume * Options.GetVolume(soundType);
            }
        }

        public void Play()
        {
            SetMaxVolume();
            audioSource.Play();
        }

        public void Play(AudioClip clip, bool loop)
        {
            audioSource.clip = clip;
            audioSource.loop = loop;
            Play();
        }

        public void PlaySafe(AudioClip clip, bool loop)
        {
            if (audioSource.isPlaying && audioSource.clip == clip)
            {
                return;
            }
            Play(clip, loop);
        }

        public void Stop()
        {
            audioSource.Stop();
        }

        public bool IsPlaying()
        {
            return audioSource != null && audioSource.isPlaying;
        }
    }
}
