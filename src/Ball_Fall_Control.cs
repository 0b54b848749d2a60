/*
 * Watches the ball's height and resets it after a fall. While started, not completed and not
 * kinematic, dropping to MinHeight counts a fall, plays a sound, reports an achievement and moves
 * the ball to Input_Control's Last_Position. Physics returns 0.1 s later, and the trail 0.3 s
 * after that.
 */
using UnityEngine;

public class Ball_Fall_Control : MonoBehaviour
{
    public TrailRenderer TR;
    public float MinHeight;
    public bool isStarted;
    public Input_Control IC;
    public UI_Manager UM;
    public Rigidbody RB;
    public AchievementHolder AH;

    void Start ()
    {
        RB = GetComponent<Rigidbody>();
        
        // In a multiplayer match that is already playing, watching starts at once without waiting
        // for StartNow.
        PhotonMultiplayerManager PMM = FindObjectOfType<PhotonMultiplayerManager>();
        if (PMM)
        {
            if (PMM.Status == PhotonMultiplayerManager.MultiplayerStatus.Playing)
            {
                isStarted = true;
            }
        }

    }

    public void CheckForMinHeight()
    {
        if (!isStarted)
        {
            isStarted = true;
        }

        // Zero means no threshold is set yet, so it is read from the Fall_Detector object.
        if (MinHeight == 0)
        {
            MinHeight = GameObject.FindWithTag("Fall_Detector").transform.position.y;
        }
    }


    public void StartNow()
    {
        isStarted = true;
    }

    void Update ()
    {
        if (isStarted)
        {
            if (!IC.IsCompleted)
            {
                if (!RB.isKinematic)
                {
                    if (transform.position.y <= MinHeight)
                    {
                        isStarted = false;
                        OnBallFall();
                    }
                }
            }
        }
    }

    void OnBallFall()
    {
        OnSendBack();



        if ( UM )
        {
            UM.TotalFalls++;
        }

        // Volume comes from the saved AudioVolume setting, which is 0 if none is stored.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("AudioVolume");
        GetComponent<AudioSource>().Play();

        if (TR )
        {
            TR.enabled = false;
        }

        if ( AH )
        {
            AH.AM.SubmitAchievement_BallFall_Incremental();
        }
        else
        {
            // Without an assigned holder, one is looked up on the main camera and kept for later
            // falls.
            AH = Camera.main.GetComponent<AchievementHolder>();
            if (AH)
            {
                AH.AM.SubmitAchievement_BallFall_Incremental();
            }
        }

    }



    void OnSendBack()
    {
        // Update skips a kinematic ball, so no second fall fires while it is moved back, even
        // though isStarted is set again below.
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = GameObject.FindWithTag("Cam_UI").GetComponent<Input_Control>().Last_Position;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        isStarted = true;
        Invoke("Enable_Physics", 0.1f);
    }


    void Enable_Physics()
    {
        Invoke("Enable_Trail", 0.3f);
        GetComponent<Rigidbody>().isKinematic = false;
    }
                   
    void Enable_Trail()
    {
        if ( TR )
        {
            TR.enabled = true;
        }
    }

}
