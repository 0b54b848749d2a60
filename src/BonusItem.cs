/*
 * Runs one collectible in the bonus level. On start it adds itself to the UI manager's totals.
 * When the trigger detector calls its reward method, it adds its value to the matching counters,
 * saved totals and analytics, then shows a popup through the bonus manager. Every frame it turns
 * toward the camera, and once collected it fades while rising, then stops updating. UM must
 * already be set when Start runs; BonusVariations sets it right after activating the variation.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusItem : MonoBehaviour
{
    public int myValue;
    public BonusItemManager.Item_Types ItemType;
    public Text T;
    public CanvasGroup CG;

    public SphereCollider SC;

    public bool isCollected;
    Vector3 NewPos;
    public UI_Manager UM;
    public BonusManager BM;
    public Transform LookTarget;

    void Start()
    {
        LookTarget = Camera.main.transform;
        T.text = "x" + myValue.ToString();
        SC = this.GetComponent<SphereCollider>();

        // Registered at once, so the totals are in place before any item can be collected.
        AddInCollection();
    }

    public void GiveBonusItemReward()
    {
        // Turning the collider off stops further trigger hits, so each item pays out once.
        SC.enabled = false;
        isCollected = true;
        if (ItemType == BonusItemManager.Item_Types.Coins)
        {
            UM.CollectedCoins += myValue;
            UM.CollectedCollectables++;
            // The saved Credits total grows by myValue and is saved at once, e.g. 200 with a 50
            // item becomes 250.
            PlayerPrefs.SetInt("Credits", PlayerPrefs.GetInt("Credits") + myValue);
            PlayerPrefs.Save();
            AnalyticsManager.LogEvent_GA("Bonus_Level", "Collected_Coins", myValue.ToString());

            if (BM) {
                BM.OnCollected_Coins(myValue);
            }
        }
        else if (ItemType == BonusItemManager.Item_Types.Jump)
        {
            UM.CollectedPPs += myValue;
            UM.CollectedCollectables++;
            PlayerPrefs.SetInt("TotalJumps", PlayerPrefs.GetInt("TotalJumps") + myValue);
            PlayerPrefs.Save();
            AnalyticsManager.LogEvent_GA("Bonus_Level", "Collected_Jump", myValue.ToString());

            if (BM) {
                BM.OnCollected_Jump(myValue);
            }
        }
        else if (ItemType == BonusItemManager.Item_Types.Stop)
        {
            UM.CollectedPPs += myValue;
            UM.CollectedCollectables++;
            PlayerPrefs.SetInt("TotalStops", PlayerPrefs.GetInt("TotalStops") + myValue);
            PlayerPrefs.Save();
            AnalyticsManager.LogEvent_GA("Bonus_Level", "Collected_Stop", myValue.ToString());

            if (BM) {
                BM.OnCollected_Stop(myValue);
            }
        }
        else if (ItemType == BonusItemManager.Item_Types.Laser)
        {
            UM.CollectedPPs += myValue;
            UM.CollectedCollectables++;
            PlayerPrefs.SetInt("TotalLasers", PlayerPrefs.GetInt("TotalLasers") + myValue);
            PlayerPrefs.Save();
            AnalyticsManager.LogEvent_GA("Bonus_Level", "Collected_Laser", myValue.ToString());

            if (BM) {
                BM.OnCollected_Laser(myValue);
            }
        }
        else if (ItemType == BonusItemManager.Item_Types.Shots)
        {
            // Shots only raise the in-level shot count; unlike the other types, nothing is written
            // to PlayerPrefs.
            UM.Shots_Left += myValue;
            UM.CollectedCollectables++;
            AnalyticsManager.LogEvent_GA("Bonus_Level", "Collected_Shots", myValue.ToString());

            if (BM) {
                BM.OnCollected_Shots(myValue);
            }
        }

        // The level completes once every registered item is collected.
        if (UM && UM.CollectedCollectables >= UM.TotalCollectables)
        {
            // Checked after every type, e.g. with TotalCollectables 4 the fourth collection opens
            // the completion panel.
            UM.Open_Panel_Level_Completed(0, false);
        }
    }

    /// <summary>
    /// Each item adds one to the total and its value to the coin or power-up pool (shots go to
    /// neither), e.g. two Coins items worth 50 give CollectableCoins 100.
    /// </summary>
    void AddInCollection()
    {
        UM.TotalCollectables++;
        if (ItemType == BonusItemManager.Item_Types.Coins)
        {
            UM.CollectableCoins += myValue;
        }
        else if (ItemType != BonusItemManager.Item_Types.Shots)
        {
            UM.CollectablePPs += myValue;
        }
        // The power-up icon ends up showing the type of whichever Jump, Laser or Stop item ran
        // Start last.
        if (ItemType == BonusItemManager.Item_Types.Jump)
        {
            UM.ImPowerUpBonus.sprite = UM.S_Jump;
        }
        else if (ItemType == BonusItemManager.Item_Types.Laser)
        {
            UM.ImPowerUpBonus.sprite = UM.S_Laser;
        }
        else if (ItemType == BonusItemManager.Item_Types.Stop)
        {
            UM.ImPowerUpBonus.sprite = UM.S_Stop;
        }
    }

    float FadeSpeed = 0.6f;
    float FlySpeed = 0.8f;

    Vector3 NewEur;

    void Update()
    {
        // LookAt also tilts toward the camera; clearing x and z keeps only the yaw, so the label
        // stays upright.
        transform.LookAt(LookTarget);
        NewEur = transform.localEulerAngles;
        NewEur.x = 0;
        NewEur.z = 0;
        transform.localEulerAngles = NewEur;
            if (isCollected)
            {
                if (CG.alpha > 0f)
                {
                    // From alpha 1 at 0.6 per second the fade takes about 1.7 s, and rising at 0.8
                    // units per second the item climbs about 1.3 units.
                    CG.alpha = Mathf.MoveTowards(CG.alpha, 0f, FadeSpeed * Time.deltaTime);

                    NewPos = transform.position;
                    NewPos.y += FlySpeed * Time.deltaTime;

                    transform.position = NewPos;
                }
                else
                {
                    // Disabling stops all of Update, so the item also stops turning toward the
                    // camera.
                    this.enabled = false;
                }
            }
    }
}
