/*
 * Holds a canvas group, a cost and a ShineScript reference, with no behaviour of its own.
 */
using UnityEngine;

public class CheckRematchAccept : MonoBehaviour 
{
	public CanvasGroup CG;
	public int Cost;
	public ShineScript SS;
}
