using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floats the coin label upward while fading it out, then freezes it four seconds after each start.
/// </summary>
public class CoinAnimation : MonoBehaviour 
{
    public CanvasGroup CG;
    public float SpeedUp;
    public float SpeedFade;
    private Vector3 DefaultPos;
    public bool StartAnimation;
    public Text T;
	// Use this for initialization
	void Start () 
    {
        // The start position is stored once so every replay begins from the same spot.
        DefaultPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (StartAnimation)
        {
            CG.alpha = Mathf.MoveTowards(CG.alpha, 0, SpeedFade * Time.deltaTime);
            transform.Translate(transform.up * SpeedUp * Time.deltaTime);
        }
	}



    public void StartAnimationNow(bool overwriteText = false, int coinValue = 0)
    {
        // The text is rewritten only for a positive value when asked, so a zero or negative reward
        // keeps the default label.
        if (overwriteText && coinValue > 0) { if(T) T.text = "+" + coinValue.ToString(); }
        StartAnimation = true;
        transform.localPosition = DefaultPos;
        CG.alpha = 1;
        // A second start within four seconds replaces the first StopNow, so each run lasts its
        // four seconds.
        CancelInvoke("StopNow");
        Invoke("StopNow", 4.0f);
    }

    void StopNow()
    {
        StartAnimation = false;
    }
}
