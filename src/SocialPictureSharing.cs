/*
 * Captures a screenshot with the UI camera off and a watermark drawn in, loads it back as a
 * preview and shows the save buttons. CaptureScreenshotShowPrompt starts this. SaveLocal and
 * SaveFacebook use the file path and preview texture it leaves behind, so they depend on a
 * finished capture. HandlePost takes the post's result, and ClosePrompt hides the prompt panels.
 */
using UnityEngine;
using System.Collections;

public class SocialPictureSharing : MonoBehaviour {
	public static SocialPictureSharing instance;
	public string screenShotPrefix = "Screenshot";
	public string facebookFlavorText = "TAKEN WITH GENERICPOPARTITLE3D";

	int ssIndex;
	string fileName;
	string filePath;


	#region game objects
	public UIRoot uiRoot;
	public GameObject screenshotPreviewObject;
	public Renderer screenshotPreviewObjectRend;
	public GameObject screenshotBorder;
	public GameObject buttonFunctions;
	public GameObject saveSuccessful;
	public GameObject savePending;
	public AudioClip shutterSound;
	public Texture watermark;
	public GameObject whiteFlash;
	#endregion
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake () {
		instance = this;
	}

	#region Public

	public void CaptureScreenshotShowPrompt()
	{
		StartCoroutine(ProcessScreenshot());
	}

	public void SaveLocal()
	{
		// With no captured file the gallery save is skipped, but the success panel still appears.
		if(System.IO.File.Exists(filePath))
		{
			EtceteraAndroid.saveImageToGallery(filePath, "DressDesignAR Princess");
		}
		saveSuccessful.SetActiveRecursively(true);
	}

	public void SaveFacebook()
	{
		// When not logged in, only the login is shown, and a further tap is needed to post.
		if(!SocialNetworks.IsLoggedInFacebook()){
			
			SocialNetworks.ShowLoginFacebook();
		}else{
			
			// The cast expects the Texture2D that ProcessScreenshot put on the preview, encoded at
			// quality 100.
			JPGEncoder encoder = new JPGEncoder((Texture2D)screenshotPreviewObjectRend.material.mainTexture, 100);
			encoder.doEncoding();
			byte[] bytes = encoder.GetBytes();
			
			Facebook.instance.postImage( bytes , facebookFlavorText, HandlePost );
			savePending.SetActiveRecursively(true);
		}
	}

	public void HandlePost(string message, object result)
	{
		savePending.SetActiveRecursively(false);
		// A message is the post's error: it is shown instead of the success.
		if(message != null)
			EtceteraBridge.AlertMessage(message);
		else
			saveSuccessful.SetActiveRecursively(true);
	}

	public void ClosePrompt()
	{
		buttonFunctions.SetActiveRecursively(false);
		savePending.SetActiveRecursively(false);
		saveSuccessful.SetActiveRecursively(false);
	}

	#endregion

	#region Private

				
	IEnumerator ProcessScreenshot()
	{
		// Waits for unused assets to be unloaded before the capture begins.
		yield return Resources.UnloadUnusedAssets();
		
		NGUITools.PlaySound(shutterSound);

		if(whiteFlash != null)
			whiteFlash.SetActiveRecursively(true);
		
		fileName = string.Format("Princess.png", ssIndex);
		filePath = Application.persistentDataPath + "/" + fileName;
		Debug.Log("Waiting for save...");
		if(System.IO.File.Exists(filePath))
		{
			Debug.Log("Deleting");
			System.IO.File.Delete(filePath);
		}
		// The deletion is waited out, so the existence check after the capture only sees the new
		// file.
		while(System.IO.File.Exists(filePath))
		{
			yield return null;
		}


		Debug.Log("WaitFrame");
		
		Camera uiCam = uiRoot.GetComponentInChildren<Camera>();
		uiCam.enabled = false;

	    // The 50 by 30 watermark sits 10 pixels in from the right edge; on a screen 960 wide it
	    // spans x 900 to 950.
	    Rect drawPosition = new Rect(Screen.width - 60, Screen.height  - 40, 50, 30);
				
		// Drawing after the end of the frame puts the watermark on the finished image that gets
		// captured.
		yield return new WaitForEndOfFrame();
		
		Graphics.DrawTexture(drawPosition, watermark );
		Application.CaptureScreenshot(fileName);
		
		// The screen is grabbed at the end of a later frame, so the watermark is drawn again each
		// frame and the UI camera stays off until the file is written.
		while(!System.IO.File.Exists(filePath))
		{
			Debug.Log("Capture");
			yield return new WaitForEndOfFrame();
			Graphics.DrawTexture(drawPosition, watermark );
		}
		uiCam.enabled = true;
		
		Debug.Log("Loading");
		// The written file is read back through WWW into a screen-sized texture for the preview.
		Texture2D tex2D = new Texture2D(Screen.width,Screen.height);
		WWW www = new WWW("file://" + filePath);
		while(!www.isDone)
		{
			yield return null;
		}
		www.LoadImageIntoTexture(tex2D);
		screenshotPreviewObjectRend.material.mainTexture = tex2D;
		Debug.Log("Finish");
		screenshotBorder.active = true;
		screenshotPreviewObject.active = true;
		if(buttonFunctions != null)
			buttonFunctions.SetActiveRecursively( true);
	}
	#endregion
}
