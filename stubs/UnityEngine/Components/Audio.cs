// Stand-in for Unity's UnityEngine.AudioSource, AudioClip and FFTWindow (playback timed by scaled frame time; isPlaying on a destroyed source throws, as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FFTWindow
    {
        Rectangular,
        Triangle,
        Hamming,
        Hanning,
        Blackman,
        BlackmanHarris
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        internal struct Shot
        {
            public AudioClip clip;
            public Vector3 position;
            public float volume;
        }

        internal static readonly List<Shot> playedAtPoint = new List<Shot>();
        internal readonly List<AudioClip> oneShotsPlayed = new List<AudioClip>();
        List<float> shotsLeft = new List<float>();
        bool playing;
        bool paused;
        float position;
        float vol = 1f;

        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool mute;

        static AudioSource()
        {
            Host.OnUpdate += Advance;
            Host.OnReset += playedAtPoint.Clear;
        }

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public float time
        {
            get { return position; }
            set { position = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (destroyed)
                    throw new NullReferenceException("The object of type 'AudioSource' has been destroyed but you are still trying to access it.");
                return !paused && (playing || shotsLeft.Count > 0);
            }
        }

        public void Play()
        {
            if (clip == null)
                return;
            playing = true;
            paused = false;
            position = 0f;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
            shotsLeft = new List<float>();
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale is ignored in this stub, which only records the clip and times it, unlike
        /// Unity, which plays the shot scaled by that volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
                return;
            oneShotsPlayed.Add(clip);
            shotsLeft.Add(clip.length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1f);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            playedAtPoint.Add(new Shot { clip = clip, position = position, volume = volume });
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip != null ? clip.length : 0f);
        }

        /// <summary>
        /// Every bin gets one level: the volume while playing and unmuted, otherwise 0. Channel and
        /// window are ignored, unlike Unity, which fills the array with the frequency spectrum of
        /// the sound being played.
        /// </summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            float level = isPlaying && !mute ? vol : 0f;
            for (int i = 0; i < samples.Length; i++)
                samples[i] = level;
        }

        void Tick(float dt)
        {
            if (paused || destroyed)
                return;
            if (shotsLeft.Count > 0)
            {
                List<float> left = new List<float>();
                foreach (float t in shotsLeft)
                    if (t - dt > 0f)
                        left.Add(t - dt);
                shotsLeft = left;
            }
            if (!playing)
                return;
            if (clip == null)
            {
                Stop();
                return;
            }
            // A negative pitch still moves the play position forward here, unlike Unity, where a
            // negative pitch plays the clip backwards.
            position += dt * Math.Abs(pitch);
            if (position >= clip.length)
            {
                if (loop && clip.length > 0f)
                    position %= clip.length;
                else
                    Stop();
            }
        }

        static void Advance()
        {
            foreach (AudioSource s in FindObjectsOfType<AudioSource>())
                s.Tick(Time.deltaTime);
        }
    }
}
