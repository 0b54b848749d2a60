/*
 * Swaps the whole glass model for the shattered one when an object tagged Ball_1 hits it at a
 * relative speed above 6.
 */
using UnityEngine;

public class BreakingGlass : MonoBehaviour
{
    public GameObject ShatteredGlass;
    public GameObject WholeGlass;

	void Start()
    {
        WholeGlass.SetActive(true);
        ShatteredGlass.SetActive(false);
	}

    void OnCollisionEnter(Collision C)
    {
        if (C.gameObject.tag == "Ball_1")
        {
            print("Collided with force : " + C.relativeVelocity.magnitude + " | impulse : " + C.impulse.magnitude);

            // Only relative speed decides breaking; the logged impulse has no effect on it.
            if (C.relativeVelocity.magnitude > 6)
            {
                ShatteredGlass.SetActive(true);
                WholeGlass.SetActive(false);
            }
        }
    }
}
