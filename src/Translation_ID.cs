/*
 * Tags a Text on the same object with its string index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translation_ID : MonoBehaviour
{
    public int MyID;
}
