// Stand-in for the FingerGestures touch plug-in: the gesture events the game listens to, and the host's calls
// that make a tap, a drag or a pinch (setting Input's mouse to the finger and running the frames, as a phone does).
using System;
using UnityEngine;

public static class FingerGestures
{
	public static event Action<Vector2> OnTap;
	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<int, Vector2, Vector2> OnFingerDragMove;
	/// <summary>(finger position, start position) — both the start of the drag.</summary>
	public static event Action<Vector2, Vector2> OnDragBegin;
	/// <summary>(finger position, move since the last step).</summary>
	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<Vector2> OnDragEnd;
	/// <summary>(first finger, second finger, change of the fingers' distance in pixels; positive spreads).</summary>
	public static event Action<Vector2, Vector2, float> OnPinchMove;

	static FingerGestures()
	{
		Engine.Cleared += () =>
		{
			OnTap = null;
			OnFingerDown = null;
			OnFingerDragMove = null;
			OnDragBegin = null;
			OnDragMove = null;
			OnDragEnd = null;
			OnPinchMove = null;
		};
	}

	/// <summary>Finger down at pos (one frame), then up with the tap (one frame).</summary>
	public static void Tap(Vector2 pos)
	{
		Input.SetMouse(pos, true);
		if (OnFingerDown != null)
			OnFingerDown(0, pos);
		Engine.Frame();
		Input.SetMouse(pos, false);
		if (OnTap != null)
			OnTap(pos);
		Engine.Frame();
	}

	/// <summary>Finger down at start (one frame), drag begin, then `steps` equal moves (a frame each), then up (one frame).</summary>
	public static void Drag(Vector2 start, Vector2 delta, int steps = 5)
	{
		Input.SetMouse(start, true);
		if (OnFingerDown != null)
			OnFingerDown(0, start);
		Engine.Frame();
		if (OnDragBegin != null)
			OnDragBegin(start, start);
		Vector2 pos = start;
		Vector2 step = delta / Math.Max(steps, 1);
		for (int i = 0; i < Math.Max(steps, 1); i++)
		{
			pos += step;
			Input.SetMouse(pos, true);
			if (OnFingerDragMove != null)
				OnFingerDragMove(0, pos, step);
			if (OnDragMove != null)
				OnDragMove(pos, step);
			Engine.Frame();
		}
		Input.SetMouse(pos, false);
		if (OnDragEnd != null)
			OnDragEnd(pos);
		Engine.Frame();
	}

	/// <summary>Two fingers 100 pixels either side of the screen centre change their distance by delta; one frame.</summary>
	public static void Pinch(float delta)
	{
		Vector2 centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		Vector2 half = new Vector2(100f + delta * 0.5f, 0f);
		if (OnPinchMove != null)
			OnPinchMove(centre - half, centre + half, delta);
		Engine.Frame();
	}
}
