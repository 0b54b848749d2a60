/*
 * Lists a piece's end points; the next track piece attaches at the first one.
 */
using UnityEngine;
using System.Collections.Generic;

public class My_Ends : MonoBehaviour
{
    public List<Transform> Ends;
}
