using UnityEngine;

/// <summary>
/// The data of one track, on its prefab. UI_Manager reads it through Track_Data.LD once the
/// track is loaded.
/// </summary>
public class Level_Details : MonoBehaviour
{
    public int Max_Hits;
    public float Max_Time;
    // Optional; Enable_Track hands it to SmartCamera.VectorObj when set.
    public Transform CameraObj;
}
