using UnityEngine;

/// <summary>
/// Shows the chosen princess number as a label, refreshed every frame.
/// </summary>
public class DebugLoading : MonoBehaviour {

	public UILabel textLabel;

	public SendMessageOnTap princessNumber;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Yields "Load" followed by the option, e.g. "Load3".
		textLabel.text = "Load"+princessNumber.option;

	}
}
