/*
 * Shows a text notification that rises from a bottom anchor toward a top anchor, then fades out
 * after a delay. ShowNotification resets position and alpha, sets the rising state and restarts
 * the timer coroutine. Update then moves or fades the notification each frame according to the
 * state. OnPowerupPopup_Closed puts it back at the bottom, fully opaque and idle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {
	
	public enum NotificationState
	{
		None,
		GoUp,
		Fade

	}

	public NotificationState NS;
	public float Delay_Fade;
	public float Speed_Up;
	public float Speed_Fade;
	public Text Tex;
	public Transform Pos_Bottom,Pos_up;
	public CanvasGroup CG;
	public Transform NotificationObj;

	// Use this for initialization
	void Start () {
		NotificationObj.position = Pos_Bottom.position;
		CG.alpha = 1;
	}

	public void ShowNotification(string T)
	{
		Tex.text = T;
		NotificationObj.position = Pos_Bottom.position;
		CG.alpha = 1;
		NS = NotificationState.GoUp;
		// Stopping first lets a new notification restart the full delay instead of fading early
		// because of an older timer.
		StopAllCoroutines ();
		StartCoroutine ("ChangeState");
	}

	IEnumerator ChangeState()
	{
		yield return new WaitForSeconds(Delay_Fade);

		NS = NotificationState.Fade;
	}

	// Update is called once per frame
	void Update () {
		if (NS == NotificationState.GoUp) 
		{
			NotificationObj.transform.position = Vector3.MoveTowards(NotificationObj.transform.position, Pos_up.position, Speed_Up * Time.deltaTime);
		} 
		else if (NS == NotificationState.Fade) 
		{
			CG.alpha = Mathf.MoveTowards(CG.alpha, 0, Speed_Fade * Time.deltaTime);
		}
	}

	public void OnPowerupPopup_Closed()
	{
		NotificationObj.position = Pos_Bottom.position;
		CG.alpha = 1;
		NS = NotificationState.None;
		StopAllCoroutines ();
	}
}
