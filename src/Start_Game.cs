/*
 * Places a ball at the level's start point, turns the ball follower to match, and moves the flags
 * and free camera onto that point. In an online game (GameType 1) the ball shifts 0.25 left for
 * the master and 0.25 right otherwise. Its first sync position is then recorded, the local skin is
 * sent to the other players by RPC, and syncing starts a second later. A non-bot ball also sets
 * Input_Control's last position and gets the chosen skins.
 */
using UnityEngine;

public class Start_Game : MonoBehaviour {

	public GameObject Ball;
	public Transform Start_Pos;
    public Transform Ball_Follower;
    
    public Transform FlagsHolder;
    public Transform FreeCamTransform;

    public PhysicMaterial PM;

    public GameObject MagnetPrefab;

    public ChatManager CM;

    int SelectedBall;

    public Renderer R1;

    public Skins_Container SC;
    public Cloth C;

    public void SetPlayerBallPosition(GameObject B,bool isBotBall=false)
	{
        Ball = B;

        if (!Start_Pos)
        {
            // Falls back to a scene object named "startposition" when no start point is assigned.
            Start_Pos = GameObject.Find("startposition").transform;
        }

        // After detaching, the ball no longer follows a parent, such as the camera that
        // Prepare_Replay parents it to.
        Ball.transform.SetParent(null);

        Ball.transform.position = Start_Pos.position;
        Ball.transform.eulerAngles = Start_Pos.eulerAngles;

        Ball_Follower.eulerAngles = Start_Pos.eulerAngles;

        FlagsHolder.position = Start_Pos.position;
        FlagsHolder.eulerAngles = Start_Pos.eulerAngles;

        FreeCamTransform.position = Start_Pos.position;
        FreeCamTransform.eulerAngles = Start_Pos.eulerAngles;

        Ball.transform.position = Start_Pos.position;

        if (PlayerPrefs.GetInt("GameType",0) == 1) //online game
        {
            //ball start position
            Vector3 StartPos = Ball.transform.position;
            if (CM.PMM.isMaster)
            {
                StartPos.x -= 0.25f;
            }
            else
            {
                StartPos.x += 0.25f;
            }
            Ball.transform.position = StartPos;

            Ball.GetComponent<SyncBall>().SetFirstPos();
            if (!isBotBall)
            {
                SyncSkinsAmongPlayers();
            }
            Invoke("EnableBallSyncing", 1);

        }


        //following ball set to start position
        if(!isBotBall)
        {
            FindObjectOfType<Input_Control>().Last_Position = Ball.transform.position;
            SetBallSkin();
        }
    }

    void EnableBallSyncing()
    {
        SyncBall.isStarted = true;
    }

    void SetBallSkin()
    {
        // Writing to sharedMaterial changes the material asset itself, so every renderer that uses
        // it shows the new track texture.
        R1.sharedMaterial.mainTexture = SC.TexturesTrack[PlayerPrefs.GetInt("Selected_Track", 0)];
        // Selected_Ball is 1-based, hence the -1 below: a value of 3 uses meshType[2] and
        // TexturesBall[2].
        SelectedBall = PlayerPrefs.GetInt("Selected_Ball", 1);

        if(SC.meshType[SelectedBall-1] == Skins_Container.MeshType.MeshGolf)
        {
            Ball.GetComponent<MeshFilter>().mesh = SC.MeshGolf;
        }
        else
        {
            Ball.GetComponent<MeshFilter>().mesh = SC.MeshSports;
        }



        Ball.GetComponent<Renderer>().material.mainTexture = SC.TexturesBall[SelectedBall-1];
        
        // The trail stays off for one second, then EnableTail turns it back on.
        Ball_Follower.GetComponent<TrailRenderer>().enabled = false;
        Invoke("EnableTail", 1);
    }

    public void SyncSkinsAmongPlayers()
    {
        // Sends the zero-based skin index to every other client; for example, Selected_Ball 1
        // sends 0.
        GetComponent<PhotonView>().RPC("ApplySkinToOpponentBall", PhotonTargets.Others, ( PlayerPrefs.GetInt("Selected_Ball", 1) - 1));
    }

    [PunRPC]
    void ApplySkinToOpponentBall(int SkinNumber)
    {
        PlayerPrefs.SetInt("OpponentSkin", SkinNumber);
        PlayerPrefs.Save();
        print("setting oppopnent skin");
        // If there is no opponent ball yet, the skin is only stored in PlayerPrefs under
        // OpponentSkin.
        if (Ball_Container.Ball_Opponent)
        {
            if (SC.meshType[SkinNumber] == Skins_Container.MeshType.MeshGolf)
            {
                Ball_Container.Ball_Opponent.GetComponent<MeshFilter>().mesh = SC.MeshGolf;
            }
            else
            {
                Ball_Container.Ball_Opponent.GetComponent<MeshFilter>().mesh = SC.MeshSports;
            }

            Ball_Container.Ball_Opponent.GetComponent<Renderer>().material.mainTexture = SC.TexturesBall[SkinNumber];
        }
    }

    void EnableTail()
    {
        Ball_Follower.GetComponent<TrailRenderer>().enabled = true;
    }

}
