// Stand-in for the game framework's UI and utility layer: a small replacement written from its callers
// (UIPanelTrophyAchievements, UIPanelDataDisplay, UIPanelLoadingObject, UIPanelLoadingProgressObject,
// UINotificationAchievement): the panel base, notification types, the messenger, logging and extension helpers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAppPanel : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Init()
	{
	}
}

public enum UINotificationType
{
	Achievement
}

public enum UINotificationState
{
	Hidden,
	Showing
}

public class UINotificationItem
{
	public string code;
	public string title;
	public string description;
	public string icon;
	public string score;
	public UINotificationType notificationType;
}

public static class ContentMessages
{
	public const string ContentProgressMessage = "content-progress-message";
}

public delegate void Callback<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

// Listeners by event name; all are dropped when the engine is cleared.
public static class Messenger<T1, T2, T3>
{
	static readonly Dictionary<string, List<Callback<T1, T2, T3>>> listeners = new Dictionary<string, List<Callback<T1, T2, T3>>>();

	static Messenger()
	{
		Engine.Cleared += () => listeners.Clear();
	}

	public static void AddListener(string eventType, Callback<T1, T2, T3> handler)
	{
		List<Callback<T1, T2, T3>> list;
		if(!listeners.TryGetValue(eventType, out list))
		{
			list = new List<Callback<T1, T2, T3>>();
			listeners[eventType] = list;
		}
		list.Add(handler);
	}

	public static void RemoveListener(string eventType, Callback<T1, T2, T3> handler)
	{
		List<Callback<T1, T2, T3>> list;
		if(listeners.TryGetValue(eventType, out list))
		{
			list.Remove(handler);
		}
	}

	public static void Broadcast(string eventType, T1 arg1, T2 arg2, T3 arg3)
	{
		List<Callback<T1, T2, T3>> list;
		if(listeners.TryGetValue(eventType, out list))
		{
			foreach(Callback<T1, T2, T3> handler in list.ToArray())
			{
				handler(arg1, arg2, arg3);
			}
		}
	}
}

public static class LogUtil
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}

public static class ObjectUtil
{
	public static T FindObject<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
	}
}

public static class FrameworkExtensions
{
	public static void DestroyChildren(this GameObject gameObject)
	{
		foreach(Transform child in gameObject.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public static void Show(this GameObject gameObject)
	{
		gameObject.SetActiveRecursively(true);
	}

	public static void Hide(this GameObject gameObject)
	{
		gameObject.SetActiveRecursively(false);
	}

	public static Vector3 WithY(this Vector3 vector, float y)
	{
		return new Vector3(vector.x, y, vector.z);
	}
}
