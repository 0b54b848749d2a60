/*
 * Renames this object, also in edit mode, to everything after its first underscore, then disables
 * itself; 'Tree_Big_2' becomes 'Big_2'.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RemoveNumbers : MonoBehaviour 
{
    public string NewName;
    public bool AllowAdd;

    void Start()
    {
        char[] C = name.ToCharArray();

        foreach (char b in C)
        {
            if (AllowAdd)
            {
                NewName += b.ToString();
            }

            if (b.ToString() == "_")
            {
                AllowAdd = true;
            }
        }

        name = NewName;
        this.enabled = false;
    }
}
