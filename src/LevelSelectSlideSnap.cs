/*
 * Snaps a horizontally dragged panel of save slots to the nearest grid cell when a drag ends, and
 * points the load and save buttons at the slot there. SetSnap picks the target position, Update
 * eases the panel toward it each frame, and a new drag stops the easing. The drag listeners are
 * added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class LevelSelectSlideSnap : MonoBehaviour
{
    public UIGrid uiGridSorter;
    public UIPanel uiPanelSorter;
    public Transform uiPanelTransform;
    public float xClippingOffsetInitial;
    public float xTransformOffsetInitial;
    public bool isSnapping = false;
    public SendMessageOnTap loadButton, saveButton;
    public float frameOffset;
        
    /// <summary>
    /// Slot spacing, taken from the grid's cell width.
    /// </summary>
    public float gridOffset { get { return uiGridSorter.cellWidth; } }

    public float desiredPosition = 999999f;

    void Start()
    {
        // Captured once in Start, so offsets are measured from the layout at that time.
        xClippingOffsetInitial = uiPanelSorter.clipRange.x;
        xTransformOffsetInitial = transform.localPosition.x;
    }
    
    void OnEnable()
    {
        FingerGestures.OnDragEnd += SetSnap;
        FingerGestures.OnDragBegin += StopSnapping;
    }
    
    void OnDisable()
    {
        FingerGestures.OnDragEnd -= SetSnap;
        FingerGestures.OnDragBegin -= StopSnapping;
    }

    void SetSnap(Vector2 pos1)
    {
        float cOff = uiPanelTransform.localPosition.x - xClippingOffsetInitial;
        
        // Rounds the offset to the nearest slot for drags to the left: with cells of 100, -160
        // gives -2 and -140 gives -1.
        int snap = (int) (cOff/gridOffset + (Mathf.Abs(cOff % gridOffset) > (gridOffset * 0.5f) ? -1 : 0));
        
        // Snaps run negative, so a drag past the end comes back to the last shown slot.
        int slots = uiGridSorter.GetComponentsInChildren<PrincessSaveNode>().Length;
        if(snap <= -slots)
        {
            snap = 1 - slots;
        }

        // Capped at 0, so the panel can rest no further right than the first slot; snap -2 gives
        // -200.
        desiredPosition = Mathf.Min(snap * gridOffset, 0);

        UpdateChildButton(desiredPosition);

        isSnapping = true;
    }

    void UpdateChildButton(float atDesiredPosition)
    {
        GameObject selectedObject = null;

        foreach(Transform child in uiGridSorter.GetComponentsInChildren<Transform> ())
        {
            if(child == uiGridSorter.transform)
                continue;

            if(child.transform.parent != uiGridSorter.transform)
                continue;

            // A direct child of the grid counts as selected when it lies within 50 units of the
            // snap point, such as a child at x 200 for position -200.
            if(Mathf.Abs(child.transform.localPosition.x + atDesiredPosition) < 50)
            {
                selectedObject = child.gameObject;
                break;
            }
        }

        if(selectedObject != null)
        {
            saveButton.option = selectedObject.GetComponent<PrincessSaveNode>().princessNumber;
            loadButton.option = selectedObject.GetComponent<PrincessSaveNode>().princessNumber;
        }
    }

    void StopSnapping(Vector2 pos1, Vector2 pos2)
    {
        isSnapping = false;
    }

    void Update()
    {
        UpdateSnap();
    }

    void UpdateSnap()
    {
        if(!isSnapping)
            return;
            
        frameOffset = uiPanelTransform.localPosition.x - desiredPosition;
		// Moves four times the frame time's fraction of the remaining gap each frame, so the panel
		// slows as it nears the target.
		frameOffset *= Time.deltaTime * 4f;

        Vector3 endPos = uiPanelTransform.localPosition;
        endPos.x -= frameOffset;
        uiPanelTransform.localPosition = endPos;

        Vector4 tempClip = uiPanelSorter.clipRange;
        // The clip moves opposite to the transform, so the visible window stays in place while the
        // content slides.
        tempClip.x += frameOffset;
        uiPanelSorter.clipRange = tempClip;

        // Follows the grid's layout, which a rebuilt list gets a frame later.
        UpdateChildButton(desiredPosition);
    }
}
