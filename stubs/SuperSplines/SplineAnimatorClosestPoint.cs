// Stand-in for the SuperSplines asset: the Closest Point Animator, of which only its target is kept; it moves nothing.
using UnityEngine;

public class SplineAnimatorClosestPoint : MonoBehaviour
{
    public Transform target;
}
