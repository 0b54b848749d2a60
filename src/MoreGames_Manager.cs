/*
 * Opens a fixed Google Play developer listing through Application.OpenURL when clicked.
 */
using UnityEngine;

public class MoreGames_Manager : MonoBehaviour
{
    public void OnMG_Click()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Game+Studio");
    }
}
