/*
 * A collectible coin worth 15 when its ID is 0 and 10 otherwise, registered under its ID in the UI
 * manager's collectibles. Collecting it reports the value and ID to the multiplayer manager and
 * hides the coin.
 */
using UnityEngine;

using UnityEngine.UI;

public class MultiplayerCoinCollect : MonoBehaviour 
{
	public Text T;
	public int Val, ID;

	private PhotonMultiplayerManager PMM;
	private UI_Manager UM;
	private Transform MainCam;
	private Vector3 NewEur;
	// Use this for initialization
	void Awake () 
	{
		PMM = FindObjectOfType<PhotonMultiplayerManager>();
		UM = FindObjectOfType<UI_Manager> ();
		MainCam = Camera.main.transform;
	}

    void Start()
    {

		if (ID == 0)
		{
			Val = 15;
		} 
		else
		{
			Val = 10;
		}
        T.text = Val.ToString();
		if (UM)
			UM.CurrentCollectibles [ID] = this.gameObject;
    }
	

	public void OnCollectThis()
	{
        PMM.PlayerGotCoins(Val, ID);
        this.gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () 
	{
		// Only yaw is kept, so the coin turns to face the camera without tilting.
		this.transform.LookAt (MainCam);
		NewEur = this.transform.eulerAngles;
		NewEur.x = 0;
		NewEur.z = 0;
		this.transform.eulerAngles = NewEur;
	}
}
