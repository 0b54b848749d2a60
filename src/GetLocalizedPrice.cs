/*
 * Shows the store price at index from Unity_IAP.CostBalls, but only if prices are already listed
 * when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetLocalizedPrice : MonoBehaviour
{
    public int index;
    public Text T;

	void Start ()
    {
        if (Unity_IAP.isPriceListed)
        {
            T.text = Unity_IAP.CostBalls[index];
        }
	}
}
