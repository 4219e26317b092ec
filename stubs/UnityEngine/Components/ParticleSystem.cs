// Stand-in for Unity's UnityEngine.ParticleSystem (play state and emitted particle count).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public int particleCount { get; private set; }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                p.playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                p.playing = false;
        }

        /// <summary>
        /// particleCount only grows here: particles never expire, unlike Unity's.
        /// </summary>
        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}
