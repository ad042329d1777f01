// Stand-in for Unity Ads' UnityEngine.Advertisements.ShowOptions (legacy API, not rebuilt).
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Options of one ad show: the callback told how it ended.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
