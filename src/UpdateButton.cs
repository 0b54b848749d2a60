/*
 * Shows the update button once the scene's UpdateChecker has an answer and its server version is
 * higher than the app's own. Otherwise it deactivates its object. Until the answer arrives, the
 * button stays hidden and non-interactive every frame.
 */
using UnityEngine;
using System.Globalization;

public class UpdateButton : MonoBehaviour {

	UpdateChecker UC;
	public CanvasGroup CG;
	public ShineScript SS;

	// Use this for initialization
	void Start () {
		UC = FindObjectOfType<UpdateChecker> ();
		CG.alpha = 0;
		CG.interactable = false;
		SS.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (UC) {
			if (UC.IsResultArrived) {
				// Application.version must parse as an invariant-culture float. For example, "1.4"
				// against a server value of 1.5 shows the button.
				if (UC.ServerVersion > float.Parse (Application.version, CultureInfo.InvariantCulture)) {
					CG.alpha = 1;
					CG.interactable = true;
					SS.enabled = true;
				} else {
					this.gameObject.SetActive (false);
				}
				// Disabling the component here ends the per-frame polling after the single
				// show-or-hide decision.
				this.enabled = false;
			} else {
				CG.alpha = 0;
				CG.interactable = false;
				SS.enabled = false;
			}
		} else {
			this.gameObject.SetActive (false);
		}
	}
}
