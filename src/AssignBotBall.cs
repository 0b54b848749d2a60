/*
 * Sets up a bot opponent's ball the way SyncBall sets up a remote player's ball: it survives scene
 * loads, takes the inspector shader and colour, registers as Ball_Container.Ball_Opponent and is
 * handed to any Marker. Start then places it on the player's ball.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssignBotBall : MonoBehaviour
{
    public Shader S;
    public Color C;
    public AssignPlayerBall APB;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        GetComponent<Renderer>().material.shader = S;
        GetComponent<Renderer>().material.color = C;
        Ball_Container.Ball_Opponent = gameObject;
        // PlayBot_GamePlay finds this ball by the Ball_2 tag, so the tag must stay.
        tag = "Ball_2";
        name = "Ball_Opponent";
        Marker M = FindObjectOfType<Marker>();
        if (M)
        {
            M.OpponentBall = transform;
        }
      
    }


    void Start()
    {
        Ball_Container BC = FindObjectOfType<Ball_Container>();
        if (BC)
        {


            if (Ball_Container.Ball)
            {
                transform.position = Ball_Container.Ball.transform.position;
            }
        }
    }


}
