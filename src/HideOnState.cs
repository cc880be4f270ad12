using UnityEngine;

/// <summary>
/// Deactivates itself when trackers are known, or when none are if hideOnTrackers is false.
/// </summary>
public class HideOnState : MonoBehaviour {
    public bool hideOnTrackers = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if ((hideOnTrackers && CameraController.knownTrackers.Count != 0) || 
		    (!hideOnTrackers && CameraController.knownTrackers.Count == 0))  {
            // Nothing here re-enables the object.
            gameObject.SetActiveRecursively(false);
        }
	}
}
