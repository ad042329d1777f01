/// <summary>
/// AdMob ids used by the lucky spin: the app id and the rewarded video unit (Google's test ids).
/// </summary>
public static class AdsGoogleConfig
{
    public static string appId = "ca-app-pub-3940256099942544~3347511713";
    public static string adUnitIdRewar = "ca-app-pub-3940256099942544/5224354917";
}
