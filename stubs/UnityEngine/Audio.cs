// Stand-in for Unity: AudioSource (playback state only, nothing is heard).
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private float volumeValue = 1f;
        [NonSerialized] private bool paused;

        public AudioSource()
        {
            pitch = 1f;
            playOnAwake = true;
        }

        public AudioClip clip { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        /// <summary>
        /// Stays true when a non-looping clip would end; Unity clears it then.
        /// </summary>
        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public void Play()
        {
            paused = false;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            paused = false;
            isPlaying = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                paused = true;
                isPlaying = false;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                isPlaying = true;
            }
        }

        /// <summary>
        /// Does nothing here; Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }
}
