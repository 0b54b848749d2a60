/*
 * Marks the level complete when an object tagged Ball_1 enters this trigger. Start staggers setup:
 * at 0.5 s it registers itself with UI_Manager and spawns the magnet, at 1 s the applause sound,
 * and at 1.5 s it looks up the UI manager and input control on the Cam_UI object.
 */
using UnityEngine;

public class End_Trigger : MonoBehaviour 
{
	public GameObject Audio_Applause;
	AudioSource Sound_App;	
	
	public Blocking_Prevention BPr;

	public GameObject MagnetObj;

	public GameObject Cam_UI;
	public UI_Manager UM;
	public Input_Control IC;

	public Rigidbody R;

	public Transform MainCam;

	void Start()
	{
		BPr = FindObjectOfType<Blocking_Prevention> ();
		MainCam = Camera.main.transform;
		Invoke ("SetMagnet", 0.5f);
		Invoke ("Set_Applause_Sound", 1f);
		Invoke ("Assign_References", 1.5f);
	}

	void SetMagnet()
	{
		FindObjectOfType<UI_Manager> ().EndTrigger = gameObject;
		MagnetObj = Instantiate<GameObject> (MainCam.GetComponent<Start_Game> ().MagnetPrefab, transform.position, transform.rotation);
		// Copying the prefab's name keeps Unity's "(Clone)" suffix off the instance.
		MagnetObj.name = MainCam.GetComponent<Start_Game> ().MagnetPrefab.name;
	}

	void Set_Applause_Sound()
	{
		GameObject ApplauseObj = Instantiate<GameObject> (Audio_Applause, Vector3.zero, Quaternion.identity);
		Sound_App = ApplauseObj.GetComponent<AudioSource> ();
	}

	void Assign_References()
	{
		Cam_UI = GameObject.FindWithTag ("Cam_UI");
		if (!Cam_UI) 
		{
			Cam_UI = GameObject.FindWithTag ("Cam_UI");
		}
		UM = Cam_UI.GetComponent<UI_Manager> ();
		IC = Cam_UI.GetComponent<Input_Control> ();
	}

	void OnTriggerEnter(Collider C)
	{		
		if(C.gameObject.tag == "Ball_1" )
		{	
			// A ball arriving before the 1.5 s lookup fetches the references here instead.
			if (!Cam_UI) 
			{
				Assign_References ();
			}
			IC.IsCompleted = true;
			UM.Open_Panel_Level_Completed (0, true);
			IC.enabled = false;

			MagnetObj.SetActive (false);
			BPr.IsActive = false;
			Play_Applause ();

			R = C.gameObject.GetComponent<Rigidbody> ();
			if (R) 
			{
				// Sleeping stops the ball's motion, and the ball is then placed at the trigger's
				// centre.
				R.Sleep ();
				R.transform.position = transform.position;
			}
			// Deactivating the trigger stops any further completions.
			gameObject.SetActive (false);
		}
	}

	void Play_Applause()
	{
		// The volume comes from the saved AudioVolume and is 0 if none was ever saved.
		Sound_App.volume = PlayerPrefs.GetFloat ("AudioVolume");
		Sound_App.Play ();
	}
}
