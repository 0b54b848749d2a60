/*
 * Toggles Obj, which starts hidden, when three fingers touch the screen or Backspace is released.
 * IsChecked latches the gesture so that holding it toggles Obj only once; it re-arms as soon as
 * the condition ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTrial_Test : MonoBehaviour 
{	
	public bool IsChecked;
	public GameObject Obj;

	public Text T;

	void Start ()
	{
		Obj.SetActive (false);
		Input.multiTouchEnabled = true;

		InvokeRepeating ("UpdateDetails", 2, 0.5f);
	}
	

	void Update ()
	{
		if (Input.touchCount == 3 || Input.GetKeyUp(KeyCode.Backspace)) 
		{
			if (!IsChecked) 
			{
				IsChecked = true;
				SwitchObj ();
			}
		} 
		else 
		{
			IsChecked = false;
		}
	}
	void SwitchObj()
	{
		Obj.SetActive (!Obj.activeSelf);
	}
	void UpdateDetails()
	{
	}

}
