/*
 * Both methods end the walkthrough by returning the camera through Set_Camera_Back.
 */
using UnityEngine;

public class Check_Cam_Path : MonoBehaviour
{
    public Camera_Animation CA;
    public void Enable_Walkthrough()
    {
        End_Walkthrough();
    }

    public void End_Walkthrough()
    {
        CA.Set_Camera_Back();
    }
}
