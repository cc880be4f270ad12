/*
 * Every colorChangeRate seconds, recolors each child renderer with one of six fixed colors, picked
 * at random for each pane.
 */
using UnityEngine;

public class ChangeDiscoFloorColors : MonoBehaviour {

	public float colorChangeRate;
	private Renderer[] floorPanes;
	
	void Start () {
		floorPanes = gameObject.GetComponentsInChildren<Renderer>();
		// The first call runs with no delay, and InvokeRepeating keeps the colorChangeRate it read
		// here, so later edits to the field don't change the rate.
		InvokeRepeating("ChangeColors",0f,colorChangeRate);
	}
	
	void ChangeColors () {
		foreach(Renderer pane in floorPanes)
		{
			// The integer overload excludes 6, so val runs from 0 to 5 and always matches a case.
			int val = Random.Range(0,6);
			
			switch(val)
			{
					case 0:
					pane.material.color = new Color32(82, 13, 13, 255);
					break;
					case 1:
					pane.material.color = new Color32(13, 82, 73, 255);
					break;
					case 2:
					pane.material.color = new Color32(34, 82, 13, 255);
					break;
					case 3:
					pane.material.color = new Color32(82, 67, 13, 255);
					break;
					case 4:
					pane.material.color = new Color32(57, 13, 82, 255);
					break;
					case 5:
					pane.material.color = new Color32(13, 24, 82, 255);
					break;
			}
		}
		
	}
	
	
}
