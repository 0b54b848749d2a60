/*
 * Gives every listed item the UI and bonus managers, which each item needs in its Start.
 */
using UnityEngine;

public class BonusVariationItems : MonoBehaviour
{
    public BonusItem[] Items;

    public void Assign_References( UI_Manager UM, BonusManager BM)
    {
        foreach(BonusItem b in Items)
        {
            b.UM = UM;
            b.BM = BM;
        }
    }
}
