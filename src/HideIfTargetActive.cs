/*
 * Each frame, deactivates this object and its children when target's active flag equals inverse.
 */
using UnityEngine;

public class HideIfTargetActive : MonoBehaviour {
	public GameObject target;
	public bool inverse = false;

	void Start(){
	}

	void Update(){
		if(target.active == inverse)
			gameObject.SetActiveRecursively(false);
	}
}
