/*
 * Pulses a Text's colour between Min_Col and Max_Col while active, and shows Col_Blank when
 * stopped. It starts disabled, so Update only runs between Start_Blink and Stop_Blink.
 */
using UnityEngine;
using UnityEngine.UI;


public class Blink_Text : MonoBehaviour
{
    public Color Max_Col;
    public Color Min_Col;
    public Color Col_Blank;
    public bool Start_On_Start;
    public float Speed;
    private Text T;
    private bool Activate;
    public int Dir;       //0 for Up

    void Start ()
    {
        enabled = false;
        T = GetComponent<Text>();
        T.color = Col_Blank;

        if (Start_On_Start)
        {
            Start_Blink();
        }
    }
	

	void Update ()
    {
        if (Activate)
        {
            if (Dir == 0)
            {
                T.color = Color.Lerp(T.color, Max_Col, Speed * Time.deltaTime);

                if (T.color.a >= Max_Col.a - 0.05f)
                {
                    Dir = 1;
                }
            }
            else
            {
                T.color = Color.Lerp(T.color, Min_Col, Speed * Time.deltaTime);

                // Lerp never quite reaches Min_Col, so the direction flips within 0.05 of its
                // alpha; with Min alpha 0.2 it rises again at 0.25.
                if (T.color.a <= Min_Col.a + 0.05f)
                {
                    Dir = 0;
                }
            }
        }
	}

    public void Start_Blink()
    {
        Dir = 0;
        enabled = true;
        T.color = Min_Col;
        Activate = true;
    }

    public void Stop_Blink()
    {
        enabled = false;
        Activate = false;
        T.color = Col_Blank;
    }
}
