// Stand-in for spine-csharp's Spine.AnimationState (not rebuilt): keeps the current and queued animation of each track; plays nothing.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Animation tracks of one skeleton: what plays now and what is queued after it.
    /// </summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        private readonly List<TrackEntry> queued = new List<TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queued.RemoveAll(e => e.TrackIndex == trackIndex);
            TrackEntry entry = NewEntry(trackIndex, animationName, loop, 0f);
            current[trackIndex] = entry;
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop, delay);
            if (GetCurrent(trackIndex) == null)
            {
                current[trackIndex] = entry;
            }
            else
            {
                queued.Add(entry);
            }
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            current.TryGetValue(trackIndex, out entry);
            return entry;
        }

        private static TrackEntry NewEntry(int trackIndex, string animationName, bool loop, float delay)
        {
            return new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName, 0f), Loop = loop, Delay = delay };
        }
    }
}
