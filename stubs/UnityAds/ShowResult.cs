// Stand-in for Unity Ads' UnityEngine.Advertisements.ShowResult (legacy API, not rebuilt).
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// How a shown ad ended.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
