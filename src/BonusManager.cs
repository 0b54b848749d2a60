/*
 * Chooses and spawns the bonus level and shows reward popups for collected items.
 * CalculateBonusLevel picks an index into two parallel arrays from a saved counter, loads the
 * matching track prefab from Resources, enables one variation, passes the level data to the UI
 * manager and saves the next index. Each OnCollected method resets one popup to StartPos at full
 * opacity with its amount. Update then fades and moves each flagged popup until it is transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusManager : MonoBehaviour
{
    public int TotalBonusPlayed;
    public int CurrnetBonusLevel;
    public int CurrentVariation;

    public int[] BonusLevelNumbers;
    public int[] BonusVariationNumbers;

    public UI_Manager UM;
    GameObject GO;

    public CanvasGroup CG_Coins;
    public CanvasGroup CG_Shots;
    public CanvasGroup CG_Laser;
    public CanvasGroup CG_Stop;
    public CanvasGroup CG_Jump;

    public bool isCoins, isShots, isLaser, isStop, isJump;

    public Text T_Coins;
    public Text T_Laser;
    public Text T_Shots;
    public Text T_Stop;
    public Text T_Jump;

    public Transform StartPos;

    public float SpeedMotion;
    public float SpeedFade;

    public void CalculateBonusLevel()
    {
        TotalBonusPlayed = PlayerPrefs.GetInt("TotalBonus", 0);

        // A saved 0 means no bonus has been played yet, so the first index is random, and past the
        // end it wraps to 0. E.g. with three entries, a random 2 saves 3, which next time wraps to
        // 0 and saves 1.
        if(TotalBonusPlayed == 0)
        {
            TotalBonusPlayed = Random.Range(0, BonusLevelNumbers.Length);
        }
        else if(TotalBonusPlayed >= BonusLevelNumbers.Length)
        {
            TotalBonusPlayed = 0;
        }

        // BonusVariationNumbers must be at least as long as BonusLevelNumbers, since both are read
        // with the same index.
        CurrnetBonusLevel = BonusLevelNumbers[TotalBonusPlayed];
        CurrentVariation = BonusVariationNumbers[TotalBonusPlayed];

        // The prefab name comes from the level number, e.g. level 4 loads Track_Bonus_4.
        GO = Instantiate(Resources.Load("Track_Bonus_" +CurrnetBonusLevel.ToString() )) as GameObject;

        GO.GetComponent<BonusVariations>().SetVariation(CurrentVariation, UM, this);

        UM.LD = GO.GetComponent<Track_Data>().LD;
        PlayerPrefs.SetInt("TotalBonus", TotalBonusPlayed + 1);
        PlayerPrefs.Save();
    }

    public void OnCollected_Shots(int val) {
        isShots = true;
        // Collecting the same type again while its popup fades restarts the popup from StartPos.
        CG_Shots.transform.position = StartPos.position;
        CG_Shots.alpha = 1;
        T_Shots.text = "x" + val.ToString();
    }

    public void OnCollected_Coins(int val) {
        isCoins = true;
        CG_Coins.transform.position = StartPos.position;
        CG_Coins.alpha = 1;
        T_Coins.text = "x" + val.ToString();
    }

    public void OnCollected_Laser(int val) {
        isLaser = true;
        CG_Laser.transform.position = StartPos.position;
        CG_Laser.alpha = 1;
        T_Laser.text = "x" + val.ToString();
    }

    public void OnCollected_Jump(int val) {
        isJump = true;
        CG_Jump.transform.position = StartPos.position;
        CG_Jump.alpha = 1;
        T_Jump.text = "x" + val.ToString();
    }

    public void OnCollected_Stop(int val) {
        isStop = true;
        CG_Stop.transform.position = StartPos.position;
        CG_Stop.alpha = 1;
        T_Stop.text = "x" + val.ToString();
    }

    void Update() {
        if (isCoins) {
            // MoveTowards lowers alpha by SpeedFade per second, e.g. 0.5 empties a full popup in 2
            // seconds.
            if (CG_Coins.alpha > 0) {
                CG_Coins.alpha = Mathf.MoveTowards(CG_Coins.alpha, 0, SpeedFade * Time.deltaTime);
                CG_Coins.transform.Translate(CG_Coins.transform.up * SpeedMotion * Time.deltaTime);
            }
            else {
                // Clearing the flag stops fade and motion until the next collection sets it again.
                isCoins = false;
            }
        }
        if (isShots) {
            if (CG_Shots.alpha > 0) {
                CG_Shots.alpha = Mathf.MoveTowards(CG_Shots.alpha, 0, SpeedFade * Time.deltaTime);
                CG_Shots.transform.Translate(CG_Shots.transform.up * SpeedMotion * Time.deltaTime);
            }
            else {
                isShots = false;
            }
        }
        if (isJump) {
            if (CG_Jump.alpha > 0) {
                CG_Jump.alpha = Mathf.MoveTowards(CG_Jump.alpha, 0, SpeedFade * Time.deltaTime);
                CG_Jump.transform.Translate(CG_Jump.transform.up * SpeedMotion * Time.deltaTime);
            }
            else {
                isJump = false;
            }
        }
        if (isLaser) {
            if (CG_Laser.alpha > 0) {
                CG_Laser.alpha = Mathf.MoveTowards(CG_Laser.alpha, 0, SpeedFade * Time.deltaTime);
                CG_Laser.transform.Translate(CG_Laser.transform.up * SpeedMotion * Time.deltaTime);
            }
            else {
                isLaser = false;
            }
        }
        if (isStop) {
            if (CG_Stop.alpha > 0) {
                CG_Stop.alpha = Mathf.MoveTowards(CG_Stop.alpha, 0, SpeedFade * Time.deltaTime);
                CG_Stop.transform.Translate(CG_Stop.transform.up * SpeedMotion * Time.deltaTime);
            }
            else {
                isStop = false;
            }
        }
    }
}
