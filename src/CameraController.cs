/*
 * Keeps a shared list of the tracker objects currently registered; while it is empty, the camera
 * is held at the pose it had in Awake and a warning is shown. AddTracker and RemoveTracker notice
 * when the list goes from none to some and from one to none, and both cases reset the doll during
 * Play. Awake has to run before AddTracker or RemoveTracker, since both call through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {
	public static List<GameObject> knownTrackers;
	
	public static CameraController Instance;
	
	public PlayController playController;
	public Vector3 startPosition;
	public Quaternion startRotation;

	public GameObject NoTrackerWarning;
	void Awake()
	{
		if(knownTrackers == null)
			knownTrackers = new List<GameObject>();
		Instance = this;
		startPosition = transform.position;
		startRotation = transform.rotation;
	}


	void Update()
	{
		if(knownTrackers.Count == 0)
		{
			transform.position = startPosition;
			transform.rotation = startRotation;
			// The warning is only raised outside the Dress state; this branch never hides it
			// again.
			if(!NoTrackerWarning.active && UIController.instance.cState != UIController.GameState.Dress)
				NoTrackerWarning.SetActiveRecursively(true);
		}
		else if(NoTrackerWarning.active)
		{
			NoTrackerWarning.SetActiveRecursively(false);
		}
	}
	
	public void TrackersFound()
	{
		if(UIController.instance.cState == UIController.GameState.Play)
			playController.ResetDoll();
	}
	
	public void TrackersLost()
	{
		if(UIController.instance.cState == UIController.GameState.Play)
			playController.ResetDoll();
	}
	
	public static void AddTracker(GameObject go )
	{
		if(knownTrackers == null)
			knownTrackers = new List<GameObject>();
		// Checked before the add, so TrackersFound runs only on the step from zero trackers to
		// one.
		if(knownTrackers.Count == 0)
			Instance.TrackersFound();
			
		if(!knownTrackers.Contains(go))
			knownTrackers.Add(go);
	}
		
	public static void RemoveTracker(GameObject go )
	{
		if(knownTrackers == null)
			knownTrackers = new List<GameObject>();
		// A count of 1 is read as the last tracker leaving, so TrackersLost runs before the
		// removal.
		if(knownTrackers.Count == 1)
			Instance.TrackersLost();
		knownTrackers.Remove(go);
	}
	
	
	
}
