/*
 * Erases all PlayerPrefs when OnClearAll runs, erases them again one second later, then quits the
 * application two seconds after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClearAllData : MonoBehaviour
{
    public Text T;
    public Button B;
    // Use this for initialization
    void Start()
    {
        T.text = "Click to erase all data & cache";
    }

    public void OnClearAll()
    {
        // Disabling the button stops repeat clicks from scheduling extra timed calls.
        B.interactable = false;
        T.text = "Deleting game data. Please wait..";
        PlayerPrefs.DeleteAll();
        // Invoke finds the method by its name string, so renaming DoItAgain stops this call from
        // reaching it.
        Invoke("DoItAgain", 1);
    }

    private void DoItAgain()
    {
        PlayerPrefs.DeleteAll();
        T.text = "Done! Exiting game in 2 seconds";
        Invoke("ExitNow", 2);
    }

    void  ExitNow()
    {
        Application.Quit();
    }
}
