/*
 * Empties the assigned text on click; with no text assigned, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearLogs : MonoBehaviour
{
    public Text T;

    public void OnClickMe()
    {
        if (T)
            T.text = string.Empty;
    }
}
