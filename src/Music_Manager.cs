/*
 * Holds an inspector-chosen scene category; no behaviour is defined here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Music_Manager : MonoBehaviour {

    public Scene_Type SceneType;
    public enum Scene_Type
    {
        Menu,
        Gameplay,
        None
    }	
}
