// Stand-in for the AppsFlyer Unity plugin's AppsFlyer class (old API, not rebuilt): sends nothing, keeps the tracked events.
using System.Collections.Generic;

/// <summary>
/// Attribution events; TrackedEvents lists each event name with its values, in order.
/// </summary>
public static class AppsFlyer
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> TrackedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        TrackedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
    }
}
