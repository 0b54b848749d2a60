/*
 * Holds skin data as parallel arrays indexed by zero-based ball number. Start_Game reads
 * TexturesBall and meshType at the same index and uses the meshType entry to choose MeshGolf or
 * MeshSports.
 */
using UnityEngine;

public class Skins_Container : MonoBehaviour {

    public enum MeshType
    {
        MeshGolf, 
        MeshSports
    }

    public Texture[] TexturesBall;
    public Texture[] TexturesTrack;

    public string[] BallNames;

    public StoreManager.Balls_Category[] BallCategory;

    public int[] IDs_Track;
    public bool[] BallsIncluded;
    public MeshType[] meshType;

    public Mesh MeshGolf;
    public Mesh MeshSports;
}
