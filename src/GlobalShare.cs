/*
 * Captures the screen into a texture and previews it as a sprite. On request it saves the capture
 * as screencapture.png under persistent storage and sends an Android ACTION_SEND intent for that
 * file. PrepareScreenshot must have finished before Share_Screenshot, because the share encodes
 * the current screenTexture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GlobalShare : MonoBehaviour 
{
	string destination;

	public RectTransform LB, RT;
	public Camera CamUI;
	public Image Im, ImFB;

	public GameObject ImObj, ImObjFB;

	public GameObject FbLogin2;

	int LB_X, LB_Y, RT_X, RT_Y;
	int NewWidth, NewHeight;

	public Texture2D screenTexture;
	void Start () 
	{
	}

	public void PrepareScreenshot()
	{
		ImObjFB.SetActive (false);
		StartCoroutine (PrepareTheScreenshot ());

		FbLogin2.SetActive (false);
	}

	IEnumerator PrepareTheScreenshot()
	{
		// ReadPixels needs the frame fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame ();

		// Full-screen RGB24 texture with mipmaps; the one from an earlier screenshot is released.
		if (screenTexture) Destroy (screenTexture);
		screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		yield return new WaitForSeconds (0.02f);

		// The sprite spans the whole texture, with its pivot at the bottom-left corner.
		Im.sprite = Sprite.Create (screenTexture, new Rect(0.0f, 0.0f, screenTexture.width, screenTexture.height), new Vector2(0.0f, 0.0f));

		ImObj.SetActive (true);
	}
	public void Share_Screenshot()
	{
		// In the editor nothing is written or shared.
		if (!Application.isEditor) 
		{
			byte[] bytes = screenTexture.EncodeToPNG();						
			// Each share overwrites the same file.
			destination = Path.Combine (Application.persistentDataPath, "screencapture.png");
			File.WriteAllBytes(destination, bytes);		
			Invoke ("OpenSharDialogue", 0.2f);
		}
	}
	void OpenSharDialogue()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}
}
