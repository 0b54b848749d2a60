// Stand-in for the Firebase Unity SDK: Analytics, writing each call to the log instead of sending it.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("Firebase LogEvent " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("Firebase SetCurrentScreen " + screenName + (screenClass != null ? " (" + screenClass + ")" : ""));
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("Firebase SetAnalyticsCollectionEnabled " + enabled);
        }
    }
}
