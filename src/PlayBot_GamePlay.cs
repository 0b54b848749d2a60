/*
 * Replays a recorded game as the bot opponent. In a Photon game with a bot, Start takes the Ball_2
 * ball, picks a recording from BotGameplayList and starts after a few seconds. SetnextFrame then
 * feeds one recorded local position and rotation per recorded frame, while Update eases the ball
 * towards them under Start_Pos. A frame whose y is 80 ends a shot and inserts a pause from
 * RandomDelays, and running out of frames ends the bot's game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayBot_GamePlay : MonoBehaviour
{
    public Transform Ball;
    public BotGamePlay BGP;
    public Start_Game SG;
    public RandomDelays RD;
    public int CurrentDelayIndex;




    public float LerpSpeed;
    Vector3 TargetRotation;
    Vector3 TargetPosition;
    public bool isPlayStarted;
    public int CurrentFrameIndex;
    public float PerFrameDelay;
    public RecordBot_GamePlay RBGP;
    public int TotalFrames;
    public UI_Manager UM;
    Vector3 NewEur;
    public BotGameplayList BGL;
    public bool isPlayerPlaying;
    void Start()
    {
        if (PlayerPrefs.GetInt("GameType", 0) == 1)
        {
            if (PhotonMultiplayerManager.isBotPlaying)
            {
                Ball = GameObject.FindWithTag("Ball_2").transform;
                SG.SetPlayerBallPosition(Ball.gameObject, true);
                BGL = FindObjectOfType<BotGameplayList>();
                if (BGL)
                {
                    BGP = BGL.GiveBotGamePlay();
                }
                isPlayerPlaying = true;
                PerFrameDelay = 1f / RBGP.FPS;
                // The int overload excludes the maximum, so the wait is 4, 5 or 6 seconds; the
                // rematch uses floats for any time from 4 to 7.
                Invoke("StartPlaying", Random.Range(4, 7));
              
            }
        }
      
    }

    void StartPlaying()
    {
        if (Ball)
        {
            // Recorded values are local to Start_Pos, since RecordBot_GamePlay parents the ball
            // there too, so the ball is reparented before playback.
            Ball.SetParent(SG.Start_Pos);
            TotalFrames = BGP.TotalFrames;
            CurrentDelayIndex = Random.Range(0, RD.TotalDelays);
            CurrentFrameIndex = 0;
            isPlayStarted = true;
            SetnextFrame();

        }
    }

    public void OnBotRematchDone()
    {
        print("1");
        BGP = BGL.GiveBotGamePlay();
        TotalFrames = BGP.TotalFrames;
        enabled = true;
        CurrentDelayIndex = Random.Range(0, RD.TotalDelays);
        SG.SetPlayerBallPosition(Ball.gameObject, true);
        Ball.SetParent(SG.Start_Pos);
        TargetPosition = Ball.position;
        CurrentFrameIndex = 0;
        Invoke("StartPlayingRematch", Random.Range(4f, 7f));
    }

    void StartPlayingRematch()
    {
        print("2");
        isPlayStarted = true;
        isPlayerPlaying = true;
        SetnextFrame();
    }

    private void Update()
    {
        if (isPlayStarted)
        {
          
            // Each frame closes a LerpSpeed * deltaTime share of the gap, e.g. LerpSpeed 10 at 60
            // fps moves about a sixth of the way. LerpAngle takes the short way round, so going
            // from 350 to 10 degrees turns through 0.
            Ball.localPosition = Vector3.Lerp(Ball.localPosition, TargetPosition, LerpSpeed * Time.deltaTime);
            NewEur = Ball.localEulerAngles;
            NewEur.x = Mathf.LerpAngle(Ball.localEulerAngles.x, TargetRotation.x, LerpSpeed * Time.deltaTime);
            NewEur.y = Mathf.LerpAngle(Ball.localEulerAngles.y, TargetRotation.y, LerpSpeed * Time.deltaTime);
            NewEur.z = Mathf.LerpAngle(Ball.localEulerAngles.z, TargetRotation.z, LerpSpeed * Time.deltaTime);
            Ball.localEulerAngles = NewEur;
           
          
        }
    }

    void SetnextFrame()
    {
        if (isPlayerPlaying)
        {

            if (CurrentFrameIndex < TotalFrames)
            {
                // 80 is the marker RecordBot_GamePlay stores at the end of each shot.
                if (BGP.Positions[CurrentFrameIndex].y != 80)
                {

                    TargetPosition = BGP.Positions[CurrentFrameIndex];
                    TargetRotation = BGP.Rotations[CurrentFrameIndex];
                    CurrentFrameIndex++;
                    Invoke("SetnextFrame", PerFrameDelay);
                }
                else
                {
                    isPlayStarted = false;
                    PlayNextShotWithDelay();

                }
            }
            else
            {
                isPlayStarted = false;
                CheckForInternet();




                print("Game Play Finished : Bot");
            }
        }

    }

    void PlayNextShotWithDelay()
    {
        isPlayStarted = true;
        // Steps past the marker frame, then waits Delays[CurrentDelayIndex] seconds before the
        // next shot, cycling the delay index.
        CurrentFrameIndex++;
        Invoke("SetnextFrame", RD.Delays[CurrentDelayIndex]);
        CurrentDelayIndex++;

        if (CurrentDelayIndex >= RD.TotalDelays)
        {
            CurrentDelayIndex = 0;
        }
    }

    public void CheckForInternet()
    {
        StartCoroutine(CheckingConnection());
    }

    IEnumerator CheckingConnection()
    {
        WWW w = new WWW("http://www.google.com");
        yield return w;
        // If the web request succeeds the level-failed panel is opened; if it fails, only
        // HasBotFinishedAlready is set.
        if (string.IsNullOrEmpty(w.error))
        {
            UM.Open_Panel_Level_Failed(0, false);
        }
        else
        {
            PhotonMultiplayerManager.HasBotFinishedAlready = true;
        }
    }
}
