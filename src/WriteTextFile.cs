/*
 * When ShouldWrite is set, it loads Track_1 to Track_150 and appends one line per level to T, e.g.
 * "Level 3 = 12" for a Max_Hits of 12. It then writes the whole text to a file under
 * Assets/Resources.
 */
using UnityEngine;
using System.IO;

public class WriteTextFile : MonoBehaviour
{
    public string T;
    public bool ShouldWrite;
    public GameObject G;

    void Start()
    {
        if (ShouldWrite)
        {
            for (int i = 1; i <= 150; i++)
            {
                G = Resources.Load("Track_" + i.ToString()) as GameObject;

                T += "Level " + i.ToString() + " = " + G.GetComponent<Track_Data>().LD.Max_Hits.ToString();
                T += "\n";
            }

            File.WriteAllText("Assets/Resources/NewFile.txt", T);
        }
    }
}
