// Stand-in for spine-csharp's Spine.Animation (not rebuilt): name and duration only; the fields are public here.
namespace Spine
{
    /// <summary>
    /// A named skeleton animation of a given length in seconds.
    /// </summary>
    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }
    }
}
