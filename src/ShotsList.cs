/*
 * Holds inspector-set shot names, a difficulty pattern and list, and per-difficulty counts; no
 * method here reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShotsList : MonoBehaviour
{

    public enum Level_Difficulty
    {
        Easy,
        Medium,
        Hard
    }
    public string[] Shots;

    public Level_Difficulty[] Pattern;

    public List<Level_Difficulty> Difficulties;

    int TempCount;

    public int Easy;
    public int Medium;
    public int Hard;

    void OnEnable()
    {
    }
}
