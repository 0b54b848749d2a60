/*
 * Captures ball rotation and camera pose into three parallel lists at Frame_Delay intervals and
 * replays them by stepping one index with Invoke. Store_Replay_Data reschedules itself while
 * replayStatus is Recording and keeps at most 1000 snapshots. Playback runs Prepare_Replay, then
 * Play_Replay, then Play_Replay_Now once per frame; at the end it returns to Prepare_Replay, so
 * playback loops.
 */
using UnityEngine;
using System.Collections.Generic;

public class Replay_System : MonoBehaviour {

    public enum Replay_Status
    {
        NotActive,
        Recording,
        RecordingStopped,
        ReadyToPlay,
        Playing,
        PlayingStopped
    }

	public Transform Ball;
	public Transform Cam;

	public float Frame_Rate;
	int Current_Index;
	float	Frame_Delay;

	public Replay_Status replayStatus;

	Quaternion	Target_Ball_Rotation;
	Vector3	Target_Cam_Pos;
	Quaternion	Target_Cam_Rotation;
	public float	Delta_Multiplayer;


	List<Quaternion> Ball_Rotation	= new List <Quaternion> ();
	List<Vector3> Cam_Pos	= new List <Vector3> ();
	List<Quaternion> Cam_Rotation	= new List <Quaternion> ();

	int Max_Frames;
	int Num_frames;

	public GameObject Canvas_Replay;

	void Start () {

	}
	
	public void Start_Recording_Replay()
	{
		
	}

	void Store_Replay_Data()
	{
		// Past 1000 snapshots nothing more is added, but the method still reschedules itself while
		// Recording.
		if (Num_frames < 1000) {
			Num_frames++;
			Ball_Rotation.Add (Ball.rotation);
			Cam_Pos.Add (Cam.position);
			Cam_Rotation.Add (Cam.rotation);
		}

		if (replayStatus == Replay_Status.Recording)
			Invoke ("Store_Replay_Data", Frame_Delay);

    }
	
	public void Stop_Recording_Replay()
	{
		
    }

	/// <summary>
	/// Reads index 0 of each list, so at least one snapshot must exist before this runs.
	/// </summary>
	void Prepare_Replay()
	{
		Canvas_Replay.SetActive (true);

		Cam.GetComponent<Ball_Follow> ().enabled = false;

		Ball.SetParent (Cam);
		Ball.GetComponent<SphereCollider> ().enabled = false;

		replayStatus = Replay_Status.ReadyToPlay;

		Ball.GetComponent<Rigidbody> ().isKinematic = true;

		Target_Ball_Rotation = Ball_Rotation [0];
		Target_Cam_Pos = Cam_Pos [0];
		Target_Cam_Rotation = Cam_Rotation [0];

		Current_Index = 0;

		Invoke ("Play_Replay", 0.1f);
	}

	void Play_Replay()
	{
        if (Max_Frames > 0)
        {
            Cam.GetComponent<TrailRenderer>().enabled = true;

            Invoke("Play_Replay_Now", 1f);

            replayStatus = Replay_Status.Playing;
        }
	}


	void Play_Replay_Now()
	{
		Target_Cam_Pos = Cam_Pos [Current_Index];
		Target_Ball_Rotation = Ball_Rotation [Current_Index];
		Target_Cam_Rotation = Cam_Rotation [Current_Index];

		Current_Index ++;

		// Example: with Max_Frames 3, targets are set from indices 0, 1 and 2, and playback
		// restarts a second later.
		if (Current_Index < Max_Frames)
			Invoke ("Play_Replay_Now", Frame_Delay);
		else
			Invoke ("Prepare_Replay", 1f);

	}

}
