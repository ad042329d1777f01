// Stand-in for spine-unity's Spine.Unity.AnimationReferenceAsset (not rebuilt): names an animation; its duration is 1 s unless play/ sets Animation.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Asset that refers to one animation of a skeleton by the asset's name.
    /// </summary>
    public class AnimationReferenceAsset : Object
    {
        private Animation animation;

        public Animation Animation
        {
            get { return animation ?? (animation = new Animation(name, 1f)); }
            set { animation = value; }
        }
    }
}
