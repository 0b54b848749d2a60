/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;


public class Blocking_Prevention_OldWithRayCast : MonoBehaviour {
}
