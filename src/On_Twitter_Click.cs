/*
 * On click, logs a Twitter social-button event through AnalyticsManager, then opens a Twitter
 * page.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class On_Twitter_Click : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick(PointerEventData iPointerData)
	{
		AnalyticsManager.LogEvent_GA("Promotion_Clicks","Social_Buttons","Twitter");
		Application.OpenURL("https://twitter.com/ExampleGameStudio");
	}
}
