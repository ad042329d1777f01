// Stand-in for spine-unity's Spine.Unity.SkeletonGraphic (not rebuilt): a UI skeleton that keeps its animation state; draws nothing.
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>
    /// UI animated skeleton.
    /// </summary>
    public class SkeletonGraphic : Graphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        private AnimationState state;

        public AnimationState AnimationState
        {
            get { return state ?? (state = new AnimationState()); }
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
