// Stand-in for spine-unity's Spine.Unity.SkeletonDataAsset (not rebuilt): an art asset with no data here.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Skeleton data asset; holds nothing since nothing is drawn.
    /// </summary>
    public class SkeletonDataAsset : Object
    {
        public void Clear()
        {
        }
    }
}
