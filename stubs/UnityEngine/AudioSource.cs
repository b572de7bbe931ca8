// Stand-in for the Unity engine's AudioSource: keeps its settings and plays no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float clampedVolume = 1;
        public float time;
        public float pitch = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        // The engine keeps the volume in 0..1.
        public float volume
        {
            get { return clampedVolume; }
            set { clampedVolume = System.Math.Clamp(value, 0f, 1f); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }
}
