using UnityEngine;

/// <summary>
/// Forwards a tap to the receiver as the named message carrying the option number.
/// </summary>
public class SendMessageOnTap : MonoBehaviour {

	public GameObject messageReceiver;
	public string message;
	
	public int option;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTap()
	{
		// A receiver without the method is silently ignored.
		messageReceiver.SendMessage(message,option,SendMessageOptions.DontRequireReceiver);
	}
}
