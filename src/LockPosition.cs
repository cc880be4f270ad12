/*
 * After all Update calls each frame, resets the chosen local position axes to their initial
 * values. Whatever moved the object that frame is overridden on the locked axes.
 */
using UnityEngine;

public class LockPosition : MonoBehaviour {
    public bool lockX;
    public bool lockY;
    public bool lockZ;
    public float initialX;
    public float initialY;
    public float initialZ;
	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate () {
        Vector3 newPosition = transform.localPosition;
	    if (lockX) {
            newPosition.x = initialX;
        }
        if (lockY) {
            newPosition.y = initialY;
        }
        if (lockZ) {
            newPosition.z = initialZ;
        }
        transform.localPosition = newPosition;
	}
}
