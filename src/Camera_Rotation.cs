/*
 * Spins the object about the world vertical axis at Speed degrees per second.
 */
using UnityEngine;

public class Camera_Rotation : MonoBehaviour
{
    public float Speed;
	
	void Update ()
    {
        Vector3 V = transform.eulerAngles;
        V.y += Speed * Time.deltaTime;
        transform.eulerAngles = V;
	}
}
