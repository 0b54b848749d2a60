using UnityEngine;

public class Smooth_Animation : MonoBehaviour {


		public Transform target;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;

		// Update is called once per frame
		void LateUpdate () {
			
			float wantedRotationAngle;
			 float wantedHeight;
			 
			 float currentRotationAngle;
			 float currentHeight;
				 
			 Quaternion currentRotation;
		
		
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
	
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
	
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
		// Convert the angle into a rotation
		currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
	
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Takes only the yaw, so the camera sits behind the target on the horizontal plane
		// whatever its pitch.
		transform.position -= currentRotation * Vector3.forward * distance;
	
		// Set the height of the camera
		var p = transform.position;
		// Height is damped apart from the horizontal position, so vertical moves lag behind turns.
		p.y = currentHeight;
		transform.position = p;
		// Always look at the target	
		transform.LookAt (target);		
		
	
		}
}
