using UnityEngine;

public class Rotor : MonoBehaviour 
{
    public float Speed;

    void Update()
    {
        Vector3 V1 = transform.localEulerAngles;
        // Spins at Speed degrees per second, positive z.
        V1.z += Speed * Time.deltaTime;

        transform.localEulerAngles = V1;
    }

}
