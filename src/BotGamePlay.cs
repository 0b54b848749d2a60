/*
 * Tidies recorded bot shots, also in the editor. Pressing Return rounds every stored position and
 * then every rotation to three decimals by formatting each component with "f3" and parsing it
 * back, e.g. 1.23456 becomes 1.235. RecordBot_GamePlay fills these lists and PlayBot_GamePlay
 * replays them.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BotGamePlay : MonoBehaviour
{
    public List<Vector3> Positions = new List<Vector3>();
    public List<Vector3> Rotations = new List<Vector3>();
    public int LevelNumber;
    public int GamePlayNumber;

    public int TotalShots;
    public int TotalFrames;
   


   
    private int CurrentPos;
    private int CurrentRot;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Return))
        {
            UpdatePos();
        }
    }

    /// <summary>
    /// Handles one frame per recursive call, from where CurrentPos last stopped up to TotalFrames;
    /// CurrentPos is not reset here, so a second Return changes nothing.
    /// </summary>
    void UpdatePos()
    {
        if (CurrentPos < TotalFrames)
        {
            Vector3 V = Positions[CurrentPos];
            V.x = float.Parse(V.x.ToString("f3"));
            V.y = float.Parse(V.y.ToString("f3"));
            V.z = float.Parse(V.z.ToString("f3"));
            Positions[CurrentPos] = V;
          
            CurrentPos++;
            UpdatePos();

        }
        else
        {
            print("Done Positions");
            UpdateRot();
        }
    }

    void UpdateRot()
    {
        if (CurrentRot < TotalFrames)
        {
            Vector3 V = Rotations[CurrentRot];
            V.x = float.Parse(V.x.ToString("f3"));
            V.y = float.Parse(V.y.ToString("f3"));
            V.z = float.Parse(V.z.ToString("f3"));
            Rotations[CurrentRot] = V;
            CurrentRot++;
            UpdateRot();
        }
        else
        {
            print("Done Rotations");
        }
    }
}
