/*
 * Component exposing a single public Level_Details reference named LD.
 */
using UnityEngine;

public class Track_Data : MonoBehaviour
{
    public Level_Details LD;
}
