/*
 * When a Ball_1-tagged collider first enters, replay storing is turned on and this trigger
 * deactivates itself.
 */
using UnityEngine;

public class Start_Replay_Trigger : MonoBehaviour {

	void OnTriggerEnter(Collider C)
	{
		if(C.tag == "Ball_1")
		{
			GameObject.FindWithTag("Cam_UI").GetComponent<Input_Control>().AllowStoringReplay = true;
			gameObject.SetActive(false);
		}
	}

}
