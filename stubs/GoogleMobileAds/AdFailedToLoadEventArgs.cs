// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdFailedToLoadEventArgs (old plugin API, not rebuilt).
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Why an ad failed to load (never raised here: ads always load).
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
