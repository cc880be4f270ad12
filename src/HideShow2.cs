/*
 * On a left mouse press, casts a ray from the object named "Camera" through the cursor. When the
 * first collider hit is this object's own collider, it sends "DoStuff" to every script on this
 * GameObject. The DoStuff here hides and shows two pairs of object lists in order.
 */
using UnityEngine;

public class HideShow2 : MonoBehaviour
{
    public GameObject[] HideThese;
    public GameObject[] ShowThese;
    public GameObject[] HideThese2;
    public GameObject[] ShowThese2;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit;
            // Looks up the camera by name on each press; an object named "Camera" with a camera
            // component must exist.
            if (Physics.Raycast(GameObject.Find("Camera").camera.ScreenPointToRay(Input.mousePosition), out hit)) {
                if (hit.collider == collider) {
                    SendMessage("DoStuff");
                }
            }
        }
    }

	void DoStuff()
	{
		foreach (GameObject go in HideThese) {
			// Null entries are skipped, so empty slots in the lists are allowed.
			if (go != null)
				go.SetActiveRecursively(false);
		}

		foreach (GameObject go in ShowThese) {
			if (go != null)
				go.SetActiveRecursively(true);
		}

		// The second pair runs after the first, so an object in HideThese2 is hidden even if
		// ShowThese showed it.
		foreach (GameObject go in HideThese2) {
			if (go != null)
				go.SetActiveRecursively(false);
		}
		
		foreach (GameObject go in ShowThese2) {
			if (go != null)
				go.SetActiveRecursively(true);
		}
	}
}
