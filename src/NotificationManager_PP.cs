/*
 * Shows a text notification that rises from Pos_Bottom toward Pos_up, then fades out.
 * ShowNotification resets it and starts a coroutine that switches NS from GoUp to Fade after
 * Delay_Fade seconds; Update acts on NS; OnPowerupPopup_Closed resets and stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NotificationManager_PP : MonoBehaviour 
{
    public enum NotificationState{None, GoUp, Fade}
    public NotificationState NS;

    public float Delay_Fade;

    public float Speed_Up;
    public float Speed_Fade;

    public Text Tex;

    public Transform Pos_Bottom;
    public Transform Pos_up;

    public CanvasGroup CG;
    public Transform NotificationObj;
    

    void Start()
    {
        NotificationObj.position = Pos_Bottom.position;
        CG.alpha = 1;
    }

    public void ShowNotification(string T)
    {
        Tex.text = T;
        NotificationObj.position = Pos_Bottom.position;
        CG.alpha = 1;
        NS = NotificationState.GoUp;

        // Stopping earlier coroutines keeps a previous notification's timer from switching this
        // one to Fade early.
        StopAllCoroutines();
        StartCoroutine(ChangeState());
    }

    IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(Delay_Fade);

        NS = NotificationState.Fade;
    }

    void Update()
    {
        if (NS == NotificationState.GoUp)
        {
            NotificationObj.transform.position = Vector3.MoveTowards(NotificationObj.transform.position,
                Pos_up.position, Speed_Up * Time.deltaTime);
        }

        else if(NS == NotificationState.Fade)
        {
            // In Fade the text stops rising and alpha falls to 0; with Speed_Fade 2 it clears in
            // half a second.
            CG.alpha = Mathf.MoveTowards(CG.alpha, 0, Speed_Fade * Time.deltaTime);
        }
    }

    public void OnPowerupPopup_Closed()
    {
        NotificationObj.position = Pos_Bottom.position;
        CG.alpha = 1;
        NS = NotificationState.None;

        StopAllCoroutines();
    }
}
