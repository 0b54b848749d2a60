/*
 * Runs the level intro. Awake shows a black overlay, hides the arrow and zeroes the camera's local
 * pose, and a scheduled call widens the view on every level except 1. Set_Camera_Back ends the
 * intro: it shows the in-game UI, starts either the swipe tutorial or normal play, attaches the
 * camera to Target, and schedules the overlay fade and blocking prevention.
 */
using UnityEngine;
using UnityEngine.UI;

public class Camera_Animation : MonoBehaviour
{
    private bool Start_Anim;
    public Transform Target;
    private float Speed_Rotation = 3.4f;
    private float Speed_Movement = 3.4f;
    private float FOV_Max = 60;
    private float FOV_Min = 48;
    public GameObject Arrow;

    public Blocking_Prevention BPr;
    public Input_Control IC;

    public Image iBlack;
    public float FadeStartSpeed;
    public float FadeEndSpeed;

    public Color ColOpeq;
    public Color ColTrans;
    public Color ColTarget;
    float FadeSpeed;

    public bool isFadeStarted;

    public Camera MainCam;
    public UI_Manager UM;

	void Awake ()
    {
        iBlack.gameObject.SetActive(true);
        Arrow.SetActive(false);
        MainCam.transform.localPosition = Vector3.zero;
        MainCam.transform.localEulerAngles = Vector3.zero;
        Invoke("Start_Path", 0);
    }

    void Start_Path()
    {
        if (PlayerPrefs.GetInt("Selected_Level", 1) != 1)
        {
            MainCam.fieldOfView = FOV_Max;
        }
    }

    void Update()
    {
        if (isFadeStarted)
        {
            if (iBlack)
            {
                // Each frame Lerp covers FadeSpeed times the frame time of the remaining gap, so
                // the colour nears its target with no fixed end time.
                iBlack.color = Color.Lerp(iBlack.color, ColTarget, FadeSpeed * Time.deltaTime);
            }
        }
    }

    public void Set_Camera_Back()
    {
		Enable_Fade_In ();
        Arrow.SetActive(true);
        GetComponent<UI_Manager>().Panel_In_Game_UI.SetActive(true);
        GetComponent<UI_Manager>().Panel_Gizmos.SetActive(true);

        // The swipe tutorial shows only for game type 0 while FirstControls is unset; every other
        // case starts normal gameplay.
        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            if (PlayerPrefs.GetInt("FirstControls", 0) == 0)
            {
                UM.SetFirst_SwipeControls();
            }
            else
            {
                GetComponent<Instruction_Manager>().EnableNormalGamePlay();
            }
        }
        else
        {
            GetComponent<Instruction_Manager>().EnableNormalGamePlay();
        }
        MainCam.transform.SetParent(Target);
        MainCam.transform.localPosition = Vector3.zero;
        MainCam.transform.localEulerAngles = Vector3.zero;
        Start_Anim = false;

        Invoke("Enable_Blockage_Prevention", 1);
    }

	public void Enable_Fade_In(){
        GetComponent<Input_Control>().EnableCamZoom();
        // Fade-out begins 0.4 s after this call.
        Invoke("Enable_Fade_Out", 0.4f);
	}

    void Enable_Fade_Out(){
        isFadeStarted = true;
        ColTarget = ColTrans;
        FadeSpeed = FadeEndSpeed;

        // One second later the overlay is hidden and this component disabled, whatever colour the
        // lerp has reached.
        Invoke("DisableFadeSection",1);
    }

    void DisableFadeSection()
    {
        isFadeStarted = false;
        iBlack.gameObject.SetActive(false);
        this.enabled = false;
    }
		
	void Enable_Blockage_Prevention()
	{
        BPr.IsActive = true;
    }
}
