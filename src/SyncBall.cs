/*
 * Sets up a ball for the current game type and keeps online copies in step. Offline, the ball is
 * named Ball_Player, and this component and its PhotonView are removed after a second. Online, the
 * local player's ball is kinematic and sends its pose through OnPhotonSerializeView. Each remote
 * copy loses its physics, takes the opponent tint, tag and registrations, and eases towards the
 * last pose received. In build index 4, Start also applies ball skins from Skins_Container.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SyncBall : Photon.MonoBehaviour
{

    // Use this for initialization
    Vector3 NewPos;
    Quaternion NewRot;
    public float UpdateSpeed;
    /// <summary>
    /// Static, so it is shared by every ball; remote copies follow network poses only while it is
    /// true.
    /// </summary>
    public static bool isStarted;

    public Shader S;
    public Color C;
    public AssignPlayerBall APB;
    public bool isMultiplayer;
    public bool isBotBall;
    public Skins_Container SC;
    void Awake()
    {
        if (PlayerPrefs.GetInt("GameType", 0) == 0)
        {
            // Game Type Offline
            name = "Ball_Player";
            enabled = false;
            APB.AssignBallNow();
            Invoke("DestroyNetworkComponent", 1);
            return;
        }
        isMultiplayer = true;

        if (!photonView.isMine)
        {
            DontDestroyOnLoad(gameObject);
            // Without its Rigidbody the remote copy moves only by received poses.
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<Ball_Fall_Control>());
            GetComponent<Renderer>().material.shader = S;
            GetComponent<Renderer>().material.color = C;
            Ball_Container.Ball_Opponent = gameObject;
            tag = "Ball_2";
            name = "Ball_Opponent";
            Marker M = FindObjectOfType<Marker>();
            if (M)
            {
                M.OpponentBall = transform;
            }

        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            if (SceneManager.GetActiveScene().buildIndex == 4)
            {
                APB.AssignBallNow();
                FindObjectOfType<Start_Game>().SyncSkinsAmongPlayers();
                transform.position = FindObjectOfType<Input_Control>().Last_Position;
            }
            else
            {
                DontDestroyOnLoad(gameObject);
            }
            name = "Ball_Player";
        }

    }

    /// <summary>
    /// Sends this ball's position to every other client, which applies it in GetFirstPosFromMaster.
    /// </summary>
    public void SetFirstPos()
    {
        GetComponent<PhotonView>().RPC("GetFirstPosFromMaster", PhotonTargets.Others, transform.position);

    }
    [PunRPC]
    void GetFirstPosFromMaster(Vector3 Pos)
    {
        transform.position = Pos;
    }


    void Start()
    {
        Ball_Container BC = FindObjectOfType<Ball_Container>();
        if (BC)
        {


            if (Ball_Container.Ball)
            {
                transform.position = Ball_Container.Ball.transform.position;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (GetComponent<PhotonView>().isMine)
            {
                print("Player Ball Skin");
                // Selected_Ball is read as 1-based, so the default 1 uses entry 0; OpponentSkin is
                // used as the index directly, so its default 1 uses entry 1.
                int SelectedBall = PlayerPrefs.GetInt("Selected_Ball", 1);


                if (SC.meshType[SelectedBall - 1] == Skins_Container.MeshType.MeshGolf)
                {
                    GetComponent<MeshFilter>().mesh = SC.MeshGolf;
                }
                else
                {
                    GetComponent<MeshFilter>().mesh = SC.MeshSports;
                }
                GetComponent<Renderer>().material.mainTexture = SC.TexturesBall[SelectedBall - 1];

            }
            else
            {
                print("Opponent skin");
                int OpponentSkin = PlayerPrefs.GetInt("OpponentSkin", 1);
                if (SC.meshType[OpponentSkin] == Skins_Container.MeshType.MeshGolf)
                {
                    GetComponent<MeshFilter>().mesh = SC.MeshGolf;
                }
                else
                {
                    GetComponent<MeshFilter>().mesh = SC.MeshSports;
                }
                GetComponent<Renderer>().material.mainTexture = SC.TexturesBall[OpponentSkin];
            }
        }
    }

    void DestroyNetworkComponent()
    {
        Destroy(GetComponent<SyncBall>());
        Destroy(GetComponent<PhotonView>());
    }

    // Update is called once per frame
    void Update()
    {
        if (isMultiplayer)
        {
            if (isStarted)
            {
                if (!photonView.isMine)
                {
                    if (PhotonNetwork.connected && PhotonNetwork.inRoom)
                    {
                        // UpdateSpeed is a fixed share per frame, not scaled by time, e.g. 0.2
                        // closes a fifth of the remaining gap every frame.
                        transform.position = Vector3.Lerp(transform.position, NewPos, UpdateSpeed);
                        transform.rotation = Quaternion.Lerp(transform.rotation, NewRot, UpdateSpeed);
                    }
                }
            }
        }

    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (isMultiplayer)
        {
            if (PhotonNetwork.connected && PhotonNetwork.inRoom)
            {
                // The reader takes values in the order they were written, so position must stay
                // before rotation on both sides.
                if (stream.isWriting)
                {
                    stream.SendNext(transform.position);
                    stream.SendNext(transform.rotation);

                }
                else
                {
                    NewPos = (Vector3)stream.ReceiveNext();
                    NewRot = (Quaternion)stream.ReceiveNext();
                }
            }
        }
    }

    void OnDestroy()
    {
        LogManager.AddLog("Ball Destroyed : " + name, 1);
    }
}
