/*
 * For three seconds after being enabled, fits this object's scale to the screen in UI units every
 * frame. The factor is UIRoot.activeHeight / Screen.height. Width drives x scale and height drives
 * z scale. yIsZ copies z into y. When scaleHeight is off, scaleHeightByWidth gives z the
 * width-based value. Screen changes after those three seconds are not picked up until the object
 * is re-enabled.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class ResizeByScreen : MonoBehaviour
{
    public bool scaleHeightByWidth;
    public bool scaleWidth;
    public int widthPadding;
    public float percentWidth = 1.0f;
    public bool scaleHeight;
    public int heightPadding;
    public float percentHeight = 1.0f;
    public bool yIsZ;

    float scaleFactor;

    void OnEnable()
    {
        // Started by name; OnDisable stops it and clears the checking flag.
        StartCoroutine("CheckSizeForSeconds");
    }

    bool checkingSize = false;
    UIRoot uiRoot;

    void Update() {
        if (checkingSize)
        {
            CheckSize();
            return;
        }
    }

    void OnDisable() {
        StopAllCoroutines();
        checkingSize = false;
    }

    IEnumerator CheckSizeForSeconds() {
        checkingSize = true;
        // The checking window is fixed at three seconds from enable.
        yield return new WaitForSeconds(3);
        checkingSize = false;
        StopCoroutine("CheckSizeForSeconds");
    }

	void CheckSize() { 
		if (uiRoot == null) {
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}

        // Example: activeHeight 640, Screen.height 1280 gives 0.5; width 720, percentWidth 1,
        // widthPadding 20 gives x = 720*0.5*1-20 = 340.
        scaleFactor = ((float)uiRoot.activeHeight) / Screen.height;
		if (scaleWidth) {
			if (transform.localScale.x != Screen.width * scaleFactor * percentWidth - widthPadding) {
				ResizeMe();
				return;
			}
		}
		if (scaleHeight) {
			// Height is compared against z scale, not y.
			if (transform.localScale.z != Screen.height * scaleFactor * percentHeight  - heightPadding) {
				ResizeMe();
				return;
			}
		}
	}
	
	void ResizeMe() {
		Vector3 temp = transform.localScale;
		if (scaleWidth) {
			temp.x = Screen.width * scaleFactor * percentWidth - widthPadding;
		}
		if (scaleHeight) {
			temp.z = Screen.height * scaleFactor * percentHeight - heightPadding;
			if (yIsZ) {
				temp.y = temp.z;
			}
		} else if (scaleHeightByWidth) {
            temp.z = Screen.width * scaleFactor * percentWidth - widthPadding;
            if (yIsZ) {
                temp.y = temp.z;
            }
        } 
		transform.localScale = temp;
	}
}
