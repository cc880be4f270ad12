// Stand-in for Vuforia (QCAR), the AR camera device and its image tracker: a plain stand-in, since the real
// device service can't be had here. Nothing is seen through a camera; the host reports what the camera would see
// with TrackableBehaviour.SetStatus and UserDefinedTargetBuildingBehaviour.ReportFrameQuality.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraDevice
{
	public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO }

	public static readonly CameraDevice Instance = new CameraDevice();

	// Host: the focus mode last set (a member can't share the nested enum's name).
	public FocusMode CurrentFocusMode { get; private set; }

	static CameraDevice()
	{
		Engine.Cleared += () => Instance.CurrentFocusMode = FocusMode.FOCUS_MODE_NORMAL;
	}

	public bool SetFocusMode(FocusMode mode)
	{
		CurrentFocusMode = mode;
		return true;
	}
}

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class Trackable
{
	public string Name { get; private set; }

	public Trackable(string name)
	{
		Name = name;
	}
}

public class TrackableSource
{
	public string Name { get; private set; }

	public TrackableSource(string name)
	{
		Name = name;
	}
}

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED }

	readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public Status CurrentStatus { get; private set; }
	public Trackable Trackable { get; internal set; }
	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}

	// Host: the camera now sees this target with the given status.
	public void SetStatus(Status status)
	{
		Status previous = CurrentStatus;
		CurrentStatus = status;
		foreach (ITrackableEventHandler handler in handlers.ToArray())
			handler.OnTrackableStateChanged(previous, status);
	}
}

public class ImageTargetBehaviour : TrackableBehaviour
{
	public Vector2 size;

	public Vector2 GetSize()
	{
		return size;
	}
}

public abstract class Tracker
{
	public enum Type { IMAGE_TRACKER }
}

// Data sets are always live here: nothing is tracked through a camera, so activating one only answers yes.
public class ImageTracker : Tracker
{
	public DataSet CreateDataSet()
	{
		return new DataSet();
	}

	public bool ActivateDataSet(DataSet dataSet)
	{
		return true;
	}

	public bool DeactivateDataSet(DataSet dataSet)
	{
		return true;
	}
}

public class DataSet
{
	readonly Dictionary<Trackable, TrackableBehaviour> trackables = new Dictionary<Trackable, TrackableBehaviour>();

	public TrackableBehaviour CreateTrackable(TrackableSource source, GameObject gameObject)
	{
		ImageTargetBehaviour behaviour = gameObject.GetComponent<ImageTargetBehaviour>();
		behaviour.Trackable = new Trackable(source.Name);
		trackables[behaviour.Trackable] = behaviour;
		return behaviour;
	}

	public bool Destroy(Trackable trackable, bool destroyGameObject)
	{
		TrackableBehaviour behaviour;
		if (!trackables.TryGetValue(trackable, out behaviour))
			return false;
		trackables.Remove(trackable);
		behaviour.Trackable = null;
		if (destroyGameObject)
			UnityEngine.Object.Destroy(behaviour.gameObject);
		return true;
	}
}

public class TrackerManager
{
	public static readonly TrackerManager Instance = new TrackerManager();

	ImageTracker imageTracker = new ImageTracker();

	static TrackerManager()
	{
		Engine.Cleared += () => Instance.imageTracker = new ImageTracker();
	}

	public Tracker GetTracker(Tracker.Type type)
	{
		return type == Tracker.Type.IMAGE_TRACKER ? imageTracker : null;
	}
}

public interface IUserDefinedTargetEventHandler
{
	void OnInitialized();
	void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality frameQuality);
	void OnNewTrackableSource(TrackableSource trackableSource);
}

public static class ImageTargetBuilder
{
	public enum FrameQuality { FRAME_QUALITY_NONE, FRAME_QUALITY_LOW, FRAME_QUALITY_MEDIUM, FRAME_QUALITY_HIGH }
}

public class UserDefinedTargetBuildingBehaviour : MonoBehaviour
{
	public bool mCurrentlyScanning;

	readonly List<IUserDefinedTargetEventHandler> handlers = new List<IUserDefinedTargetEventHandler>();
	bool initialized;
	TrackableSource built;

	public void RegisterEventHandler(IUserDefinedTargetEventHandler handler)
	{
		handlers.Add(handler);
		if (initialized)
			handler.OnInitialized();
	}

	void Start()
	{
		initialized = true;
		foreach (IUserDefinedTargetEventHandler handler in handlers.ToArray())
			handler.OnInitialized();
	}

	void Update()
	{
		if (built == null)
			return;
		TrackableSource source = built;
		built = null;
		foreach (IUserDefinedTargetEventHandler handler in handlers.ToArray())
			handler.OnNewTrackableSource(source);
	}

	public void StartScanning()
	{
		mCurrentlyScanning = true;
	}

	public void StopScanning()
	{
		mCurrentlyScanning = false;
	}

	// Host: the camera frame now has this quality; heard only while scanning.
	public void ReportFrameQuality(ImageTargetBuilder.FrameQuality quality)
	{
		if (!mCurrentlyScanning)
			return;
		foreach (IUserDefinedTargetEventHandler handler in handlers.ToArray())
			handler.OnFrameQualityChanged(quality);
	}

	// The new target's source reaches the handlers on the next frame, as the real builder's does.
	public void BuildNewTarget(string targetName, float sceneSizeWidth)
	{
		built = new TrackableSource(targetName);
	}
}

public class QCARRenderer
{
	public static readonly QCARRenderer Instance = new QCARRenderer();

	public bool IsVideoBackgroundInfoAvailable()
	{
		return true;
	}
}
