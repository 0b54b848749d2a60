/*
 * Only defines the bonus item types, which serialized fields store by their numbers.
 */
using UnityEngine;

public class BonusItemManager : MonoBehaviour
{
    public enum Item_Types
    {
        Coins = 0,
        Shots = 1,
        Laser = 2,
        Jump = 3,
        Stop = 4
    }
}
