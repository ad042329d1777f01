// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics (not rebuilt): sends nothing, keeps the logged event names.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    /// <summary>
    /// Analytics events; LoggedEvents lists each event name in order.
    /// </summary>
    public static class FirebaseAnalytics
    {
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name)
        {
            LoggedEvents.Add(name);
        }
    }
}
