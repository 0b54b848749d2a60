/*
 * Swaps this object, also in edit mode, for a copy of the resource that shares its name. Start
 * disables the component, so the swap runs only in an Update after it is switched on again. The
 * copy takes this object's parent, local position and rotation. Children whose names contain any
 * ChildNames entry are kept by moving them to the parent, and this object is then destroyed along
 * with its other children.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ReplaceObject : MonoBehaviour 
{
    public GameObject ResObj;
    GameObject GO;
    public List<string> ChildNames;

    List<Transform> Ch = new List<Transform>();

    void Start()
    {
        enabled = false;
    }

	void Update () 
	{
        ResObj = Resources.Load(name) as GameObject;

        if (ResObj == null)
        {
            print(name + " Not found");

            this.enabled = false;
            return;
        }


        for (int i = 0; i < transform.childCount; i++)
        {
            Ch.Add(transform.GetChild(i));
        }

        for (int i = 0; i < Ch.Count; i++)
        {
            foreach (string s in ChildNames)
            {
                if (Ch[i].name.Contains(s))
                {
                    Ch[i].SetParent(transform.parent);

                    print("moving " + Ch[i].name);

                }
            }
        }

        GO = Instantiate(ResObj);
        GO.name = ResObj.name;

        GO.transform.SetParent(transform.parent);
        GO.transform.localPosition = transform.localPosition;
        GO.transform.localEulerAngles = transform.localEulerAngles;

        Vector3 V = GO.transform.localScale;

        // Only X and Z are set, with signs copied from this object: a prefab Y scale above 50
        // gives ±200, otherwise ±2, and Y stays the prefab's own, so this scale (-1,1,1) with
        // prefab Y 100 gives (-200,100,200).
        if (GO.transform.localScale.y > 50)
        {
            if (transform.localScale.x > 0)
            {
                V.x = 200;
            }
            else
            {
                V.x = -200;
            }

            if (transform.localScale.z > 0)
            {
                V.z = 200;
            }

            else
            {
                V.z = -200;
            }
        }

        else
        {
            if (transform.localScale.x > 0)
            {
                V.x = 2;
            }
            else
            {
                V.x = -2;
            }

            if (transform.localScale.z > 0)
            {
                V.z = 2;
            }

            else
            {
                V.z = -2;
            }
        }

        GO.transform.localScale = V;


        DestroyImmediate(gameObject);
	}

    
}
