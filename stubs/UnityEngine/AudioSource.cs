// Stand-in for Unity's UnityEngine.AudioSource (engine not rebuilt): plays nothing, keeps call state.
namespace UnityEngine
{
    /// <summary>Sound player placeholder: records whether it plays and its volume and pitch.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
