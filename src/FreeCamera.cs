/*
 * Runs a touch-driven free-look camera that can be switched on from gameplay and back.
 * StartFreeCam moves CamTarget under DefaultTransform_2 and swaps the gameplay panels for the
 * free-camera panel. SetBackToGame moves it under GameTransform and restores the panels after
 * UI_Delay. While active, the finger count kept by CountTouchesIn and CountTouchesOut chooses
 * one-finger panning of DefaultTransform or two-finger pinch zoom of the field of view. Every
 * frame, active or not, CamTarget's local pose eases to zero, so each reparenting becomes a glide
 * to the new anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCamera : MonoBehaviour 
{
	[Header ("Main Control")]
	public bool isActive;
	
	[Header ("Components")]
	public Transform CamTarget;
	public Camera Cam;
	public Transform DefaultTransform, DefaultTransform_2, GameTransform;
	public Input_Control IC;

	[Header ("Adjust Variables")]
	public float SpeedFreeMovement;
	public float SpeedFreeRotation;
	public float CurrentFOV;
	public float MinFOV;
	public float MaxFOV;
	public float SpeedZoom;
	Vector3 TempRot;

	Vector3 RoughVariable;
	public float Speed_Rotation;
	public float Speed_Position;
	public float Speed_Zoom;
	public float UI_Delay;

	[Header ("UI Panels")]
	public GameObject Panel_Touch;
	public GameObject Panel_Button_H;
	public GameObject Panel_Button_V, Panel_Shoot;
	public GameObject Panel_Dashboard_SP, Panel_Dashboard_MP;
	public GameObject Panel_FreeCam;
	public GameObject PanelGizmos, PanelPowerUp;
	
	[Header ("Boundries")]
	public Transform TR_X_Min;
	public Transform TR_X_Max;
	public Transform TR_Z_Min;
	public Transform TR_Z_Max;
	public float MinRotation_X;
	public float MaxRotation_X;

	[Header ("Controls")]
	public bool isLeftPos;
	public bool isRightPos;
	public bool isForwardPos, isBackwardPos;
	public bool isLeftRot, isRightRot, isUpRot, isDownRot;
	public bool isFOV_Plus, isFOV_Minus;

	// Use this for Initialization
	void Start () 
	{
		// Starts fully zoomed out; CurrentFOV is the zoom target that Cam.fieldOfView chases at
		// Speed_Zoom per second.
		CurrentFOV = MaxFOV;
		Panel_FreeCam.SetActive (false);
	}
	
	[Header ("New")]
	public int TouchCounts;
	Vector3 Touch_1_Pos, Touch_2_Pos;
	Vector3 FollowTouch_1, FollowTouch_2;
	Vector3 DeltaTouch_1, DeltaTouch_2;
	/// <summary>
	/// Chase rates for the trailing follow points in one- and two-finger mode.
	/// </summary>
	float FollowSpeed_Single = 8f, FollowSpeed_Double = 50f;

	float Distance_Touch_Original, Distance_Touch_Delta, Distance_Touch_Difference;	

	public float PanSpeed, ZoomSpeed;

	public Text T;
	public Camera CamTouch;

	void Update () 
	{
		if (isActive) 
		{
			// Access Using Touch
			if (TouchCounts == 1) 
			{
				Touch_1_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (0).position);
				// The follow point trails the finger with a step proportional to the last gap.
				// With a gap of 0.5 and a 0.02 s frame it moves 8 × 0.5 × 0.02 = 0.08, closing
				// about a sixth of the gap, so the gap measures how fast the finger has recently
				// moved.
				FollowTouch_1 = Vector3.MoveTowards (FollowTouch_1, Touch_1_Pos, FollowSpeed_Single * DeltaTouch_1.magnitude * Time.deltaTime);
				DeltaTouch_1 = Touch_1_Pos - FollowTouch_1;

				// The gap's sign is flipped so the view drags with the finger; screen vertical
				// drives the transform's local forward axis.
				if (DeltaTouch_1.x != 0) 
				{
					DefaultTransform.Translate (DeltaTouch_1.x * -1 * SpeedFreeMovement * Time.deltaTime, 0, 0);				
				}
				if (DeltaTouch_1.y != 0) 
				{
					DefaultTransform.Translate (0, 0, DeltaTouch_1.y * -1 * SpeedFreeMovement * Time.deltaTime);
				}
			} 
			else if (TouchCounts == 2) 
			{
				Touch_1_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (0).position);
				Touch_2_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (1).position);

				FollowTouch_1 = Vector3.MoveTowards (FollowTouch_1, Touch_1_Pos, FollowSpeed_Double * DeltaTouch_1.magnitude * Time.deltaTime);
				FollowTouch_2 = Vector3.MoveTowards (FollowTouch_2, Touch_2_Pos, FollowSpeed_Double * DeltaTouch_2.magnitude * Time.deltaTime);

				DeltaTouch_1 = Touch_1_Pos - FollowTouch_1;
				DeltaTouch_2 = Touch_2_Pos - FollowTouch_2;

				Distance_Touch_Original = Vector3.Distance(Touch_1_Pos, Touch_2_Pos);
				Distance_Touch_Delta = Vector3.Distance(FollowTouch_1, FollowTouch_2);
				// This is positive when the fingers have spread farther apart than their trailing
				// points and negative when they pinch together.
				Distance_Touch_Difference = Distance_Touch_Original - Distance_Touch_Delta;

				// A dead band of ±0.01 ignores jitter.
				if (Distance_Touch_Difference < 0.01f && Distance_Touch_Difference > -0.01f) {
					Distance_Touch_Difference = 0;
				}

				// Spreading moves the target toward MinFOV (zoom in) and pinching moves it toward
				// MaxFOV, at SpeedZoom degrees per second.
				if (Distance_Touch_Difference > 0.01f) {
					CurrentFOV = Mathf.MoveTowards (CurrentFOV, MinFOV, SpeedZoom * Time.deltaTime);
				} else if (Distance_Touch_Difference < -0.01f) {
					CurrentFOV = Mathf.MoveTowards (CurrentFOV, MaxFOV, SpeedZoom *Time.deltaTime);
				}
			}            

			// FOV
			Cam.fieldOfView = Mathf.MoveTowards(Cam.fieldOfView, CurrentFOV, Speed_Zoom * Time.deltaTime);

			// Boundry
			CheckForBoundry ();
		}
		// This runs even when inactive: SetParent keeps the world position, so the offset to the
		// new parent is eased out here at Speed_Position per second.
		CamTarget.localPosition = Vector3.MoveTowards (CamTarget.localPosition, Vector3.zero, Speed_Position * Time.deltaTime);

		RoughVariable = CamTarget.localEulerAngles;
		// MoveTowardsAngle takes the short way round, so 350° rises through 360 to 0 instead of
		// turning back through 350°.
		RoughVariable.x = Mathf.MoveTowardsAngle (RoughVariable.x, 0, Speed_Rotation * Time.deltaTime);
		RoughVariable.y = Mathf.MoveTowardsAngle (RoughVariable.y, 0, Speed_Rotation * Time.deltaTime);
		RoughVariable.z = Mathf.MoveTowardsAngle (RoughVariable.z, 0, Speed_Rotation * Time.deltaTime);
		CamTarget.localEulerAngles = RoughVariable;
	}

	// Check For Boundry
	void CheckForBoundry()
	{
		// Clamps world x and z between the marker transforms' positions; height is left free.
		if (DefaultTransform.position.x < TR_X_Min.position.x) 
		{
			RoughVariable = DefaultTransform.position;
			RoughVariable.x = TR_X_Min.position.x;
			DefaultTransform.position = RoughVariable;
		} 
		else if (DefaultTransform.position.x > TR_X_Max.position.x) 
		{
			RoughVariable = DefaultTransform.position;
			RoughVariable.x = TR_X_Max.position.x;
			DefaultTransform.position = RoughVariable;
		}
		if (DefaultTransform.position.z < TR_Z_Min.position.z) 
		{
			RoughVariable = DefaultTransform.position;
			RoughVariable.z = TR_Z_Min.position.z;
			DefaultTransform.position = RoughVariable;
		} 
		else if (DefaultTransform.position.z > TR_Z_Max.position.z) 
		{
			RoughVariable = DefaultTransform.position;
			RoughVariable.z = TR_Z_Max.position.z;
			DefaultTransform.position = RoughVariable;
		}
	}

	public void StartFreeCam()
	{
		CamTarget.SetParent(DefaultTransform_2);
		isActive = true;
		IC.IsZoomingStarted = false;
		Panel_Touch.SetActive (false);
		Panel_Button_H.SetActive (false);
		Panel_Button_V.SetActive (false);
		Panel_Shoot.SetActive (false);
		Panel_Dashboard_SP.SetActive (false);
		Panel_Dashboard_MP.SetActive (false);
		Panel_FreeCam.SetActive (true);

		PanelGizmos.SetActive (false);
		PanelPowerUp.SetActive (false);
		AnalyticsManager.LogEvent_GA ("Button_Clicks", "Free_Camera", "Clicked");
	}
	public void SetBackToGame()
	{
		CamTarget.SetParent(GameTransform);
		isActive = false;
		IC.IsZoomingStarted = true;
		Panel_FreeCam.SetActive (false);
		Invoke ("EnableUI", UI_Delay);
	}
	void EnableUI()
	{
		PanelGizmos.SetActive (true);
		Panel_Shoot.SetActive (true);
		// The power-up panel shows only past level 3. InputType 0 restores the button panels, and
		// any other value (default 1) restores the touch panel.
		if (PlayerPrefs.GetInt ("Selected_Level", 0) > 3) 
		{
			PanelPowerUp.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("InputType", 1) == 0) 
		{
			Panel_Button_H.SetActive (true);
			Panel_Button_V.SetActive (true);
		} 
		else 
		{
			Panel_Touch.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("GameType", 0) == 0) 
		{
			Panel_Dashboard_SP.SetActive (true);
		} 
		else 
		{
			Panel_Dashboard_MP.SetActive (true);
		}
	}
	public void SetFreeCamDirect()
	{
		StartFreeCam ();
		// Zeroing the local pose skips the glide and snaps the camera onto DefaultTransform_2.
		CamTarget.localEulerAngles = Vector3.zero;
		CamTarget.localPosition = Vector3.zero;
	}




	



	/// <summary>
	/// Each call must match a real finger going down or up, because Initialize_Pos reads
	/// Input.GetTouch by the new count.
	/// </summary>
	public void CountTouchesIn()
	{
		TouchCounts++;
		Initialize_Pos ();
	}
	public void CountTouchesOut()
	{
		TouchCounts--;
		Initialize_Pos ();
	}


	/// <summary>
	/// Snaps the follow points onto the fingers so a change in finger count doesn't register as a
	/// sudden pan or zoom; with no fingers nothing is reset.
	/// </summary>
	void Initialize_Pos()
	{
		if (TouchCounts == 1) 
		{
			Touch_1_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (0).position);
			FollowTouch_1 = Touch_1_Pos;
		} 
		else if (TouchCounts == 2) 
		{
			Touch_1_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (0).position);
			Touch_2_Pos = CamTouch.ScreenToWorldPoint (Input.GetTouch (1).position);

			FollowTouch_1 = Touch_1_Pos;
			FollowTouch_2 = Touch_2_Pos;
		}
	}
}
