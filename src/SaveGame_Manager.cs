using UnityEngine;

/// <summary>
/// On the store's main camera. Hands a save request on to GPGS_Manager's cloud save; without a
/// GPGS_Manager nothing is saved beyond PlayerPrefs.
/// </summary>
public class SaveGame_Manager : MonoBehaviour
{
    public void RequestAutoSave()
    {
        GPGS_Manager GM = FindObjectOfType<GPGS_Manager>();
        if (GM)
        {
            GM.AutoSave_Data();
        }
    }
}
