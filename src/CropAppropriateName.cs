/*
 * Renames this object, also in edit mode: CropName takes a suffix of the name into Name, and
 * TryToFindInResources loads mesh_ plus that suffix, hiding the object if nothing is found.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CropAppropriateName : MonoBehaviour 
{
    public string Name;
    bool UnderscoreNext;
    bool CollectName;
    string S;
    string S2;
    string Check1 = "f";

    char[] C;
    GameObject G;
	
	public string Status;
	public GameObject G1;
    public int ChildCounts;

    void Start()
    {
        name = "TrackBeachStart";
    }

    void SetName_Beach()
    {
        if (name.Contains("Road"))
        {
            S = name.Replace("Road", "Beach");
            name = S;
        }
    }

    void CropName()
    {
        C = name.ToCharArray();

        UnderscoreNext = false;

        // Collection starts two characters after the first 'f', so 'ab_f_Rock' yields 'Rock'; Name
        // is appended to here, not reset.
        foreach (char b in C)
        {
            if (CollectName)
            {
                Name += b.ToString();
            }

            if (UnderscoreNext == true)
            {
                CollectName = true;
            }


            if (b.ToString() == Check1)
            {
                UnderscoreNext = true;
            }
        }
    }

    void TryToFindInResources()
    {
        G = Resources.Load("mesh_" + Name) as GameObject;

        if (!G)
        {
            gameObject.SetActive(false);
        }

        else
        {
            name = Name;
        }
    }
}
