/*
 * Dims and disables a CanvasGroup-driven button until the rewarded video of the chosen type is
 * loaded on Ad_Rewarded's shared instance. It polls every frame until the ad is found loaded, then
 * enables the button and stops checking. Re-enabling the object resets the check, so polling
 * resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Check_RewardedVideo : MonoBehaviour
{
    private CanvasGroup CG;
    private  bool isLogged;
    private bool isChecked;
    public Ad_Rewarded.Rewarded_Type RewardedType;

    void OnEnable()
    {
        isChecked = false;
    }

    void Start()
    {
		if (GetComponent<CanvasGroup>())
		{
			CG = GetComponent<CanvasGroup>();
		}

        MakeItDisable();
        CheckForVideoAd();
    }

    void Update()
    {
        if (!isChecked)
        {
            CheckForVideoAd();
        }
    }

    private void CheckForVideoAd()
    {
        if (RewardedType == Ad_Rewarded.Rewarded_Type.Overall)
        {
            // A null ad reference changes nothing, and polling continues on the next frame.
            if (Ad_Rewarded.instance.rewardBasedVideo_Overall != null)
            {
                if (Ad_Rewarded.instance.rewardBasedVideo_Overall.IsLoaded())
                {   
                    MakeItEnable();
                }
                else
                {
                    MakeItDisable();
                }
            }
        }
        else if (RewardedType == Ad_Rewarded.Rewarded_Type.Extra_Shots)
        {
            if (Ad_Rewarded.instance.rewardBasedVideo_2_Shots != null)
            {
                if (Ad_Rewarded.instance.rewardBasedVideo_2_Shots.IsLoaded())
                {   
                    MakeItEnable();
                }
                else
                {
                    MakeItDisable();
                }
            }
        }
    }

    void MakeItEnable()
    {
        CG.interactable = true;
        CG.alpha = 1f;
        isChecked = true;
    }

    void MakeItDisable()
    {
        CG.interactable = false;
        // The dimmed state leaves isChecked false, so Update keeps polling.
        CG.alpha = 0.3f;
    }
}
