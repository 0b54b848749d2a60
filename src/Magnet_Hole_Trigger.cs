using UnityEngine;

/// <summary>
/// On Start_Game.MagnetPrefab, which End_Trigger spawns at the hole and hides once the ball is
/// holed. It registers itself so UI_Manager can show it again on a rematch.
/// </summary>
public class Magnet_Hole_Trigger : MonoBehaviour
{
    public float ForceValue = 5f;

    // Awake runs as End_Trigger instantiates it, so it is registered even if the ball is holed
    // before its first frame.
    void Awake()
    {
        UI_Manager UM = FindObjectOfType<UI_Manager>();
        if (UM)
        {
            UM.MHT = this;
        }
    }

    void OnTriggerStay(Collider c)
    {
        // A ball inside the trigger is pulled toward the hole at the centre.
        if (c.tag == "Ball_1")
        {
            if (c.GetComponent<Rigidbody>())
            {
                c.GetComponent<Rigidbody>().AddForce((transform.position - c.transform.position) * ForceValue);
            }
        }
    }
}
