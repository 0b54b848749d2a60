/*
 * Rebuilds this object, also in edit mode, from TargetPrefab in a single Update, then removes this
 * component. It deletes children named Start and its own mesh filter, renderer and collider,
 * places a prefab copy as a child with scale 100, and lifts the copy's children onto this object.
 * With no TargetPrefab set, the component only disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UpdatePrefab : MonoBehaviour 
{
    public GameObject TargetPrefab;

    List<Transform> Children = new List<Transform>();
    void Update()
    {
        if (TargetPrefab != null)
        {
            int ChildCount = transform.childCount;

            // Children are gathered into a list first, because destroying them while indexing the
            // transform would shift the later indices.
            for (int i = 0; i < ChildCount; i++)
            {
                Children.Add(transform.GetChild(i));
            }

            foreach (Transform t in Children)
            {
                if (t.name == "Start")
                {
                    DestroyImmediate(t.gameObject);
                }
            }

            Children.Clear();


            if (GetComponent<MeshFilter>())
            {
                DestroyImmediate(GetComponent<MeshFilter>());
            }

            if (GetComponent<MeshRenderer>())
            {
                DestroyImmediate(GetComponent<MeshRenderer>());
            }

            if (GetComponent<MeshCollider>())
            {
                DestroyImmediate(GetComponent<MeshCollider>());
            }

            GameObject G = Instantiate(TargetPrefab);
            G.transform.SetParent(transform);
            G.transform.localEulerAngles = Vector3.zero;
            G.transform.localPosition = Vector3.zero;
            // Scale is set before the children are lifted; SetParent keeps world transforms by
            // default, so they keep this 100x size after the move.
            G.transform.localScale = Vector3.one * 100.0f;


            ChildCount = G.transform.childCount;

            for (int i = 0; i < ChildCount; i++)
            {
                Children.Add(G.transform.GetChild(i));
            }

            // The copy's children are moved up to this object. The copy is then removed only if it
            // has no mesh of its own, so a copy with its own mesh stays.
            foreach (Transform t in Children)
            {
                t.SetParent(transform);
            }

            if (!G.GetComponent<MeshFilter>())
            {
                DestroyImmediate(G);
            }

            TargetPrefab = null;

            DestroyImmediate(this);

        }


        else
        {
            this.enabled = false;
        }
    }

}
