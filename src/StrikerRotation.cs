/*
 * Turns this object about local Y every frame by a fixed random step of -100 to 99 degrees.
 */
using UnityEngine;

public class StrikerRotation : MonoBehaviour 
{
    Vector3 NewEur;
    float SpeedRotation;

    void Start()
    {
        SpeedRotation = UnityEngine.Random.Range(-100, 100);
    }
	void Update () 
    {

        NewEur = transform.localEulerAngles;
        NewEur.y -= SpeedRotation;

        transform.localEulerAngles = NewEur;
	}
}
