/*
 * On click, sends the named message to the target's GameObject; no error is raised if nothing
 * handles it.
 */
using UnityEngine;

public class SendMessageOnClick2 : MonoBehaviour {
	public Transform target;
	public string  message;

	void OnClick() {
		target.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
