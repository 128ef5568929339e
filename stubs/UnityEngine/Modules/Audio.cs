// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener: hold their settings, play no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioSource() { }

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
        public float maxDistance { get; set; } = 500f;
        public float spatialBlend { get; set; }

        // Playing from Play until Stop.
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true here until Stop or Pause, while Unity also clears it when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour
    {
        AudioListener() { }

        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
