// Stand-in for the Unity engine (UnityEngine), version 3.x: objects, components, transforms, Unity's
// messages, coroutines and timers, the frame loop the engine runs, input, time, logging and PlayerPrefs.
// The real engine can't be had here; this runs the game's scripts the way Unity 3 calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName = string.Empty;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		/// <summary>
		/// An empty body in this stub: the object gets no protection, and Engine.Clear destroys it
		/// like any other. In Unity the object survives the loading of a new scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.active)
					continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						found.Add(c);
				}
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool pendingInit = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value)
					return;
				activeSelf = value;
				if (pendingInit)
					return;
				if (value)
					Engine.Wake(this);
				else
					Engine.Sleep(this);
			}
		}

		/// <summary>Every flag in the hierarchy is set first, so a parent's Awake/OnEnable sees its children active.</summary>
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> changed = new List<GameObject>();
			SetFlags(state, changed);
			foreach (GameObject go in changed)
			{
				if (go.pendingInit || go.destroyed || go.activeSelf != state)
					continue;
				if (state)
					Engine.Wake(go);
				else
					Engine.Sleep(go);
			}
		}

		void SetFlags(bool state, List<GameObject> changed)
		{
			if (activeSelf != state)
			{
				activeSelf = state;
				changed.Add(this);
			}
			foreach (Transform child in transform.children)
				child.gameObject.SetFlags(state, changed);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (!pendingInit && activeSelf)
				Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component
		{
			if (activeSelf)
			{
				foreach (Component c in components)
				{
					if (c is T && !c.destroyed)
						found.Add((T)c);
				}
			}
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		/// <summary>
		/// Only the object's own name is compared, across every active object, so a path such as
		/// "a/b" finds nothing in this stub. Unity's GameObject.Find also accepts a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects)
			{
				if (go.activeSelf && go.name == name)
					return go;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeSelf)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
						received |= Engine.Call(c, methodName, value, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		protected internal virtual void EngineTick()
		{
		}

		protected internal virtual void OnCloned(Component original)
		{
		}

		protected internal virtual void OnComponentDestroyed()
		{
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || !mb.awoken || !gameObject.activeSelf || destroyed)
					return;
				if (value && !mb.live)
				{
					mb.live = true;
					Engine.Call(mb, "OnEnable", null, false);
				}
				else if (!value && mb.live)
				{
					mb.live = false;
					Engine.Call(mb, "OnDisable", null, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName, 0);
			object result = m == null ? null : m.Invoke(this, null);
			return Engine.StartRoutine(this, result as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines)
			{
				if (c.owner == this && c.methodName == methodName)
					c.finished = true;
			}
		}

		public void StopAllCoroutines()
		{
			Engine.StopRoutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, time = Time.time + time, rate = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, time = Time.time + time, rate = Math.Max(repeatRate, 0.0001f) });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				Vector3 ps = mParent == null ? Vector3.one : mParent.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (mParent != null)
				mParent.children.Remove(this);
			mParent = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return mParent == null ? local : mParent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null)
				p = mParent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Transform target)
		{
			Vector3 dir = target.position - position;
			if (dir.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool finished;
		internal object waitFor;
		internal int frame;
		internal float time;
		internal bool endOfFrame;
	}

	public static partial class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static int frameCount;
		internal static bool inFrame;
		// Set once the frame has rendered, while the end-of-frame routines run.
		internal static bool rendered;
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Raised after Clear, so stand-ins with static state start anew.</summary>
		public static event Action Cleared;

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		static partial void RenderBegin();
		static partial void RenderEnd();
		static partial void PhysicsStep();

		/// <summary>Every live object, active or not, in creation order.</summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		/// <summary>For the host: takes the object out of the scene, as a prefab asset that Instantiate copies.</summary>
		public static void Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>Runs one frame of fixed game time.</summary>
		public static void Frame()
		{
			inFrame = true;
			rendered = false;
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
			Input.BeginFrame();
			RenderBegin();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.pendingInit)
				{
					go.pendingInit = false;
					if (go.activeSelf)
						Wake(go);
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started)
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
			}
			PhysicsStep();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started && IsRunning(mb))
					Call(mb, "Update", null, false);
			}
			RunRoutines(false);
			RunTimers();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf || go.destroyed)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (!(c is MonoBehaviour) && (b == null || b.enabled) && !c.destroyed)
						c.EngineTick();
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started && IsRunning(mb))
					Call(mb, "LateUpdate", null, false);
			}
			rendered = true;
			RunRoutines(true);
			RenderEnd();
			foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
			{
				if (p.Value <= Time.time + 0.0001f)
				{
					pendingDestroys.Remove(p);
					DestroyNow(p.Key);
				}
			}
			Input.EndFrame();
			inFrame = false;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Wait(float seconds)
		{
			Frames(Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001f)));
		}

		/// <summary>Destroys the whole scene and starts anew, as a new start of the game.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
					DestroyNow(go);
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			frameCount = 0;
			Time.time = 0f;
			Input.Reset();
			// Dropping the cached prefs means the next read reloads PlayerPrefs.json, so any Set
			// call not followed by Save is lost here. Unity also writes PlayerPrefs to disk when
			// the application quits.
			PlayerPrefs.prefs = null;
			if (Cleared != null)
				Cleared();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf)
					continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live)
						list.Add(mb);
				}
			}
			return list;
		}

		static bool IsRunning(MonoBehaviour mb)
		{
			return mb.live && !mb.destroyed && mb.gameObject.activeSelf;
		}

		internal static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !go.activeSelf)
					continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake", null, false);
				}
				if (mb.enabled && !mb.live && !mb.destroyed && go.activeSelf)
				{
					mb.live = true;
					Call(mb, "OnEnable", null, false);
				}
			}
		}

		internal static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				StopRoutines(mb);
				if (mb.live)
				{
					mb.live = false;
					Call(mb, "OnDisable", null, false);
				}
			}
		}

		internal static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in routines)
			{
				if (c.owner == (object)mb)
					c.finished = true;
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform)
			{
				DestroyNow(comp.gameObject);
				return;
			}
			if (comp != null)
			{
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopRoutines(mb);
				invokes.RemoveAll(t => t.owner == (object)mb);
				if (mb.live)
				{
					mb.live = false;
					Call(mb, "OnDisable", null, false);
				}
				if (mb.awoken)
					Call(mb, "OnDestroy", null, false);
			}
			c.OnComponentDestroyed();
			c.destroyed = true;
		}

		/// <summary>The methods of that name and parameter count, public or private, the most derived first.</summary>
		static IEnumerable<MethodInfo> Candidates(Type type, string name, int parameters)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name == name && m.GetParameters().Length == parameters)
						yield return m;
				}
			}
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			(Type, string, int) key = (type, name, parameters);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				foreach (MethodInfo m in Candidates(type, name, parameters))
				{
					found = m;
					break;
				}
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a Unity message on a behaviour; as Unity does, an exception is logged, not thrown.</summary>
		internal static bool Call(Component target, string name, object value, bool allowValue)
		{
			MethodInfo m = null;
			object[] args = null;
			if (allowValue && value != null)
			{
				foreach (MethodInfo c in Candidates(target.GetType(), name, 1))
				{
					Type pt = c.GetParameters()[0].ParameterType;
					object arg = pt.IsInstanceOfType(value) ? value : null;
					if (arg == null && m == null && value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
					{
						try { arg = Convert.ChangeType(value, pt); } catch (FormatException) { }
					}
					if (arg != null && (m == null || pt.IsInstanceOfType(value)))
					{
						m = c;
						args = new object[] { arg };
					}
				}
			}
			if (m == null)
			{
				m = Find(target.GetType(), name, 0);
				args = null;
			}
			if (m == null && allowValue)
			{
				m = Find(target.GetType(), name, 1);
				if (m != null && m.GetParameters()[0].IsOptional)
					args = new object[] { m.GetParameters()[0].DefaultValue };
				else
					m = null;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (routine == null)
			{
				c.finished = true;
				return c;
			}
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more || c.finished)
			{
				c.finished = true;
				return;
			}
			object y = c.routine.Current;
			c.waitFor = y;
			c.frame = frameCount + 1;
			c.endOfFrame = y is WaitForEndOfFrame;
			if (c.endOfFrame && inFrame)
				c.frame = frameCount;
			WaitForSeconds w = y as WaitForSeconds;
			c.time = w == null ? 0f : Time.time + w.seconds;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.finished || c.owner.destroyed || c.endOfFrame != endOfFrame || c.frame > frameCount)
					continue;
				if (c.time > Time.time + 0.0001f)
					continue;
				Coroutine other = c.waitFor as Coroutine;
				if (other != null && !other.finished)
					continue;
				AsyncOperation op = c.waitFor as AsyncOperation;
				if (op != null && !op.isDone)
					continue;
				Step(c);
			}
			routines.RemoveAll(c => c.finished);
		}

		static void RunTimers()
		{
			foreach (Timer t in invokes.ToArray())
			{
				if (t.owner.destroyed)
				{
					invokes.Remove(t);
					continue;
				}
				if (t.time > Time.time + 0.0001f || !t.owner.gameObject.activeSelf)
					continue;
				if (t.rate < 0)
					invokes.Remove(t);
				else
					t.time += Math.Max(t.rate, Time.deltaTime);
				Call(t.owner, t.method, null, false);
			}
		}

		/// <summary>Instantiate: a deep copy of the object's hierarchy, references inside it pointed at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			Component asComponent = original as Component;
			GameObject source = asComponent != null ? asComponent.gameObject : original as GameObject;
			if (source == null)
				return original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyObject(source, null, map, made);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			Quaternion q = rotation ?? source.transform.rotation;
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			copy.transform.localRotation = n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : Quaternion.identity;
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component)
					((Component)pair.Value).OnCloned((Component)pair.Key);
			}
			foreach (GameObject go in made)
			{
				go.pendingInit = false;
				if (go.activeSelf)
					Wake(go);
			}
			return asComponent != null ? (Object)map[asComponent] : copy;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name);
			made.Add(go);
			map[source] = go;
			map[source.transform] = go.transform;
			go.activeSelf = source.activeSelf;
			go.tag = source.tag;
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
					map[c] = go.Attach(c.GetType());
			}
			foreach (Transform child in source.transform.children)
				CopyObject(child.gameObject, go.transform, map, made);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					// Every non-readonly field is copied, private ones included. Values other than
					// Unity objects, arrays and lists are shared with the original, not copied.
					// Unity's Instantiate copies only serialized fields and gives the copy its own
					// instances of serializable class values.
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).enabled = b.enabled;
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(MapValue(item, map));
				return list;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// A fixed step in this stub: every frame lasts 0.05 seconds, and Frame sets Time.time to
		/// frameCount * 0.05, so frame 20 gives 1.0. Unity measures the real time each frame took.
		/// </summary>
		public static float deltaTime = 0.05f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whatever the host. Unity reports the real size of the
		/// screen or window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool held, wasHeld, down, up;
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition
		{
			get { return mouse; }
			set { mouse = value; }
		}

		/// <summary>For the host: the finger or mouse at a screen point, held or not, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool isHeld)
		{
			mouse = position;
			held = isHeld;
		}

		/// <summary>For the host: the key is down during the next frame only.</summary>
		public static void PressKey(KeyCode key)
		{
			keysNext.Add(key);
		}

		internal static void BeginFrame()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			keysDown = keysNext;
			keysNext = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			down = up = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			held = wasHeld = down = up = false;
			mouse = Vector3.zero;
			keysNext.Clear();
			keysDown.Clear();
		}

		/// <summary>
		/// Only button 0 is tracked in this stub, so buttons 1 and 2 always read false. Unity
		/// reports the right and middle buttons as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		/// <summary>
		/// An empty body in this stub, so nothing is drawn. Unity draws the line in the Scene view
		/// for the given duration.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	public static partial class Application
	{
		/// <summary>
		/// A folder under the system temp path in this stub. Unity gives a per-application folder
		/// that persists on the device.
		/// </summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");

		public static void OpenURL(string url)
		{
			// In this stub the address is only printed. Unity opens it in the browser or in the
			// handler the device has for that URL.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded in this stub, and the operation is already done, so a coroutine
			// that yields it resumes on the next frame. Unity unloads the assets asynchronously,
			// and isDone stays false until that work finishes.
			return new AsyncOperation();
		}
	}

	/// <summary>Kept in PlayerPrefs.json in persistentDataPath by Save, read back on a new start.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string[]> prefs;
		static string loadedFrom;

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (prefs == null || loadedFrom != file)
				{
					loadedFrom = file;
					prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : new Dictionary<string, string[]>();
				}
				return prefs;
			}
		}

		static string Get(string key, string type)
		{
			string[] v;
			return Prefs.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, "i");
			return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, "f");
			return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "s") ?? defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = new string[] { "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture) };
		}

		public static void SetFloat(string key, float value)
		{
			Prefs[key] = new string[] { "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) };
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = new string[] { "s", value };
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(Prefs));
		}
	}
}
