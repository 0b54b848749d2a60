using UnityEngine;

/// <summary>
/// Floating text that rises and fades, then resets four seconds after it starts.
/// </summary>
public class TextAnimation : MonoBehaviour
{
    public CanvasGroup CG;
    public float SpeedUp;
    public float SpeedFade;
    Vector3 DefaultPos;
    public bool StartAnimation;
    public UnityEngine.UI.Text T;
    // Use this for initialization
    void Start()
    {
        // The starting position is stored so each run, and the reset, begins from the same place.
        DefaultPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (StartAnimation)
        {
            CG.alpha = Mathf.MoveTowards(CG.alpha, 0, SpeedFade * Time.deltaTime);
            transform.Translate(transform.up * SpeedUp * Time.deltaTime);
        }
    }


    public void StartAnimationNow(string S = "")
    {
        T.text = S;
        StartAnimation = true;
        transform.localPosition = DefaultPos;
        CG.alpha = 1;
        // A second call within four seconds replaces the first StopNow, so the new run lasts its
        // four seconds.
        CancelInvoke("StopNow");
        Invoke("StopNow", 4);
    }

    void StopNow()
    {
        StartAnimation = false;
        transform.localPosition = DefaultPos;
        CG.alpha = 0;
    }
}
