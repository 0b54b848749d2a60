/*
 * Aims and shoots a physics ball. Each frame, Update turns Ball_Follower from held buttons or from
 * a smoothed swipe offset, and eases the camera FOV and the arrow scale toward the chosen zoom.
 * While the ball's Rigidbody sleeps, Update re-enables the power sliders and runs the
 * once-per-shot follow-up. On_Shoot_Click calls Shoot_Ball only when the ball sleeps and the
 * active side's slider is above 0.05. Shoot_Ball pushes the ball with a force scaled by PowerCurve
 * and sets Do_Check so that the next rest is processed. Input mode, zoom level, sensitivity and
 * control side are read from or written to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Input_Control : MonoBehaviour {

	public enum Input_Type {Buttons, Swipe};
	public enum GuidedLine_Status {ShowLine, HideLineOnly, HideEntireSystem};

	public Transform Ball;
	public Transform Ball_Follower;
	public float Rotation_Sensitivity;
	/// <summary>
	/// Set by Shoot_Ball and cleared on the first sleeping frame afterwards, so the failure check,
	/// the position save and the recording stop run once per shot.
	/// </summary>
	bool Do_Check;
	[HideInInspector]
	public int Shoot_Count;
	public GameObject Power_Parent;
	public Image Image_Power;
	public bool IsCompleted;
	bool Go_Forward;
	public GameObject Audio_Hit;
	[HideInInspector]
	public Vector3 Last_Position;
	AudioSource Hit_Sound;
	public UI_Manager UM;
	public bool AllowStoringReplay;
	[HideInInspector]
	public bool isRight;
	[HideInInspector]
	public bool isLeft;
	public bool ChangePowerColor;
	
	[HideInInspector]
	public bool ContinueAfterFail;


	public float UpAngle;
	public float UpSpeed;
	[HideInInspector]
	public bool isUp;
	[HideInInspector]
	public bool isDown;


	public Input_Type inputType;


	public GameObject SwipeArea;
	public Transform BallVector;
	[HideInInspector]
	public Rigidbody BallR;

	[Header ("Laser Powerup")]
	public Transform OutputVector;
	public Transform EndVector;
	public LineRenderer LR;
	/// <summary>
	/// Yaw in degrees of the reflected aim direction, computed in ControlPredctionLine.
	/// </summary>
	float ReflY;
	SphereCollider SC;


	[HideInInspector]
	public bool isPredctionLine;
	public Transform HitDetector;
	public Transform HitBallPosition;
	[HideInInspector]
	public float AllowedGroundDistance;
	[HideInInspector]
	public bool AimingOnElevation;
	public float StartDistance;


	/// <summary>
	/// Reused each frame: RH1 is the aim ray, RH2 the ground below the ball, RH3 the ground below
	/// OutputVector, and RH4 the reflection ray.
	/// </summary>
	RaycastHit RH1;
	RaycastHit RH2;
	RaycastHit RH3;
	RaycastHit RH4;

	public GuidedLine_Status guidedLineStatus;


	[Header ("Otheres")]
	public Image ArrowGismoz;
	public float MinForce = 1f;
	public float MaxForce = 25f;
	/// <summary>
	/// Set to MaxForce minus MinForce at each shot; with the defaults 25 and 1 it is 24.
	/// </summary>
	float BasePower;

	public float ReflectionLength = 1f;
	public float GuidedLineMax = 7f;
	public float GuidedLineMin = 3f;

	public GameObject ExtraShotsPrompt;

	public Blocking_Prevention BPr;

	public ForceMode FM;


	public Slider SliderLeft;
	public Slider SliderRight;

	[Header ("Swipe Controls")]
	public float LerpSpeed;
	public float MinSwipeH;
	public float MinSwipeV;
	public bool IsAllowedVerticalSwipe;
	public Vector3 SwipeStartPos, SwipeCurrentPos;
	public float SwipeDistanceH;
	public float SwipeDistanceV;
	public float SwipeDistanceHMax;
	public float SwipeDistanceVMax;
	public bool isSwipeArea;
	public Vector3 SwipeTargetPos;
	public Camera SwipeCamera;


	public Image ImPower_Left;
	public Image ImPower_Right;

	public GameObject ButtonsHorizontal;
	public GameObject ButtonsVertical;

	public CanvasGroup SliderLeftCG;
	public CanvasGroup SliderRightCG;
	public Image SliderLeftGlow;
	public Image SliderRightGlow;

	public AnimationCurve PowerCurve;
	public float GivenValue;
	public float CurveValue;

	public float Vel;

	public Text T_SliderLeft;
	public Text T_SliderRight;
	public bool ShowText;

	public int CurrentZoom;
	public float ZoomSpeed_FOV;
	public float ZoomSpeed_Arrow;
	public bool IsZoomingStarted;

	public float TargetFOV;
	public float FOV_x1;
	public float FOV_x2;
	public float FOV_x3;

	public float TargetScale;
	public float Scale_x1;
	public float Scale_x2;
	public float Scale_x3;

	public Text T_Zoom;
	public Text T_Zoom_Mp;


	public Instruction_Manager IM;

	public int GameMode;


	public bool isGoldenBall;
	public Powerup_Jump_InUse PJI;
	public Powerup_Stop_InUse PSI;
	/// <summary>
	/// Counts up while the touch area is held; a release within MaxClickDuraton counts as a tap for
	/// the jump and stop powerups.
	/// </summary>
	public float ClickTimer;
	public bool StartTimer;
	public float MaxClickDuraton;




	/// <summary>
	/// Touch count when the swipe began; the last touch at that moment is the one followed.
	/// </summary>
	int SwipeTouchCount;


	public RecordBot_GamePlay RBGP;

	public Camera MainCam;
	public Slider S_Visible_1;
	public Slider S_Visible_2;


	public SmartCamera SMc;


	void Start () {
		Input.multiTouchEnabled = true;

		IM = GetComponent<Instruction_Manager>();
		GameMode = PlayerPrefs.GetInt("GameMode", 0);


		// Vertical aiming by swipe is unlocked only for levels above 2.
		if(PlayerPrefs.GetInt("Selected_Level", 0) > 2){
			IsAllowedVerticalSwipe = true;
		}
		else{
			IsAllowedVerticalSwipe = false;
		}


		ContinueAfterFail = false;
		GameObject hitSoundObj = Instantiate(Audio_Hit, Vector3.zero, Quaternion.identity);
		Hit_Sound = hitSoundObj.GetComponent<AudioSource>();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Power_Parent.SetActive(false);
		// The resting position is first stored one second after start.
		Invoke("Get_Last_Position", 1f);

		// InputType defaults to 1 (swipe); any other stored value selects neither mode here.
		if(PlayerPrefs.GetInt("InputType", 1) == 0){
			SetInput_Buttons();
		}
		else if(PlayerPrefs.GetInt("InputType", 1) == 1){
			SetInput_Swipe();
		}
		// The guided line starts hidden, in HideEntireSystem state.
		DisablePredctionLine();

		Rotation_Sensitivity = PlayerPrefs.GetInt("InputSensitivity", 50);

		// SC must be fetched here, because Update toggles SC.enabled every frame.
		SC = OutputVector.GetComponent<SphereCollider>();

		SliderLeft.value = 0f;
		SliderRight.value = 0f;

		T_Zoom.text = "x1";
		T_Zoom_Mp.text = "x1";

		Image_Power.fillAmount = 0f;
		ShowText = true;

		// Other levels apply the saved zoom after 0.1 s and leave IsZoomingStarted off until
		// EnableCamZoom; level 1 starts animating at once.
		if(PlayerPrefs.GetInt("Selected_Level", 1) != 1){
			Invoke("CheckZoomInStart", 0.1f);
		}
		else{
			IsZoomingStarted = true;
			CheckZoomInStart();
		}
	}

	/// <summary>
	/// Restores the saved zoom (default 1); on level 1 the FOV jumps straight to the target instead
	/// of easing toward it.
	/// </summary>
	void CheckZoomInStart(){
		CurrentZoom = PlayerPrefs.GetInt("ZoomLevel", 1);
		ApplyZoom();
		
		if(PlayerPrefs.GetInt("Selected_Level", 1) == 1){
			MainCam.fieldOfView = TargetFOV;
		}
	}


	/// <summary>
	/// Pointer-down. In swipe mode the start point is taken in SwipeCamera world space, from the
	/// mouse in the Windows editor or otherwise from the newest touch. SwipeTargetPos starts at
	/// that point, so nothing turns until the finger moves. The tap timer restarts and the smart
	/// camera stops in every mode.
	/// </summary>
	public void TouchAreaIn(){
		if(PlayerPrefs.GetInt("InputType", 1) == 1){
			if(Application.platform == RuntimePlatform.WindowsEditor){
				SwipeStartPos = SwipeCamera.ScreenToWorldPoint(Input.mousePosition);
			}
			else{
				SwipeTouchCount = Input.touchCount;
				if(SwipeTouchCount > 0){
					SwipeStartPos = SwipeCamera.ScreenToWorldPoint(Input.GetTouch(SwipeTouchCount - 1).position);
				}
			}
			SwipeTargetPos = SwipeStartPos;
			isSwipeArea = true;
			CheckForTimer();
		}

		ClickTimer = 0f;
		StartTimer = true;

		if(SMc){
			SMc.StopSmartCamera();
		}
	}


	/// <summary>
	/// Resetting both swipe positions to the start point makes the offset zero, so rotation stops.
	/// </summary>
	public void TouchAreaOut(){
		if(PlayerPrefs.GetInt("InputType", 1) == 1){
			isSwipeArea = false;
			SwipeCurrentPos = SwipeStartPos;
			SwipeTargetPos = SwipeCurrentPos;
		}

		StartTimer = false;

		// A press no longer than MaxClickDuraton is treated as a tap.
		if(ClickTimer <= MaxClickDuraton){
			PJI.CheckForJump();
			PSI.CheckForStop();
		}
	}

	/// <summary>
	/// Skipped when Ball is unassigned.
	/// </summary>
	void Get_Last_Position () {
		if(Ball){
		Last_Position = Ball.position;
		}
	}
	/// <summary>
	/// These handlers only set flags that Update reads; the release handlers also call
	/// CheckForTimer to start the timed-mode clock.
	/// </summary>
	public void MakeUp_True () {
		isUp = true;
	}
	public void MakeUp_False () {
		CheckForTimer();
		isUp = false;
	}
	public void MakeDown_True () {
		isDown = true;
	}
	public void MakeDown_False () {
		CheckForTimer();
		isDown = false;
	}

	/// <summary>
	/// The vertical buttons appear only past level 2, matching the vertical swipe unlock in Start.
	/// </summary>
	public void SetInput_Buttons(){
		inputType = Input_Type.Buttons;
		ButtonsHorizontal.SetActive(true);
		if(PlayerPrefs.GetInt("Selected_Level", 0) > 2){
			ButtonsVertical.SetActive(true);
		}
		else{
			ButtonsVertical.SetActive(false);
		}
		PlayerPrefs.SetInt("InputType", 0);
		PlayerPrefs.Save();
		isSwipeArea = false;
	}
	public void SetInput_Swipe(){
		inputType = Input_Type.Swipe;
		ButtonsHorizontal.SetActive(false);
		ButtonsVertical.SetActive(false);
		SwipeArea.SetActive(true);
		PlayerPrefs.SetInt("InputType", 1);
		PlayerPrefs.Save();
	}


	public void CheckForInsrutionsAfterPause(){
		if(!IM.isInstructionShowing && PlayerPrefs.GetInt("GameType", 0) == 0){
			IM.CheckForInstructions();
		}
	}

	/// <summary>
	/// Cycles the zoom 1→2→3→1. Any other value is left unchanged, but ApplyZoom still saves it.
	/// </summary>
	public void SwapZoom()
	{
		CheckForTimer();

		if(CurrentZoom == 3){
			CurrentZoom = 1;

			AnalyticsManager.LogEvent_GA("Button_Clicks", "Camera_Zoom", "x1");
		}
		else if(CurrentZoom == 1){
			CurrentZoom = 2;

			AnalyticsManager.LogEvent_GA("Button_Clicks", "Camera_Zoom", "x2");
		}
		else if(CurrentZoom == 2){
			CurrentZoom = 3;

			AnalyticsManager.LogEvent_GA("Button_Clicks", "Camera_Zoom", "x3");
		}
		
		ApplyZoom();
	}



	/// <summary>
	/// Sets targets only; Update eases toward them once IsZoomingStarted is true. Values outside
	/// 1–3 leave the targets unchanged.
	/// </summary>
	void ApplyZoom(){

		if(CurrentZoom == 1){
			TargetFOV = FOV_x1;
			TargetScale = Scale_x1;

			T_Zoom.text = "x1";
			T_Zoom_Mp.text = "x1";
		}
		else if(CurrentZoom == 2){
			TargetFOV = FOV_x2;
			TargetScale = Scale_x2;

			T_Zoom.text = "x2";
			T_Zoom_Mp.text = "x2";
		}
		else if(CurrentZoom == 3){
			TargetFOV = FOV_x3;
			TargetScale = Scale_x3;

			T_Zoom.text = "x3";
			T_Zoom_Mp.text = "x3";
		}

		PlayerPrefs.SetInt("ZoomLevel", CurrentZoom);
		PlayerPrefs.Save();
	}


	public void EnableCamZoom(){
		Invoke("ZoomNow", 0f);
	}


	void ZoomNow()
	{
		IsZoomingStarted = true;
	}

	/// <summary>
	/// In GameMode 1 the first input before completion, outside instructions, starts the UI_Manager
	/// clock.
	/// </summary>
	public void CheckForTimer(){
		if(GameMode == 1 && !IsCompleted && !IM.isInstructionShowing){
			UM.StartTime = true;
		}
	}


	void Update () {
		// Accumulation stops once the limit is passed, since only exceeding it matters.
		if(StartTimer && ClickTimer <= MaxClickDuraton){
			ClickTimer += Time.deltaTime;
		}


		// MoveTowards caps the change per frame; for example, ZoomSpeed_FOV 30 at 60 fps moves the
		// FOV 0.5 degrees per frame.
		if(IsZoomingStarted){
			if(MainCam.fieldOfView != TargetFOV){

				MainCam.fieldOfView = Mathf.MoveTowards(MainCam.fieldOfView, TargetFOV, ZoomSpeed_FOV * Time.deltaTime);


			}

			if(ArrowGismoz.transform.localScale != Vector3.one * TargetScale){

				ArrowGismoz.transform.localScale = Vector3.MoveTowards(ArrowGismoz.transform.localScale, Vector3.one * TargetScale, ZoomSpeed_Arrow * Time.deltaTime);
			}
		}


		if(Ball && BallR){
			Vector3 followerEuler = Ball_Follower.eulerAngles;

			CurveValue = PowerCurve.Evaluate(GivenValue);
			Vel = BallR.velocity.magnitude;

			// Pitch eases toward ±UpAngle and stops there. Yaw turns at 0.6 × sensitivity degrees
			// per second, so a sensitivity of 50 gives 30°/s.
			if(inputType == Input_Type.Buttons){
				if(isUp){
					followerEuler.x = Mathf.MoveTowardsAngle(followerEuler.x, UpAngle, UpSpeed * Time.deltaTime);
				}
				else if(isDown){
					followerEuler.x = Mathf.MoveTowardsAngle(followerEuler.x, -UpAngle, UpSpeed * Time.deltaTime);
				}

				if(isRight){
					followerEuler.y += Rotation_Sensitivity * Time.deltaTime * 0.6f;
				}
				else if(isLeft){
					followerEuler.y -= Rotation_Sensitivity * Time.deltaTime * 0.6f;
				}
			}
			else if(inputType == Input_Type.Swipe && isSwipeArea){
				if(Application.platform == RuntimePlatform.WindowsEditor){
					SwipeCurrentPos = SwipeCamera.ScreenToWorldPoint(Input.mousePosition);
				}
				else{
					if(Input.touchCount > 0){
						// When fingers lift mid-swipe the touch count drops, so the last touch left
						// is read; with no touch left this branch is not reached because
						// touchCount is 0.
						if(Input.touchCount < SwipeTouchCount){
							SwipeCurrentPos = SwipeCamera.ScreenToWorldPoint(Input.GetTouch(Input.touchCount - 1).position);
						}
						else{
							SwipeCurrentPos = SwipeCamera.ScreenToWorldPoint(Input.GetTouch(SwipeTouchCount - 1).position);
						}
					}
				}


				// SwipeTargetPos trails the finger with a step proportional to the last frame's
				// gap, so the gap shrinks roughly exponentially. With LerpSpeed 5, a gap of 0.4
				// and dt 0.02, the step is 0.04.
				if(SwipeDistanceH > 0){
					SwipeTargetPos.x = Mathf.MoveTowards(SwipeTargetPos.x, SwipeCurrentPos.x, LerpSpeed * Time.deltaTime * SwipeDistanceH);
				}
				else{
					SwipeTargetPos.x = Mathf.MoveTowards(SwipeTargetPos.x, SwipeCurrentPos.x, LerpSpeed * Time.deltaTime * -SwipeDistanceH);
				}


				// The gap is recomputed after the step and clamped to ±SwipeDistanceHMax. It
				// drives both the yaw and the next frame's catch-up speed.
				SwipeDistanceH = SwipeCurrentPos.x - SwipeTargetPos.x;


				if(SwipeDistanceH > SwipeDistanceHMax){
					SwipeDistanceH = SwipeDistanceHMax;
				}
				else if(SwipeDistanceH < -SwipeDistanceHMax){
					SwipeDistanceH = -SwipeDistanceHMax;
				}


				

				

					// MinSwipeH is a dead zone. Beyond it the yaw rate scales with the gap;
					// sensitivity 50 and a gap of 0.2 turn the ball at 3°/s.
					if(SwipeDistanceH > MinSwipeH){	
						followerEuler.y += Rotation_Sensitivity * Time.deltaTime * SwipeDistanceH * 0.3f;
					}
					else if(SwipeDistanceH < -MinSwipeH){
						followerEuler.y -= Rotation_Sensitivity * Time.deltaTime * -SwipeDistanceH * 0.3f;
					}

					// Unlike the horizontal path, the vertical gap is taken before the step. A
					// positive gap pitches toward -UpAngle, the opposite of the Up button.
					if(IsAllowedVerticalSwipe){

						SwipeDistanceV = SwipeCurrentPos.y - SwipeTargetPos.y;

						if(SwipeDistanceV > 0){
							SwipeTargetPos.y = Mathf.MoveTowards(SwipeTargetPos.y, SwipeCurrentPos.y, LerpSpeed * Time.deltaTime * SwipeDistanceV);
						}
						else{
							SwipeTargetPos.y = Mathf.MoveTowards(SwipeTargetPos.y, SwipeCurrentPos.y, LerpSpeed * Time.deltaTime * -SwipeDistanceV);
						}
						


						if(SwipeDistanceV > SwipeDistanceVMax){
							SwipeDistanceV = SwipeDistanceVMax;
						}
						else if(SwipeDistanceV < -SwipeDistanceVMax){
							SwipeDistanceV = -SwipeDistanceVMax;
						}

						

						if(SwipeDistanceV > MinSwipeV){
							followerEuler.x = Mathf.MoveTowardsAngle(followerEuler.x, -UpAngle, UpSpeed * Time.deltaTime * SwipeDistanceV * 0.3f);
						}
						else if(SwipeDistanceV < -MinSwipeV){
							followerEuler.x = Mathf.MoveTowardsAngle(followerEuler.x, UpAngle, UpSpeed * Time.deltaTime * -SwipeDistanceV * 0.3f);
						}
					}
			}

			// Writing the vector back once applies both axes together.
			Ball_Follower.eulerAngles = followerEuler;

			if(BallR.IsSleeping()){
				if(isPredctionLine && !IsCompleted){
					ControlPredctionLine();
				}

				
				// Runs once on the first sleeping frame after a shot.
				if(Do_Check){
					// If no shots remain when the ball comes to rest, the level fails.
					if(UM.Shots_Left <= 0 && !IsCompleted){
						IsCompleted = true;
						UM.Open_Panel_Level_Failed(1, true);
					}



					Get_Last_Position();
					Do_Check = false;

					if(RBGP && !IsCompleted){
						RBGP.StopRecordingShot();
					}
					
					// The extra-shots prompt needs exactly two shots left, GameType 0, no earlier
					// continue, and a loaded rewarded video.
					if(UM.Shots_Left == 2 && !ContinueAfterFail && !IsCompleted && PlayerPrefs.GetInt("GameType", 0) == 0 && Ad_Rewarded.instance.rewardBasedVideo_2_Shots != null && Ad_Rewarded.instance.rewardBasedVideo_2_Shots.IsLoaded()){
						AnalyticsManager.LogEvent_GA("Popups", "Only_2_Shots_Left", "Shown");
						ExtraShotsPrompt.SetActive(true);
					}
					if(!IsCompleted){
						Enable_Transparency();
					}

					// The smart camera resumes only while neither turn button is held.
					if(SMc && !isLeft && !isRight){
						SMc.StartSmartCamera();
					}
				}
				// Sliders are restored on every resting frame.
				SliderLeftCG.alpha = 1f;
				SliderRightCG.alpha = 1f;
				SliderLeftCG.interactable = true;
				SliderRightCG.interactable = true;
				SliderLeft.interactable = true;
				SliderRight.interactable = true;

				ShowText = true;



				// The arrow is shown only when the prediction line is off, since the line replaces
				// it.
				if(!isPredctionLine && !IsCompleted){
					Color arrowAlpha = ArrowGismoz.color;
					arrowAlpha.a = 1f;
					ArrowGismoz.color = arrowAlpha;
				}
			}
			else{
				// While the ball moves, the sliders are dimmed and the active one drains at 5 per
				// second, from 1 to 0 in 0.2 s.
				DisableSliders();

				Color arrowAlpha = ArrowGismoz.color;
				arrowAlpha.a = 0f;
				ArrowGismoz.color = arrowAlpha;

				if(PlayerPrefs.GetInt("ControlSide", 0) == 0){
					SliderLeft.value = Mathf.MoveTowards(SliderLeft.value, 0f, 5f * Time.deltaTime);
				}
				else{
					SliderRight.value = Mathf.MoveTowards(SliderRight.value, 0f, 5f * Time.deltaTime);
				}
			}
		}


		// Shows PowerCurve of the fill × 100, truncated; a single digit gets a leading zero, so 7
		// becomes "07".
		if(ShowText){
			T_SliderLeft.text = ((int)(PowerCurve.Evaluate(Image_Power.fillAmount)*100f)).ToString();
			T_SliderRight.text = ((int)(PowerCurve.Evaluate(Image_Power.fillAmount)*100f)).ToString();

			if(T_SliderLeft.text.Length == 1){
				T_SliderLeft.text = "0" + ((int)(PowerCurve.Evaluate(Image_Power.fillAmount)*100f)).ToString();
				T_SliderRight.text = "0" + ((int)(PowerCurve.Evaluate(Image_Power.fillAmount)*100f)).ToString();
			}
		}


		// ShowLine shows the line and marker with the collider off; HideLineOnly keeps the marker
		// with the collider on; HideEntireSystem hides both.
		if(isPredctionLine){
			if(guidedLineStatus == GuidedLine_Status.ShowLine){
				LR.gameObject.SetActive(true);
				OutputVector.gameObject.SetActive(true);

				SC.enabled = false;
			}
			else if(guidedLineStatus == GuidedLine_Status.HideLineOnly){
				OutputVector.gameObject.SetActive(true);
				SC.enabled = true;
				LR.gameObject.SetActive(false);
			}
			else if(guidedLineStatus == GuidedLine_Status.HideEntireSystem){
				LR.gameObject.SetActive(false);
				OutputVector.gameObject.SetActive(false);
				SC.enabled = false;
			}

			
		}
		// Also enforced when the prediction line is off.
		if(guidedLineStatus == GuidedLine_Status.HideEntireSystem){
			LR.gameObject.SetActive(false);
			OutputVector.gameObject.SetActive(false);

			SC.enabled = false;
		}
	}


	/// <summary>
	/// The 0.05 threshold ignores near-zero power. Sliders are disabled either way, and again 0.1 s
	/// later.
	/// </summary>
	public void On_Shoot_Click () {
		CheckForTimer();
		if(BallR && BallR.IsSleeping()){
			if(PlayerPrefs.GetInt("ControlSide", 0) == 0){
				if(SliderLeft.value > 0.05f){
					Shoot_Ball();
				}
			}
			else{
				if(SliderRight.value > 0.05f){
					Shoot_Ball();
				}
			}
			DisableSliders();
			Invoke("DisableSliders", 0.1f);
		}
	}

	void DisableSliders(){
		SliderLeft.interactable = false;
		SliderRight.interactable = false;
		SliderLeftCG.alpha = 0.6f;
		SliderRightCG.alpha = 0.6f;
		SliderLeftCG.interactable = false;
		SliderRightCG.interactable = false;
	}

	/// <summary>
	/// Image_Power mirrors the active slider; Shoot_Ball reads the power from that fill.
	/// </summary>
	public void OnSliderChange(){
		if(PlayerPrefs.GetInt("ControlSide", 0) == 0){
			Image_Power.fillAmount = SliderLeft.value;
		}
		else{
			Image_Power.fillAmount = SliderRight.value;
		}
		
	}

	void Shoot_Ball () {
		if(RBGP){
			RBGP.StartRecordShot();
		}

		if(BallR){
			BallR.GetComponent<Ball_Fall_Control>().CheckForMinHeight();
		}

		PJI.AllowJumpAgain();
		PSI.AllowedStop = true;
		{
			Color arrowAlpha = ArrowGismoz.color;
			arrowAlpha.a = 0f;
			ArrowGismoz.color = arrowAlpha;
			ShowText = false;
		}
		
		// An unset AudioVolume key reads as 0.
		Hit_Sound.volume = PlayerPrefs.GetFloat("AudioVolume");
		Hit_Sound.Play();

		Power_Parent.SetActive(false);
		Shoot_Count = 0;
		

		Do_Check = true;
		Disable_Transparency();
		// Only level mode with GameType 0 counts shots.
		if(GameMode == 0  && PlayerPrefs.GetInt("GameType", 0) == 0){
			UM.Shots_Left--;
			UM.ShotsRequired++;
		}

		if(PlayerPrefs.GetInt("Instructions_Shoot", 0) == 0){
			IM.OnClick_Shoot();
		}

		BasePower = MaxForce - MinForce;

		// Force = MinForce + BasePower × curve(fill). With the defaults and a curve value of 0.5
		// that is 1 + 24 × 0.5 = 13, applied along BallVector.forward in mode FM.
		BallR.AddForce(BallVector.forward*(MinForce + BasePower*PowerCurve.Evaluate(Image_Power.fillAmount)), FM);
		BallR.angularVelocity = OutputVector.forward;
		

		// The display sliders keep showing the power that was used.
		if(PlayerPrefs.GetInt("ControlSide", 0) == 0){
			S_Visible_1.gameObject.SetActive(true);
			S_Visible_2.gameObject.SetActive(true);

			S_Visible_1.value = SliderLeft.value;
			S_Visible_2.value = SliderLeft.value;
		}
		else{
			S_Visible_1.gameObject.SetActive(true);
			S_Visible_2.gameObject.SetActive(true);

			S_Visible_2.value = SliderRight.value;
			S_Visible_1.value = SliderRight.value;
		}


		if(SMc && !isLeft && !isRight){
			SMc.StartSmartCamera();
		}

		// After a shot the line is hidden; the marker is hidden too when aiming at higher ground.
		if(isPredctionLine){
			if(AimingOnElevation){
				guidedLineStatus = GuidedLine_Status.HideEntireSystem;
			}
			else{
				guidedLineStatus = GuidedLine_Status.HideLineOnly;
			}
		}
	}

	/// <summary>
	/// Pressing a turn button stops the smart camera; Update restarts it at rest.
	/// </summary>
	public void RightPressed(){
		isRight = true;

		if(SMc){
			SMc.StopSmartCamera();
		}
	}
	public void RightReleased(){
		isRight = false;
		CheckForTimer();
	}


	public void LeftPressed(){
		isLeft = true;

		if(SMc){
			SMc.StopSmartCamera();
		}
	}
	public void LeftReleased(){
		isLeft = false;
		CheckForTimer();
	}


	/// <summary>
	/// Hides the arrow because the line takes its place.
	/// </summary>
	public void EnablePredctinoLine () {
		isPredctionLine = true;

		Color arrowAlpha = ArrowGismoz.color;
		arrowAlpha.a = 0f;
		ArrowGismoz.color = arrowAlpha;
	}

	public void DisablePredctionLine () {
		isPredctionLine = false;
		guidedLineStatus = GuidedLine_Status.HideEntireSystem;
	}

	void ControlPredctionLine()
	{
		if(BallR.IsSleeping()){

			guidedLineStatus = GuidedLine_Status.ShowLine;


		// Casts along the aim up to GuidedLineMax against the given layer mask.
		if(Physics.Raycast(BallVector.position, BallVector.forward, out RH1, GuidedLineMax, 512)){
			Vector3 reflected = Vector3.Reflect(BallVector.forward, RH1.normal);


			// Turns the reflected direction into a yaw. Reflecting along +z gives Atan2 = 90 and
			// ReflY = 0; along +x it gives ReflY = 90.
			ReflY = 90f - Mathf.Atan2(reflected.z, reflected.x)*Mathf.Rad2Deg;

			// HitDetector is moved and turned toward the ball before HitBallPosition is read for
			// OutputVector.
			HitDetector.position = RH1.point;
			HitDetector.LookAt(BallVector);


			OutputVector.position = HitBallPosition.position;
			OutputVector.eulerAngles = new Vector3(0f, ReflY, 0f);


			// The line starts StartDistance in front of the ball.
			LR.SetPosition(0, (BallVector.position + StartDistance*BallVector.forward));
			LR.SetPosition(1, OutputVector.position);


			// Ground distance below the ball minus a small margin. If no ground is within 1 unit,
			// the previous value stays.
			if(Physics.Raycast(BallVector.position, Vector3.down, out RH2, 1f)){
				AllowedGroundDistance = RH2.distance - 0.001f;
			}


			// Ground closer below the marker than below the ball means higher ground, which makes
			// Shoot_Ball hide the whole system.
			if(Physics.Raycast(OutputVector.position, Vector3.down, out RH3, 1f)){
				if(RH3.distance < AllowedGroundDistance){
					AimingOnElevation = true;
				}
				else{
					AimingOnElevation = false;
				}
			}


			// The reflection segment ends at the first obstacle, or otherwise ReflectionLength
			// along EndVector's parent z axis.
			if(Physics.Raycast(OutputVector.position, OutputVector.forward, out RH4, ReflectionLength)){
				EndVector.position = RH4.point;
			}
			else{
				EndVector.localPosition = new Vector3(0f, 0f, ReflectionLength);
			}

			LR.SetPosition(2, EndVector.position);
		}
		else{
			// Vector3.zero × 1000 is still zero, so the marker goes to the origin. The line
			// becomes straight and GuidedLineMin long, with the last two points equal.
			OutputVector.position = Vector3.zero * 1000f;

			LR.SetPosition(0, BallVector.position);
			LR.SetPosition(1, BallVector.position + BallVector.forward * GuidedLineMin);
			LR.SetPosition(2, BallVector.position + BallVector.forward * GuidedLineMin);
		}
		}
	}



	/// <summary>
	/// BPr is active while the ball rests and inactive during a shot.
	/// </summary>
	void Enable_Transparency () {
		BPr.IsActive = true;
	}
	void Disable_Transparency () {
		BPr.IsActive = false;
	}
}
