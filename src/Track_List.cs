/*
 * Prefab pool for the track generator: start, middle and end pieces, and an empty parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class Track_List : MonoBehaviour
{
    public List<GameObject> Track_Objs;
    public List<GameObject> End_Objss;
    public GameObject Start_Obj;
    public GameObject EmptyObject;
}
