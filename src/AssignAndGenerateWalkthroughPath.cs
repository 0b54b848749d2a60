/*
 * Builds a chain of path markers over a list of track pieces: one parent placed above the first
 * piece, then one marker at each piece's position, parented to it and recorded in PathObjs so the
 * next run destroys them first. The component turns itself off in Start and again after each run,
 * so under edit-mode execution a path is built only when it is re-enabled.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AssignAndGenerateWalkthroughPath : MonoBehaviour
{
    public List<Transform> TrackObjs = new List<Transform>();
    public List<GameObject> PathObjs = new List<GameObject>();
    public float PathHeight = 2;

    public int TrackNumber;
    GameObject PrefabPath;
    GameObject ObjPath;

    public bool RefreshPath;

	void Start ()
    {
        enabled = false;
    }

    void ClearPath()
    {
        if (PathObjs.Count > 0) {
            foreach (GameObject G in PathObjs)
            {
                DestroyImmediate(G);
            }
            PathObjs.Clear();
        }
    }

    public GameObject goParent;
    void Update()
    {
        GeneratePathNow();
    }
    public Construct_Track CT;
    public void GeneratePathNow()
    {
        PrefabPath = Camera.main.GetComponent<Construct_Track>().PathParentPrefab;
        ObjPath = Camera.main.GetComponent<Construct_Track>().PathObjPrefab;

        ClearPath();

        goParent = Instantiate(PrefabPath, new Vector3(TrackObjs[0].position.x,TrackObjs[0].position.y + 1.5f,TrackObjs[0].position.z) , Quaternion.identity);
        goParent.transform.SetParent(this.transform);
        goParent.name = "_WalkthroughPath_" + TrackNumber.ToString();

        PathObjs.Add(goParent);

        for (int i = 0; i < TrackObjs.Count; i++)
        {
            GameObject G = Instantiate(ObjPath, TrackObjs[i].position,Quaternion.identity);
            G.transform.SetParent(goParent.transform);
            PathObjs.Add(G);

            // Pads indices below 100 to three digits, e.g. 5 gives "005" and 12 gives "012".
            if (i < 10)
            {
                G.name = "00"+ i.ToString();
            }
            else
            {
                G.name = "0" + i.ToString();
            }
        }

        // The markers are already children, so raising the parent here lifts every marker by
        // PathHeight as well.
        goParent.transform.localPosition = new Vector3(goParent.transform.localPosition.x,goParent.transform.localPosition.y + PathHeight, goParent.transform.localPosition.z);

        enabled = false;
    }
}
