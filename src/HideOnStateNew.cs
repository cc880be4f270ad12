/*
 * Each frame, deactivates this object when UIController's current state equals hideOnState. When
 * inverse is set, it does so whenever the state differs.
 */
using UnityEngine;

public class HideOnStateNew : MonoBehaviour {

	public UIController.GameState hideOnState;
    public bool inverse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (inverse)
        {
            if (UIController.instance.cState != hideOnState) {
                gameObject.SetActiveRecursively(false);
            }
        } else {
            if (UIController.instance.cState == hideOnState) {
                gameObject.SetActiveRecursively(false);
            }            
        }
	}
}
