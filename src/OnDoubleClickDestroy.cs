using UnityEngine;


public class OnDoubleclickDestroy : Photon.MonoBehaviour
{
    /// <summary>Time of the last click.</summary>
    private float timeOfLastClick;

    /// <summary>We need to detect doubleclick and absorb the first click.</summary>
    private const float ClickDeltaForDoubleclick = 0.2f;

    void OnClick()
    {
        if (!this.photonView.isMine)
        {
            return;
        }
        // Clicks at 1.00 s and 1.15 s destroy it across the network; 1.00 and 1.30 just restart
        // timing.
        if (Time.time - this.timeOfLastClick < ClickDeltaForDoubleclick)
        {
            PhotonNetwork.Destroy(this.gameObject);
        }
        else
        {
            this.timeOfLastClick = Time.time;
        }
    }
}
