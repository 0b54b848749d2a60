/*
 * Holds references to a no-connection popup and a checking overlay.
 */
using UnityEngine;

public class Objects_IAP : MonoBehaviour 
{
	public GameObject PopupNoConnection;
	public GameObject OverlayChecking;
}
