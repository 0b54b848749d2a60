/*
 * Hides Icon once it is clicked and on every later enable, by storing 1 under Key in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Notifications : MonoBehaviour, IPointerClickHandler 
{
    public GameObject Icon;
    public string Key;


    void OnEnable()
    {
        if (PlayerPrefs.GetInt(Key,0) == 1)
        {
            Icon.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerPrefs.SetInt(Key, 1);
        // Save writes the flag to disk right away.
        PlayerPrefs.Save();

        Icon.SetActive(false);
    }
}
