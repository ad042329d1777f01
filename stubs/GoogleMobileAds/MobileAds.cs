// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.MobileAds (old plugin API, not rebuilt): records the app id.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// SDK start-up.
    /// </summary>
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }
}
