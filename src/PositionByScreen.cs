/*
 * Places this object at a fraction of the screen size, also in edit mode. Pixels are converted to
 * UI units by UIRoot.activeHeight / Screen.height, and a fixed offset is added.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PositionByScreen : MonoBehaviour {
	public bool setX;
	public float positionByX;
	public int offsetX;
	public bool setY;
	public float positionByY;
	public int offsetY;

	UIRoot uiRoot;
    float scaleFactor;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		CheckPosition();
	}
	
	void CheckPosition() { 
		if (uiRoot == null) {
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}
        // Example: activeHeight 720, Screen.height 1080 gives 0.667; with width 1920, positionByX
        // 0.5 and offsetX 10, x becomes 1920*0.5*0.667+10 = 650.
        scaleFactor = ((float)uiRoot.activeHeight) / Screen.height;
        // Both axes are compared even when setX or setY is off; RePosition then leaves the unset
        // axis unchanged.
        if (transform.localPosition.x != Screen.width * positionByX * scaleFactor + offsetX)
        {
            RePosition();
            return;
        }

        if (transform.localPosition.y != Screen.height * positionByY * scaleFactor + offsetY)
        {
            RePosition();
            return;
        }
    }
	
	void RePosition() {
		Vector3 temp = transform.localPosition;
		if (setX) {
            temp.x = Screen.width * positionByX * scaleFactor + offsetX;
		}
		if (setY) {
            temp.y = Screen.height * positionByY * scaleFactor + offsetY;
		}
		
		transform.localPosition = temp;
	}
}
