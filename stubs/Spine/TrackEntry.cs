// Stand-in for spine-csharp's Spine.TrackEntry (not rebuilt): which animation a track plays, and its loop flag.
namespace Spine
{
    /// <summary>
    /// One animation set or queued on a track.
    /// </summary>
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        public float Delay { get; internal set; }
    }
}
