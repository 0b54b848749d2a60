using UnityEngine;

public class SmartCamera : MonoBehaviour {

	public bool ScreenTouch;
	public Transform VectorObj;
	public Transform EndHolePos;
	public Transform CameraTransform;
	public float Speed;

	Vector3 CamEur;

	// Use this for initialization
	void Start () {
		// True hands the camera to touch control, and false hands it to the smart camera.
		ScreenTouch = true;
	}

	public void StartSmartCamera()
	{
		ScreenTouch = false;
	}

	public void StopSmartCamera()
	{
		ScreenTouch = true;
	}

	// Update is called once per frame
	void Update () {

	}
}
