/*
 * Runs the dress-up view. In Body or Head zoom the doll is parented to an anchor. A tap toggles
 * auto-rotation, a drag spins the doll, a drag that starts on BalloonHit moves the hold anchor,
 * and a pinch moves the active anchor. Gestures are subscribed only when the view is enabled in
 * INTRO. Update damps the spin and re-runs ResetDoll when the zoom mode changes or the doll loses
 * its parent.
 */
using UnityEngine;
using System.Collections;

public class DressController : MonoBehaviour {

    public GameObject doll, cameraModeObject;
    public Transform princessHoldPos, princessHeadPos;
    public GameObject dressLight;
	public GameObject[] playLights;
    public Camera UICam;
    public NavMeshAgent dollAgent;

	public ZoomMode cZoom = ZoomMode.Body, lZoom; 

	public enum ZoomMode {Head, Body, None} 
	/// <summary>
	/// Local z limits for the anchors. At or below a limit, positive pinch deltas are ignored.
	/// </summary>
	float maxHoldZ = 1.229432f;
	float maxHeadZ = 0.6024181f;
	/// <summary>
	/// Anchor local positions are captured in Start and restored by each ResetDoll.
	/// </summary>
	Vector3 startingHoldZ, startingHeadZ;
	public bool autoRotateActive;
	
	bool isWaving;

    public float autoRotateSpeed = 10.0f;

    void Start()
    {
		startingHoldZ = princessHoldPos.localPosition;
		startingHeadZ = princessHeadPos.localPosition;
        ResetDoll();
    }

    void OnEnable()
    {
        // Outside INTRO nothing is subscribed. OnDisable still removes the handlers, which does
        // nothing for delegates that were never added.
        if (UIController.instance.cState != UIController.GameState.INTRO)
            return;

		dollAgent.enabled = false;
        cZoom = ZoomMode.Body;

        ResetDoll();

        FingerGestures.OnTap += OnTap;
		FingerGestures.OnDragBegin += HandleDragBegin;
		FingerGestures.OnDragEnd += HandleDragEnd;
        FingerGestures.OnDragMove += OnDragMove;
        FingerGestures.OnPinchMove += OnPinchMove;
    }

    void OnDisable()
    {
		if(dressLight != null)
			dressLight.active = false;
		
        cZoom = ZoomMode.None;

        FingerGestures.OnTap -= OnTap;
		FingerGestures.OnDragBegin -= HandleDragBegin;
		FingerGestures.OnDragEnd -= HandleDragEnd;
        FingerGestures.OnDragMove -= OnDragMove;
        FingerGestures.OnPinchMove -= OnPinchMove;
    }

    void Update()
    {
		// Turns the doll about its own up axis at autoRotateSpeed degrees per second, in the
		// negative direction, and pauses while cameraModeObject is active.
		if(autoRotateActive && !cameraModeObject.active)
			doll.transform.Rotate(Vector3.up*Time.deltaTime*-autoRotateSpeed);

        if (doll.rigidbody != null)
        {
            // Spin above 1 rad/s loses 20% each frame, and spin at or below 1 is zeroed. For
            // example, 5 becomes 4, 3.2, 2.56, 2.05, 1.64, 1.31, 1.05, 0.84, then 0.
            if (doll.rigidbody.angularVelocity.magnitude > 1)
                doll.rigidbody.angularVelocity *= 0.8f;
            else if (doll.rigidbody.angularVelocity.magnitude < -1)
                doll.rigidbody.angularVelocity *= -0.8f;
            else
                doll.rigidbody.angularVelocity = Vector3.zero;
        }

		if(cZoom != lZoom)
			ResetDoll();

		// A doll unparented during a zoom mode is reattached.
		if(doll.transform.parent == null && cZoom != ZoomMode.None)
			ResetDoll();
    }
	
    bool isPositioning;

    void OnTap(Vector2 _pos)
    {
        // A tap on anything the UI camera's ray hits leaves auto-rotation unchanged.
        if (!isUICamBlocked)
            autoRotateActive = !autoRotateActive;
		
    }
	
