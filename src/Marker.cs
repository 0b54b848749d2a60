/*
 * Places an avatar marker on the opponent's ball, turned about the vertical axis to face
 * LookAtTarget. The marker is destroyed when GameType is 0. Start finds the multiplayer manager
 * and the object tagged Ball_2, and if that ball is missing it reports a disconnect while loading.
 */
using UnityEngine;
using UnityEngine.UI;
public class Marker : MonoBehaviour 
{
	public Image ImAvatar;
	public bool isStarted;
	public Transform VectorObj, OpponentBall, LookAtTarget;
	private Vector3 NewEur;

	public PhotonMultiplayerManager PMM;
	public GameObject BallShadow;
	public CanvasGroup CG;
	void Start () 
	{

		if (PlayerPrefs.GetInt("GameType", 0) == 0)
		{
			Destroy (this.gameObject);
			return;
		}
		PMM = FindObjectOfType<PhotonMultiplayerManager>();

		if(PMM)
			ApplyOpponentMarker (PMM.S_Opponent);
		
		GameObject g = GameObject.FindWithTag ("Ball_2");
		if (g)
			OpponentBall = g.transform;

		else
		{
			PMM.WhenPlayerDisconnectedWhileLoading ();
		}
	}


	public void ApplyOpponentMarker(Sprite S)
	{
		ImAvatar.sprite = S;
		isStarted = true;
	}
	// Update is called once per frame
	void Update () 
	{
		// VectorObj does the full look-at, and only its yaw is copied, so the marker stays
		// upright.
		if (isStarted && OpponentBall)
		{
			transform.position = OpponentBall.position;
			VectorObj.position = transform.position;
			VectorObj.LookAt (LookAtTarget);
			NewEur = transform.eulerAngles;
			NewEur.x = 0;
			NewEur.y = VectorObj.eulerAngles.y;
			NewEur.z = 0;
			transform.eulerAngles = NewEur;
			CG.alpha = 1;
			BallShadow.SetActive (true);
		} 
		else
		{
			// With no avatar applied or no ball found, the marker and its shadow are hidden.
			CG.alpha = 0;
			BallShadow.SetActive (false);
		}
	}
}
