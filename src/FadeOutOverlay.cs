/*
 * After DisableNow, blends the image colour toward ColTrance; 3.5 s later it restores the original
 * colour and deactivates the object, ready to run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutOverlay : MonoBehaviour 
{
	public Image Im;
	public Color ColTrance;
	public float Speed;

	public bool IsOver;
	
	Color DefaultCol;

	void Start () 
	{
		DefaultCol = Im.color;
		IsOver = false;
	}

	void Update () 
	{
		if (IsOver) {
			Im.color = Color.Lerp (Im.color, ColTrance, Speed * Time.deltaTime);
		}
	}
	public void DisableNow()
	{
		IsOver = true;
		Invoke ("DisableIt", 3.5f);
	}
	void DisableIt()
	{
		IsOver = false;
		Im.color = DefaultCol;
		gameObject.SetActive (false);
	}

}
