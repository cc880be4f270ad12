// Stand-in for the NGUI 2.x UI plug-in: the UI camera's touch handling, clipped panels, grids and draggable panels.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame: a mouse press raycasts through the camera beside it and remembers the object hit; while held,
/// mouse moves drag the nearest UIDraggablePanel on that object or above it (horizontal move in UI units =
/// pixels * UIRoot.activeHeight / Screen.height); a release within ClickDistance pixels of the press sends "OnClick".
/// </summary>
public class UICamera : MonoBehaviour
{
	public const float ClickDistance = 5f;

	GameObject mPressed;
	Vector3 mPressPos, mLastPos;
	bool mMoved;

	void Update()
	{
		Camera cam = camera;
		if (cam == null || !cam.enabled)
			return;
		Vector3 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			mPressed = Physics.Raycast(cam.ScreenPointToRay(pos), out hit) ? hit.collider.gameObject : null;
			mPressPos = mLastPos = pos;
			mMoved = false;
		}
		else if (Input.GetMouseButton(0) && mPressed != null && pos != mLastPos)
		{
			if ((pos - mPressPos).magnitude > ClickDistance)
				mMoved = true;
			UIDraggablePanel panel = FindDraggable(mPressed.transform);
			if (panel != null)
			{
				UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
				float scale = root != null ? (float)root.activeHeight / Screen.height : 1f;
				panel.Drag((pos.x - mLastPos.x) * scale);
			}
			mLastPos = pos;
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (mPressed != null && !mMoved && (pos - mPressPos).magnitude <= ClickDistance)
				mPressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			mPressed = null;
		}
	}

	static UIDraggablePanel FindDraggable(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			UIDraggablePanel panel = t.GetComponent<UIDraggablePanel>();
			if (panel != null)
				return panel;
		}
		return null;
	}
}

public class UIPanel : MonoBehaviour
{
	// Clip window: x, y = centre offset, z, w = size.
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Lays the active children out in a row, sorted by name: child i at local (i * cellWidth, 0, 0).</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.active)
				children.Add(child);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(i * cellWidth, 0f, 0f);
	}
}

/// <summary>
/// A panel dragged sideways by UICamera: its localPosition.x moves by the drag and the clipRange of the UIPanel
/// beside it the opposite way, so the visible window stays put. ResetPosition() restores both as first seen.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	bool mSaved;
	Vector3 mStartPos;
	Vector4 mStartClip;

	void Awake()
	{
		Save();
	}

	void Save()
	{
		if (mSaved)
			return;
		mSaved = true;
		mStartPos = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			mStartClip = panel.clipRange;
	}

	public void ResetPosition()
	{
		Save();
		transform.localPosition = mStartPos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.clipRange = mStartClip;
	}

	public void Drag(float dx)
	{
		Save();
		Vector3 pos = transform.localPosition;
		pos.x += dx;
		transform.localPosition = pos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			clip.x -= dx;
			panel.clipRange = clip;
		}
	}
}
