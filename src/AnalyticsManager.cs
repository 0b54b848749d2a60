/*
 * Gates Firebase Analytics calls behind a static flag that is set once Firebase's dependency check
 * reports Available. Until then, or if it never does, the static logging methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;



public class AnalyticsManager : MonoBehaviour
{
	public static bool isFirebaseSupported;
	
	void Start ()
	{
		// The flag is set from the continuation of the async check, so screens or events logged
		// before that check completes are dropped.
		FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			var dependencyStatus = task.Result;
			if (dependencyStatus == DependencyStatus.Available) {
				// Set a flag here to indiciate whether Firebase is ready to use by your app.
                isFirebaseSupported = true;
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            }
		});
    }
	
	public static void LogScreen_GA(string ScreenName)
	{
        if (isFirebaseSupported)
        {
            FirebaseAnalytics.SetCurrentScreen(ScreenName, null);
        }
	}
	
	public static void LogEvent_GA(string EventCategory,string EventName,string EventValue)
	{
        if (isFirebaseSupported)
        {
            FirebaseAnalytics.LogEvent(EventCategory, EventName, EventValue);
        }
    }
}
