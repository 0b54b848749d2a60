/*
 * Records the player's ball for later bot playback. Half a second after Start, the Ball_1 ball is
 * parented to Start_Pos. From StartRecordShot, its local position and rotation are appended to BGP
 * once per 1/FPS seconds. StopRecordingShot then appends an (80, 80, 80) marker frame to close the
 * shot.
 */
using UnityEngine;

public class RecordBot_GamePlay : MonoBehaviour
{
    public bool isRecording;
    public Transform Ball;
    public int FPS;
    public float PerFrameDelay;
    public bool isBallMoving;
    public BotGamePlay BGP;
    public Start_Game SG;
    public Transform StartGamePos;
    public int CurrentIndex;
    void Start()
    {
        PerFrameDelay = 1f / FPS;
        Ball = GameObject.FindWithTag("Ball_1")?.transform;
        if (!Ball)
        {
            print("Ball is not assigned. Cannot record gameplay");                                                                                              
            return;
        }
        Invoke("GetStartPos",0.5f);
    }

    void GetStartPos()
    {
        StartGamePos = SG.Start_Pos;
        if (!StartGamePos)
        {
            print("Start Pos could not found.");
            return;
        }
        Ball.SetParent(StartGamePos);
    }

    public void StartRecordShot()
    {
        isBallMoving = true;
        if (isRecording)
        {
            if (BGP)
            {
                StoreBallState();
            }
            else
            {
                print("Oops! No BGP assigned.");
            }
        }
    }

    /// <summary>
    /// Appends a frame at once and re-arms itself while isBallMoving, e.g. FPS 30 adds about 30
    /// frames a second.
    /// </summary>
    void StoreBallState()
    {
        BGP.Positions.Add(Ball.localPosition);
        BGP.Rotations.Add(Ball.localEulerAngles);
        BGP.TotalFrames++;
        if (isBallMoving)
        {
            print("Recording Again");
            Invoke("StoreBallState", PerFrameDelay);
        }
    }

    public void StopRecordingShot()
    {
        isBallMoving = false;
        // Cancels the pending append so no frame lands after the marker.
        CancelInvoke("StoreBallState");
        if (isRecording)
        {
            BGP.Positions.Add(Vector3.one * 80);
            BGP.Rotations.Add(Vector3.one * 80);
            BGP.TotalFrames++;
            BGP.TotalShots++;
        }
    }

    public void StopRecordingGamePlay()
    {
        isRecording = false;
    }
}
