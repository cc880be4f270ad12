/*
 * Whenever this object is enabled, activates every listed object along with its children.
 */
using UnityEngine;

public class EnableOtherOnEnable : MonoBehaviour {
	public GameObject[] enableThese;

	void OnEnable(){
		foreach(GameObject g in enableThese){
			g.SetActiveRecursively(true);
		}
	}
}
