/*
 * After DisableNow, blocks input at once, fades the group's alpha linearly to zero at Speed per
 * second and deactivates the object two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutCanvasGroup : MonoBehaviour 
{
	public CanvasGroup CG;
	public float Speed;

	public bool IsOver;

	void Start () 
	{
		IsOver = false;
	}

	void Update () 
	{
		if (IsOver) {
			CG.alpha = Mathf.MoveTowards (CG.alpha, 0, Speed * Time.deltaTime);
		}
	}
	public void DisableNow()
	{
		IsOver = true;
		CG.interactable = false;
		GetComponent<GraphicRaycaster> ().enabled = false;
		Invoke ("DisableIt", 2);
	}
	void DisableIt()
	{
		gameObject.SetActive (false);
	}
}
