/*
 * Drives the doll in play mode. Taps and drags in the middle band of the screen are raycast into
 * the scene and send the navigation agent there with a walk animation, and Update switches back to
 * idle on arrival. Effects pair a confetti prefab with a dance track by index, and actions play
 * named animations with the doll turned to face the AR camera. Enabling subscribes to the gesture
 * events and resets the doll; disabling unsubscribes, destroys the effect and turns the agent off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayController : MonoBehaviour {

	public Transform doll;
	public Animation dollAnim;
	public NavMeshAgent dollAgent;
	
	public Camera arCam;

	
	public GameObject[] confettiEffects;
	public AudioClip[] danceMusics;
	public int confettiIndex = 0;
	public GameObject activeConfetti = null;

	public List<string> actions;
	public int actionIndex = 0;


	public int ssIndex;


	public Transform princessPos;
	
	public UISlicedSprite effectsHighlight;
	public UISlicedSprite actionsHighlight;

	public GameObject dressLight;
	
	public GameObject[] playLights;
	
	public GameObject whiteFlash;
	
	void Start()
	{
		ssIndex = PlayerPrefs.GetInt("sIndex",0);
		ResetDoll();
		// If continuous autofocus is refused, focus is triggered again once a second, starting
		// after one second.
		if( CameraDevice.Instance != null && !CameraDevice.Instance.SetFocusMode( CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO ) )
			InvokeRepeating("AutoFocus", 1f, 1f);
	}
	
	void AutoFocus()
	{
		CameraDevice.Instance.SetFocusMode( CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO );
	}

	void CheckTap(Vector2 pos)
	{
		// Touches in the top or bottom fifth of the screen are ignored: on a screen 1000 pixels
		// high, only y from 200 to 800 moves the doll.
		if(pos.y > (Screen.height*0.8f))
			return;
		
		if(pos.y < (Screen.height*0.2f))
			return;
		Vector3 hitPos;
		RaycastHit hitInfo;
		if(Physics.Raycast(arCam.ScreenPointToRay(new Vector3(pos.x,pos.y)) , out hitInfo))
		{
			Debug.DrawLine(arCam.transform.position, hitInfo.point, Color.red, 5);
			// The hit is flattened to y = 0. Points within 2 units of this component's transform
			// do not start a walk.
			hitPos = new Vector3(hitInfo.point.x,0,hitInfo.point.z);
			if((Vector3.Distance(hitPos,transform.position)) > 2)
				MoveCharacter(hitPos);
		}
		else
		{
			return;
		}
	}


	void OnDragMove(Vector2 pos, Vector2 _delta)
	{
		if(pos.y > (Screen.height*0.8f))
			return;
		
		if(pos.y < (Screen.height*0.2f))
			return;
		Vector3 hitPos;
		RaycastHit hitInfo;
		if(Physics.Raycast(arCam.ScreenPointToRay(new Vector3(pos.x,pos.y)) , out hitInfo))
		{
			Debug.DrawLine(arCam.transform.position, hitInfo.point, Color.red, 5);
			hitPos = new Vector3(hitInfo.point.x,0,hitInfo.point.z);
			if((Vector3.Distance(hitPos,transform.position)) > 2)
				MoveCharacter(hitPos);
		}
		else
		{
			return;
		}
	}


	bool isWalking = false;
	void MoveCharacter(Vector3 destination)
	{

		isWalking = true;
		dollAnim.CrossFade("walk");
		dollAgent.destination = destination;


	}

	void Update()
	{
		// Arrival means being within 0.5 units of the agent's destination, measured from this
		// component's transform.
		if(isWalking && Vector3.Distance(dollAgent.destination, transform.position) < 0.5f)
		{
			isWalking = false;
			dollAnim.CrossFade("idle_02");
		}
	}

	void OnEnable()
	{
		FingerGestures.OnTap += CheckTap;

		FingerGestures.OnDragMove += OnDragMove;

		SetEffect(confettiIndex);
		ResetDoll();
		dollAgent.enabled = true;

		effectsHighlight.color = Color.white;
		actionsHighlight.color = new Color32( 255, 165 , 165 , 255 );
	}

	/// <summary>
	/// Detaches the doll and puts it back at the origin, turned 180 degrees and at triple scale,
	/// with the agent aimed at the origin. Any exception is swallowed, which can leave the reset
	/// half done.
	/// </summary>
	public void ResetDoll()
	{
		try 
		{

			if(doll.rigidbody != null)
				Destroy(doll.rigidbody);
			dressLight.active = false;
			doll.parent = null;
			doll.position = Vector3.zero;
			doll.rotation = Quaternion.Euler(0,180,0);
			doll.localScale = Vector3.one*3;

			dollAgent.enabled = true;
			if(dollAgent.enabled)
				dollAgent.destination = Vector3.zero;

		}
		catch (System.Exception){}
	}
	
	void OnDisable()
	{
		FingerGestures.OnTap -= CheckTap;
		
		FingerGestures.OnDragMove -= OnDragMove;

		if(activeConfetti)
			Destroy(activeConfetti);
		dollAnim.Play("idle_01");
		dollAgent.enabled = false;
	}

	public void TakeScreenShot()
	{
		Debug.Log("AttemptingScreenshot=====================");
		SocialPictureSharing.instance.CaptureScreenshotShowPrompt();
	}
	

	/// <summary>
	/// Raises and saves the counter, then deletes any earlier file and waits until it is gone.
	/// After a fixed-update step it captures, then waits for the new file before saving it to the
	/// device and showing the flash.
	/// </summary>
	IEnumerator ProcessScreenshot()
	{
		ssIndex++;
		PlayerPrefs.SetInt("sIndex",ssIndex);
		PlayerPrefs.Save();
		string fileName = "Princess.png";
		string filePath = Application.persistentDataPath + "/" + fileName;
		Debug.Log("Waiting for save...");
		if(System.IO.File.Exists(filePath))
		{
			System.IO.File.Delete(filePath);
		}
		while(System.IO.File.Exists(filePath))
		{
			yield return null;
		}
		yield return new WaitForFixedUpdate();
		Application.CaptureScreenshot(fileName);
		Debug.Log("fileTaken");
		
		while(!System.IO.File.Exists(filePath))
		{
			yield return null;
		}

		EtceteraBridge.saveImageToDevice(filePath);
		whiteFlash.active = true;

	}

	/// <summary>
	/// Sets the confetti.
	/// </summary>

	public void SetEffect(int index)
	{
		if(activeConfetti)
			Destroy(activeConfetti);
		confettiIndex = index;
		// Index 0 is the empty effect: its clip is set but not played, and no prefab is spawned.
		// danceMusics needs an entry for every confetti index.
		audio.Stop();
		audio.clip = danceMusics[confettiIndex];
		if(confettiIndex != 0)
			audio.Play();
		if (confettiIndex == 0) return;
		activeConfetti = Instantiate(confettiEffects[confettiIndex]) as GameObject;
	}

	public void NextConfetti()
	{
		confettiIndex += 1;
		// Wraps around: with 4 effects, index 3 becomes 0, which clears the effect.
		confettiIndex %= confettiEffects.Length;
		SetEffect(confettiIndex);
	}

	public void NextAction() {
		actionIndex += 1;
		actionIndex %= actions.Count;
		ChangeAction(actionIndex);
	}

	public void ChangeAction(string actionName) {
		ChangeAction(actions.IndexOf(actionName));
	}

	public void ChangeAction(int ai = 0) {
		// IndexOf returns -1 for a name that is not in actions, and that leaves everything
		// unchanged.
		if (ai == -1) return;
		actionIndex = ai;
		isWalking = false;
		// Stops the agent where it stands and turns the doll toward the camera by yaw only, so it
		// does not tilt.
		dollAgent.destination = dollAgent.transform.position;
		doll.LookAt(arCam.transform);
		Vector3 tmpAng = doll.rotation.eulerAngles;
		doll.rotation = Quaternion.Euler(0, tmpAng.y, 0);
		dollAnim.Play(actions[ai]);
		dollAnim.wrapMode = WrapMode.PingPong;

	}
	/// <summary>
	/// The selected tab gets the pink tint and the other goes white. OnEnable starts with the same
	/// colours as SelectAction.
	/// </summary>
	void SelectAction()
	{
		effectsHighlight.color = Color.white;
		actionsHighlight.color = new Color32( 255, 165 , 165 , 255 );
	}
	void SelectEffect()
	{
		actionsHighlight.color = Color.white;
		effectsHighlight.color = new Color32( 255, 165 , 165 , 255 );
	}
}
