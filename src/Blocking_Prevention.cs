/*
 * While active, a collider with a renderer staying in this trigger is made transparent, and gets a
 * BlockingObjects_New added on first contact. Leaving restores its default look, even when
 * inactive.
 */
using UnityEngine;

public class Blocking_Prevention : MonoBehaviour
{
    public bool IsActive;
    public BlockingObjects_New BON;

    void OnTriggerStay(Collider C)
    {
        if (IsActive)
        {
            if (C.GetComponent<Renderer>() || C.GetComponent<AssociateObjects>())
            {
                BON = C.GetComponent<BlockingObjects_New>();
                if (BON)
                {
                    BON.MakeTransparent();
                }
                else
                {
                    // The added component turns itself transparent in its own Start.
                    C.gameObject.AddComponent<BlockingObjects_New>();
                }
            }
        }
    }

    void OnTriggerExit(Collider C)
    {
        BON = C.GetComponent<BlockingObjects_New>();
        if (BON)
        {
            BON.MakeDefault();
        }
    }
}
