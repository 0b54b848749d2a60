/*
 * Each StartNow resets the object to its starting scale at full alpha. Update then fades it to
 * zero while growing it toward a scale of 3 on every axis.
 */
using UnityEngine;

public class Counter_Fade : MonoBehaviour 
{
	public CanvasGroup CG;
	public float speed_Fade, speed_Scale;
	private bool isActive;
	private Transform T;
	private Vector3 defaultScale, TargetScale;
	void Start () 
	{
		TargetScale = Vector3.one	 * 3f;
		T = this.transform;
		CG.alpha = 0;
		defaultScale = T.localScale;
	}
	

	public void StartNow()
	{
		T.localScale = defaultScale;
		CG.alpha = 1;
		isActive = true;
	}
	void Update () 
	{
		if (isActive)
		{
			CG.alpha = Mathf.MoveTowards (CG.alpha, 0, speed_Fade * Time.deltaTime);
			T.localScale = Vector3.MoveTowards (T.localScale, TargetScale, speed_Scale * Time.deltaTime);
		}
	}
}
