/*
 * On click, logs a YouTube social-button event through AnalyticsManager, then opens a YouTube
 * channel page.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class On_Youtube_Click : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick(PointerEventData iPointerData)
	{
		AnalyticsManager.LogEvent_GA("Promotion_Clicks","Social_Buttons","YouTube");
		Application.OpenURL("https://www.youtube.com/channel/ExampleGameStudio");
	}
}
