/*
 * Every changeTime seconds, deactivates the current object in cycleObjects and moves to the next,
 * wrapping to 0. It then cross-fades animationObject to the clip at the same index and activates
 * the new object. cycleAnimations needs at least as many names as cycleObjects has entries.
 */
using UnityEngine;

public class CycleActive : MonoBehaviour {
    public float changeTime = 5;
    public GameObject[] cycleObjects;
    public string[] cycleAnimations;    
    public GameObject animationObject;

    private float nextSwitch;
    private int cycleIndex;

    void OnEnable() {
        nextSwitch = changeTime;
        cycleIndex = 0;

        foreach (GameObject go in cycleObjects) {
            go.SetActiveRecursively(false);            
        }

        // Only the first object is shown at start, and no clip is cross-faded until the first
        // switch.
        cycleObjects[0].SetActiveRecursively(true);

        foreach (string animationName in cycleAnimations) {            
            animationObject.animation[animationName].wrapMode = WrapMode.Loop;            
        }
    }

	void Update ()
	{
	    nextSwitch -= Time.deltaTime;

	    if (nextSwitch <= 0) {
            nextSwitch = changeTime;

            cycleObjects[cycleIndex].SetActiveRecursively(false);
            cycleIndex++;
            // Wraps the index; with 3 objects, index 2 becomes 3, then resets to 0.
            if (cycleIndex >= cycleObjects.Length) {
                cycleIndex = 0;
            }
            animationObject.animation.CrossFade(cycleAnimations[cycleIndex]);
            cycleObjects[cycleIndex].SetActiveRecursively(true);            
	    }
	}
}
