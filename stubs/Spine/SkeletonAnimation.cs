// Stand-in for spine-unity's Spine.Unity.SkeletonAnimation (not rebuilt): keeps the animation name, loop flag and time scale; draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// World-space animated skeleton.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public float timeScale = 1f;
        private AnimationState state;

        public AnimationState AnimationState
        {
            get { return state ?? (state = new AnimationState()); }
        }

        public string AnimationName
        {
            get
            {
                TrackEntry entry = AnimationState.GetCurrent(0);
                return entry == null ? null : entry.Animation.name;
            }
            set { AnimationState.SetAnimation(0, value, loop); }
        }

        public void Initialize(bool overwrite)
        {
            if (overwrite || state == null)
            {
                state = new AnimationState();
            }
        }
    }
}
