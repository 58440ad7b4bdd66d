// Stand-in for Unity's AudioClip, AudioSource, AudioListener and AudioBehaviour (engine is not available here): nothing is heard, play state and clip are recorded.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float clipLength = 1f;
        public float length => clipLength;
    }

    public class AudioBehaviour : Behaviour { }

    public sealed class AudioListener : AudioBehaviour { }

    public sealed class AudioSource : AudioBehaviour
    {
        AudioClip c;
        bool playing;
        float played;
        internal AudioClip lastOneShot;
        public AudioClip clip { get => c; set => c = value; }
        public bool loop { get; set; }
        /// <summary>
        /// This stub keeps any volume it is given, while Unity clamps AudioSource volume to the
        /// range 0 to 1.
        /// </summary>
        public float volume { get; set; } = 1f;
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play()
        {
            playing = c != null;
            played = 0f;
        }

        public void PlayOneShot(AudioClip clip) { if (clip != null) lastOneShot = clip; }

        public void Stop() { playing = false; played = 0f; }

        internal override void EngineStep(float dt)
        {
            if (!playing || c == null) return;
            played += dt;
            if (played >= c.length) { if (loop) played -= c.length; else Stop(); }
        }
    }
}
