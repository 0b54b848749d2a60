/*
 * Raises the canvas group's alpha toward 1 each frame at Speed per second, then stops once it is
 * fully opaque.
 */
using UnityEngine;

public class CanvasFade : MonoBehaviour
{
    public float Speed;
    public CanvasGroup CG;

    private void Update()
    {
        if(CG.alpha < 1)
        CG.alpha = Mathf.MoveTowards(CG.alpha, 1, Speed * Time.deltaTime);
    }
}
