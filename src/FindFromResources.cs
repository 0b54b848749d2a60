/*
 * Disables this object, also in edit mode, when Resources.Load finds no GameObject under the
 * object's own name, so 'Rock' must exist as a Resources asset named Rock.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FindFromResources : MonoBehaviour 
{
    public string Name;
	public GameObject G;
    string Check1 = " ";
    string Check2 = "(";

	void Start () 
	{
        if (name.Contains(" ") || name.Contains("("))
        {
            char[] C = name.ToCharArray();

            foreach (char b in C)
            {
                if (C.ToString() != Check1 || C.ToString() != Check2)
                {
                    Name += b.ToString();
                }
            }
            G = Resources.Load(name) as GameObject;

            if (!G)
            {
                gameObject.SetActive(false);
            }
        }

        else
        {
            // Names without a space or bracket go straight to the same lookup.
            G = Resources.Load(name) as GameObject;

            if (!G)
            {
                gameObject.SetActive(false);
            }
        }


	}
	
}
