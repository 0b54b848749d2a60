/*
 * On click, logs a Facebook social-button event through AnalyticsManager, then opens a Facebook
 * page.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class On_Facebook_Click : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick(PointerEventData iPointerData)
	{
		AnalyticsManager.LogEvent_GA("Promotion_Clicks","Social_Buttons","Facebook");
		Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
	}
}
