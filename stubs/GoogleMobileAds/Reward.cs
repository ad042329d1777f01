// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.Reward (old plugin API, not rebuilt).
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The reward of a watched rewarded video.
    /// </summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}
