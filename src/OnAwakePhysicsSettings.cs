using UnityEngine;


/// <summary>
/// This scripts disables physic simulation for non-controlled objects (by PhotonView ownership).
/// </summary>
/// <remarks>
/// PhysX simulation of every client creates more fine collision responses and more resilient results.
/// The more expensive the physics simulation is, the more you might want to disable kinematics for
/// the clients who's instances don't apply forces (they just follow the owner's movements).
/// </remarks>
[RequireComponent(typeof(PhotonView))]
public class OnAwakePhysicsSettings : Photon.MonoBehaviour
{
    public void Awake()
    {
        // Ownership is read once in Awake, and a later ownership change does not undo this. A 3D
        // Rigidbody is checked first; Rigidbody2D only when none is found.
        if (!this.photonView.isMine)
        {
            Rigidbody rb = this.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
            }
            else
            {
                Rigidbody2D rb2 = this.GetComponent<Rigidbody2D>();
                if (rb2 != null)
                {
                    rb2.isKinematic = true;
                }
            }
        }
    }
}
