/*
 * Activates the variation at index num and wires its items; num must lie within Variations.
 */
using UnityEngine;

public class BonusVariations : MonoBehaviour
{
    public GameObject[] Variations;

    public void SetVariation(int num,UI_Manager UM, BonusManager BM)
    {
        Variations[num].SetActive(true);
        Variations[num].GetComponent<BonusVariationItems>().Assign_References(UM, BM);
    }
}
