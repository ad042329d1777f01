// Stand-in for Unity Ads' UnityEngine.Advertisements.Advertisement (legacy API, not rebuilt): an ad is always ready and is watched to the end at once.
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Unity Ads entry point; Show reports ShowResult.Finished synchronously and counts the shows.
    /// </summary>
    public static class Advertisement
    {
        public static int ShowCount { get; private set; }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowCount++;
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
