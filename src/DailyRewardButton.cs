/*
 * One day's tile in the daily reward popup, switched by DailyRewardManager between collected,
 * current and locked looks, each taking its colors and sprites from DRM.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardButton : MonoBehaviour
{
	public int		 DayValue;
	public int		 RewardValue;
	public Text 	 TReward;
	public DailyRewardManager DRM;

	public Text		 TCollected;
	public Image 	 ImCollectedBG;
	public GameObject  RightMark;
	public Image 	 Coin;
	public Image	 MainImage;
	public Text		 T_Day;
	public GameObject Lock;
	public bool is5thDay;

	/// <summary>
	/// Collected look: tick shown, lock and coin hidden, reward amount cleared.
	/// </summary>
	public void CollectedReward()
	{
		TCollected.text = "COLLECTED";
		Lock.SetActive (false);
		RightMark.SetActive (true);
		TReward.text = string.Empty;
		ImCollectedBG.color = DRM.ColTBGInActive;
		MainImage.sprite   = DRM.SActive;
		Coin.gameObject.SetActive (false);
	}

	/// <summary>
	/// Current look: unlocked, no tick, active text color and sprites, with the reward amount still
	/// shown.
	/// </summary>
	public void CurrentReward()
	{
		TCollected.text = "UNLOCKED";
		Lock.SetActive (false);
		RightMark.SetActive (false);
		TReward.color = DRM.ColTextActive;
		ImCollectedBG.color = DRM.ColTBGCurrent;
		MainImage.sprite   = DRM.SActive;
		Coin.sprite = DRM.SCoinActive;
	}

	/// <summary>
	/// Locked look: lock shown, status text cleared, inactive colors and sprites.
	/// </summary>
	public void NextReward()
	{
		TCollected.text = string.Empty;
		Lock.SetActive(true);
		RightMark.SetActive (false);
		TReward.color = DRM.ColTextInactive;
		ImCollectedBG.color = DRM.ColTBGInActive;
		MainImage.sprite   = DRM.SInActive;
		Coin.sprite = DRM.SCoinInActive;
	}
}
