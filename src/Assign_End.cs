/*
 * Once, in edit mode, sets the first end point to the object named End, then removes itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Assign_End : MonoBehaviour
{
    void Update ()
    {
        GetComponent<My_Ends>().Ends[0] = GameObject.Find ("End").transform;
        DestroyImmediate(this);
    }
}
