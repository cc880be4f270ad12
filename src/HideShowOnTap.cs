using UnityEngine;
using System.Collections;

public class HideShowOnTap : MonoBehaviour
{
	public GameObject[] hideThese;
	public GameObject[] showThese;

	public GameObject[] hideSingle;
	public GameObject[] showSingle;

	void OnTap()
	{
		// HideAndShow returns null and is not a real iterator. Whether StartCoroutine accepts
		// that depends on the Unity version.
		StartCoroutine("HideAndShow");
	}
	
	/// <summary>
	/// Recursive hide and show run before the single-object ones, so a single toggle decides the
	/// final state of any object listed in both.
	/// </summary>
	IEnumerator HideAndShow(){
		foreach(GameObject g in hideThese){
			if(g != null)
				g.SetActiveRecursively(false);
		}
		foreach(GameObject g in showThese)
		{
			if(g != null)
				g.SetActiveRecursively(true);
		}
		
		foreach(GameObject g in hideSingle)
		{
			if(g != null)
				g.active = false;
		}
		foreach(GameObject g in showSingle)
		{
			if(g != null)
				g.active = true;
		}
		
		return null;
	}
}
