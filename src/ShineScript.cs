/*
 * Sweeps a shine image from PosLeft toward PosRight in a loop. Rewarded buttons start with the
 * sweep disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShineScript : MonoBehaviour
{

    public RectTransform PosLeft;
    public RectTransform PosRight;

    public RectTransform ImShine;
    public bool IsRewardedButton;
    Vector3 CurrentPos;
    float Delay = 3;
    public float Speed = 1.3f;

    void Start()
    {
        ImShine.position = PosLeft.position;

        if (!IsRewardedButton)
        {
            enabled = true;
        }
        else
        {
            enabled = false;
        }
    }

    void Update()
    {
        CurrentPos = ImShine.position;
        // Each frame moves the image by the fraction Speed × deltaTime of the remaining gap (1.3 ×
        // 0.02 = 2.6% per frame), so it slows as it nears PosRight. Because the lerp never quite
        // reaches PosRight, the 0.2 margin below is what restarts the sweep.
        CurrentPos.x = Mathf.Lerp(CurrentPos.x, PosRight.position.x, Speed * Time.deltaTime);
        ImShine.position = CurrentPos;

        if (CurrentPos.x > PosRight.position.x - 0.2f)
        {
            ImShine.position = PosLeft.position;
        }
    }
    void OnDisable()
    {
        ImShine.position = PosLeft.position;
    }
}
