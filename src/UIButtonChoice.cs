/*
 * Sends this object's name to MakeSelection on the UI controller when tapped.
 */
using UnityEngine;

public class UIButtonChoice : MonoBehaviour {

	public void OnTap () {
		Debug.Log("Tappd "+name);
		UIController.instance.SendMessage("MakeSelection",gameObject.name,SendMessageOptions.RequireReceiver);
	}
}
