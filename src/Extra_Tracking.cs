/*
 * Counts rewarded videos watched and power-ups used during one level and reports them to analytics
 * when the level ends. OnCompleting and OnFailing each schedule the power-up report at 0.1 s and
 * the video report at 0.15 s, and both outcomes log the same events. The counters reset only in
 * Start, so each report carries the totals since the scene began.
 */
using UnityEngine;

public class Extra_Tracking : MonoBehaviour 
{	
	public int Selected_Level = 0;

	public int Video_Count = 0;
	public int TtlLasersUsed, TtlJumpsUsed, TtlStopsUsed;
	
	void Start () 
	{
		Video_Count = 0;
		TtlLasersUsed = 0; TtlJumpsUsed = 0; TtlStopsUsed = 0;
		Selected_Level = PlayerPrefs.GetInt ("Selected_Level", 1);
	}
	
	public void Video_Count_Increase()
	{
		Video_Count++;
	}
	public void OnSkipping_Walkthrough()
	{		
		
	}	

	public void OnCompleting()
	{
		Invoke ("Send_Counts_Success", 0.15f);
		Invoke ("Track_Powerups", 0.1f);
	}
	void Send_Counts_Success()
	{
		// The event name separates sessions with and without extra-shot videos; both carry the
		// level and the count.
		if (Video_Count > 0) 
		{
			AnalyticsManager.LogEvent_GA ("VideoAds_ExtraShots_NonZero", "Level_" + SimplifyNumber.Simplify(Selected_Level), "VideoAds_" + SimplifyNumber.Simplify(Video_Count) );
		} 
		else 
		{
			AnalyticsManager.LogEvent_GA ("VideoAds_ExtraShots_Zero", "Level_" + SimplifyNumber.Simplify(Selected_Level), "VideoAds_" + SimplifyNumber.Simplify(Video_Count));
		}
	}

	public void OnFailing()
	{
		Invoke ("Send_Counts_Fail", 0.15f);
		Invoke ("Track_Powerups", 0.1f);
	}
	void Send_Counts_Fail()
	{
		if (Video_Count > 0) 
		{
			AnalyticsManager.LogEvent_GA ("VideoAds_ExtraShots_NonZero", "Level_" + SimplifyNumber.Simplify(Selected_Level), "VideoAds_" + SimplifyNumber.Simplify(Video_Count) );
		} 
		else 
		{
			AnalyticsManager.LogEvent_GA ("VideoAds_ExtraShots_Zero", "Level_" + SimplifyNumber.Simplify(Selected_Level), "VideoAds_" + SimplifyNumber.Simplify(Video_Count));
		}
	}

	public void Laser_Used()
	{
		TtlLasersUsed++;
	}
	public void Stop_Used()
	{
		TtlStopsUsed++;
	}
	public void Jump_Used()
	{
		TtlJumpsUsed++;
	}
	void Track_Powerups()
	{

		// Only power-ups used at least once get an event, one per type: 2 lasers and 1 jump on
		// level 5 log two PowerUps_Used events and none for stops.
		if(TtlLasersUsed > 0)
			AnalyticsManager.LogEvent_GA ("PowerUps_Used", "Level_" + SimplifyNumber.Simplify(Selected_Level), "AimLasers_" + SimplifyNumber.Simplify(TtlLasersUsed));

		if(TtlStopsUsed > 0)
			AnalyticsManager.LogEvent_GA ("PowerUps_Used", "Level_" + SimplifyNumber.Simplify(Selected_Level), "StopBall_" + SimplifyNumber.Simplify(TtlStopsUsed));

		if(TtlJumpsUsed > 0)
			AnalyticsManager.LogEvent_GA ("PowerUps_Used", "Level_" + SimplifyNumber.Simplify(Selected_Level), "JumpBall_" + SimplifyNumber.Simplify(TtlJumpsUsed));
		
	}

}
