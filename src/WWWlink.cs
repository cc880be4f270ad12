/*
 * Opens the configured address in the browser when tapped.
 */
using UnityEngine;

public class WWWlink : MonoBehaviour {
	public  string toURL;

	void OnTap()
	{
		Application.OpenURL(toURL) ;
	}
}
