/*
 * Stops PE emitting after DisableAfter seconds and destroys the whole object 4 seconds after
 * Start.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour 
{
    public ParticleEmitter PE;
    public float DisableAfter;
	void Start () 
    {
        Invoke("DisableEmit", DisableAfter);
        Destroy(gameObject, 4);
	}

    void DisableEmit()
    {
        PE.emit = false;
    }
}
