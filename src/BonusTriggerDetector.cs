/*
 * Forwards trigger contacts. Bonus-tagged objects with a BonusItem get their reward, and
 * multiplayer collectibles are collected. A rewarded item disables its collider, so it pays once.
 */
using UnityEngine;

public class BonusTriggerDetector : MonoBehaviour
{
    void OnTriggerEnter (Collider C)
    {
        if (C.CompareTag("BonusElement"))
        {
            if (C.GetComponent<BonusItem>())
            {
                C.GetComponent<BonusItem>().GiveBonusItemReward();
            }
        }
        else if(C.CompareTag("MultiplayerCollectible"))
        {
            print("Bonus found");
            C.gameObject.GetComponent<MultiplayerCoinCollect>().OnCollectThis();
        }
    }
}
