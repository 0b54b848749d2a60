using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// At scene start, decides whether to show the update popup from whatever state UpdateChecker
/// already holds. When no popup is shown, or after Update Now is clicked, it hands control on
/// through DailyRewardManager.CheckFurther.
/// </summary>
public class UpdatePopup : MonoBehaviour {
	UpdateChecker UC;
	string DownloadLink = "https://play.google.com/store/apps/details?id=com.example.minigolf";
	public GameObject PopupUpdate;
	public Text T;
	/// <summary>
	/// Static, so the popup opens at most once per app session, even across scene loads.
	/// </summary>
	public static bool ShownUpdatePopup = false;
	public DailyRewardManager DRM;

	// Use this for initialization
	void Start () {
		UC = FindObjectOfType<UpdateChecker> ();
		if (UC) {
			// Only a result that has already arrived when Start runs counts; a later answer does
			// not open the popup in this scene.
			if (UC.IsUpdateAvailable && !ShownUpdatePopup) {
				ShownUpdatePopup = true;
				PopupUpdate.SetActive (true);
				if(UC.HasMessage){
					T.text = UC.MessageData;
				}
			}else{
				DRM.CheckFurther();
				PopupUpdate.SetActive (false);
			}
		} else {
			DRM.CheckFurther();
		}
	}
	public void OnClickUpdateNow(){
		DRM.CheckFurther ();
		PopupUpdate.SetActive (false);
		AnalyticsManager.LogEvent_GA ("Button_Clicks", "UpdateAvailable_Popup", "Update_Now");
		Application.OpenURL (DownloadLink);
	}

	/// <summary>
	/// Only records the click; it neither closes the popup nor calls CheckFurther.
	/// </summary>
	public void OnClick_Later(){
		AnalyticsManager.LogEvent_GA ("Button_Clicks", "UpdateAvailable_Popup", "Later");
	}

	public void OnClickUpdateButton(){
		AnalyticsManager.LogEvent_GA ("Button_Clicks", "UpdateAvailable_Button", "Clicked");
		Application.OpenURL (DownloadLink);
	}
}
