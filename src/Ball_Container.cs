/*
 * On start, gets the player ball: instantiated from the Ball_1_Prefab resource when GameType is 0
 * (the default), otherwise found by tag Ball_1. It then has the ball wire itself to the holders
 * below and places it.
 */
using UnityEngine;

public class Ball_Container : MonoBehaviour
{
    /// <summary>
    /// Shared static reference to the current player ball.
    /// </summary>
    public static GameObject Ball;
    public static GameObject Ball_Opponent;
    public byte bit;
    public PhotonMultiplayerManager PMM;

    [Header("Player Ball Holders")]
    public Ball_Follow BF;
    public Blocking_Prevention BPr;
    public Input_Control IC;
    public Start_Game SG;
    public Powerup_Jump_InUse PJI;
    public Powerup_Stop_InUse PSI;

    void Start()
    {
        if ( PlayerPrefs.GetInt("GameType",0) == 0 )
        {
            Ball = Instantiate(Resources.Load("Ball_1_Prefab")) as GameObject;
        }
        else
        {
            Ball = GameObject.FindWithTag("Ball_1");
        }

        if (Ball)
        {
            Ball.GetComponent<AssignPlayerBall>().BCo = this;
            Ball.GetComponent<AssignPlayerBall>().AssignBallNow();
            SG.SetPlayerBallPosition(Ball, false);
        }
    }
}