	void HandleDragBegin(Vector2 fingerPos, Vector2 delta)
	{
       if (cZoom == ZoomMode.None || !cameraModeObject.active) return;

        RaycastHit hit;

        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0f)), out hit))
        {
            if (hit.collider.gameObject.name == "BalloonHit")
                isPositioning = true;
        }

	}
	
	void HandleDragEnd(Vector2 fingerPos)
	{
		isPositioning = false;
	}
	
	public void TakeScreenShot()
	{
		Debug.Log("AttemptingScreenshot=====================");
		
		SocialPictureSharing.instance.CaptureScreenshotShowPrompt();
	}
	
	IEnumerator Wave()
	{
		isWaving = true;
		
		this.transform.parent.gameObject.animation.CrossFade("twirl");
		
		yield return new WaitForSeconds(0.5f);
		
		this.transform.parent.gameObject.animation.CrossFade("idle_01");
		
		isWaving = false;
		StopCoroutine("Wave");
	}
	
	/// <summary>
	/// True when a ray from the UI camera through the mouse position hits any collider within 100
	/// units.
	/// </summary>
	public bool isUICamBlocked
	{
		get
		{
			return Physics.Raycast(UICam.ScreenPointToRay(Input.mousePosition), 100);
		}
	}
	
    void OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
		if(isPositioning)
		{
			// Puts the anchor 10 units along the touch ray and 2 units toward world -z, then
			// restores its local z, so the finger moves it only in local x and y.
			float originalHoldZ = princessHoldPos.localPosition.z;
	        Ray ray = Camera.main.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0f));
			Vector3 p = ray.origin + ray.direction*10f + Vector3.forward*-2f;
			princessHoldPos.position = p;
            p = new Vector3(princessHoldPos.localPosition.x, princessHoldPos.localPosition.y, originalHoldZ);
            princessHoldPos.localPosition = p;
			return;
		}
		
		if(isUICamBlocked)
			return;
		
		// The rigidbody is added on the first spin drag, with position frozen, no gravity and no
		// angular drag, so only Update slows the spin.
		if (doll.rigidbody == null)
		{
			doll.AddComponent<Rigidbody>();
			doll.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		
			doll.rigidbody.useGravity = false;
			doll.rigidbody.angularDrag = 0;
		}
		
		autoRotateActive = false;

        // Each drag replaces the spin. A delta.x of 5 gives -5 rad/s about the doll's up axis.
        doll.rigidbody.angularVelocity = doll.transform.up * -delta.x;
    }

    void OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (cZoom == ZoomMode.Body)
        {
			// Past the limit, only negative deltas act. Motion is along world up at a hundredth of
			// the delta, so -20 moves the anchor down 0.2 units.
			if(princessHoldPos.localPosition.z <= maxHoldZ && delta > 0)
				return;
				
			princessHoldPos.position += Vector3.up * (delta * 0.01f);
		}
		else if (cZoom == ZoomMode.Head)
		{
			if(princessHeadPos.localPosition.z <= maxHeadZ && delta > 0)
				return;
				
			princessHeadPos.position += Vector3.up * (delta * 0.01f);
		}
	}
	
	void ZoomHead()
	{
		cZoom = ZoomMode.Head;
	}
	
	void ZoomBody()
	{
		cZoom = ZoomMode.Body;
	}

    public void ResetDoll()
    {
		
		// Returns until Start has captured the anchors, which covers an OnEnable that runs before
		// Start.
		if(startingHoldZ == Vector3.zero) return;
		
			princessHoldPos.localPosition = startingHoldZ ;
			princessHeadPos.localPosition = startingHeadZ ;

        // Body and Head zoom attach the doll to their anchor with an identity local transform and
        // swap the play lights for the dress light. None leaves the doll where it is.
        if (cZoom == ZoomMode.Body)
        {
            dressLight.active = true;
			
			foreach(GameObject go in playLights)
			{
				go.active = false;
			}

            doll.transform.parent = princessHoldPos;
            doll.transform.localPosition = Vector3.zero;
            doll.transform.localRotation = Quaternion.identity;
            doll.transform.localScale = Vector3.one;
        }
        else if (cZoom == ZoomMode.Head)
        {
			autoRotateActive = false;
            dressLight.active = true;
			
			foreach(GameObject go in playLights)
			{
				go.active = false;
			}

            doll.transform.parent = princessHeadPos;
            doll.transform.localPosition = Vector3.zero;
            doll.transform.localRotation = Quaternion.identity;
            doll.transform.localScale = Vector3.one;
        }
		else {}
		
		// Recording the applied mode stops Update from resetting the doll again until cZoom
		// changes.
		lZoom = cZoom;
    }

}
