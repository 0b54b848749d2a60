/*
 * Generates a random track in the editor by chaining prefabs, each placed at the first end point
 * of the piece before it. Each enabled update clears or archives the last track, creates a new
 * parent, then adds the start piece, middle pieces and one end piece. The end step disables the
 * component, so one track is made per enable. Setting NextTrack keeps the previous track and gives
 * it a walkthrough-path component listing its pieces.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Construct_Track : MonoBehaviour
{
    public Track_List TL;
    public bool NextTrack;

    public int Max_Objs;
    public GameObject PathParentPrefab;
    public GameObject PathObjPrefab;

    [Header("Will be used at runt time")]
    public int Track_Number;    

    public int Total_Tracks;
    public int Total_Ends;

    public Transform Current_Parent;
    public Transform Track_Parent;

    public int Current_Track_Number;

    public List<Transform> Current_Track_Objs = new List<Transform>();    

    void Clear_All_Tracks()
    {
        // With NextTrack set, the old parent is kept and hidden; once the number goes up, its name
        // no longer matches the check below, so it survives.
        if (NextTrack)
        {            
            Track_Parent.gameObject.AddComponent<AssignAndGenerateWalkthroughPath>();
            foreach (Transform T in Current_Track_Objs)
            {
                Track_Parent.GetComponent<AssignAndGenerateWalkthroughPath>().TrackObjs.Add(T);
            }
            Track_Number++;
            Track_Parent.gameObject.SetActive(false);
        }
        Current_Track_Number = 0;
        // Otherwise the parent of the current number is destroyed, so re-enabling rebuilds that
        // same track number.
        if (Track_Parent && Track_Parent.name == "Track_" + Track_Number.ToString())
        {
            DestroyImmediate(Track_Parent.gameObject);
        }
        Current_Track_Objs.Clear();
    }

    void Set_Track_Parent()
    {    
        Total_Tracks = TL.Track_Objs.Count;
        Total_Ends = TL.End_Objss.Count;

        GameObject G = Instantiate(TL.EmptyObject, Vector3.zero, Quaternion.identity);        
        Track_Parent = G.transform;
        Track_Parent.name = "Track_" + Track_Number.ToString();
    }

    void Set_Start_Object()
    {
        Current_Track_Number++;

        GameObject G = Instantiate(TL.Start_Obj, Track_Parent.position, Track_Parent.rotation);
        G.transform.SetParent(Track_Parent);
        G.name = "_" + TL.Start_Obj.name;
        Current_Track_Objs.Add(G.transform);
        Current_Parent = G.GetComponent<My_Ends>().Ends[0];
    }

    void Set_End_Object()
    {
        Current_Track_Number++;
        int Index = Random.Range(0, Total_Ends);
        GameObject G = Instantiate(TL.End_Objss[Index], Current_Parent.position, Current_Parent.rotation);
        G.transform.SetParent(Track_Parent);
        G.name = "_" + TL.End_Objss[Index].name;
        Current_Track_Objs.Add(G.transform);
        Current_Parent = G.GetComponent<My_Ends>().Ends[0];
        this.enabled = false;
        NextTrack = false;
    }

    void Generate_Other_Objects()
    {
        Current_Track_Number++;
        int Index = Random.Range(0, Total_Tracks);
        GameObject G = Instantiate(TL.Track_Objs[Index], Current_Parent.position, Current_Parent.rotation);
        G.transform.SetParent(Track_Parent);
        G.name = TL.Track_Objs[Index].name;        
        Current_Track_Objs.Add(G.transform);
        Current_Parent = G.GetComponent<My_Ends>().Ends[0];

        // The count includes the start piece, so Max_Objs 5 yields start, three middle pieces and
        // end. At least one middle piece is always placed, so Max_Objs 2 still gives three pieces.
        if (Current_Track_Number < Max_Objs - 1)
        {
            Generate_Other_Objects();
        }
        else
        {
            Set_End_Object();
        }
    }

    void Update()
    {
        Clear_All_Tracks();

        Set_Track_Parent();

        Set_Start_Object();

        Generate_Other_Objects();
    }
}
