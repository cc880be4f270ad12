// The engine's part, 2 of 3: one typed line turned into what the user or the device does (touches, keys, messages,
// dialog answers, what the AR camera sees), running the frames it needs; `show` prints an object's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Most commands that act run one Engine.Frame afterwards, so the game has reacted before the reply
/// is built. Tap, drag and pinch run no frame after acting. The named forms of tap and drag run one
/// frame before acting, through Touch.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Run returns this text for an unknown verb and for any command whose words don't fit one of
	/// its forms, so a typo gets the list back instead of an error.
	/// </summary>
	public const string Usage = "commands: tap NAME | tap X Y; drag NAME DX DY | drag X Y DX DY; pinch DELTA; key NAME; "
		+ "send NAME MESSAGE [ARG...]; answer TEXT | cancel; found NAME | lost NAME; quality LOW|MEDIUM|HIGH; "
		+ "progress TITLE|MESSAGE|FRACTION; wait SECONDS; show NAME; quit";

	/// <summary>Runs one command line and returns what it has to say (the game's own logs are printed as they come).</summary>
	public static string Run(string line)
	{
		line = line.Trim();
		// Splitting on single spaces and dropping empty entries lets repeated spaces count as one,
		// so "tap   A" gives the words "tap" and "A".
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return string.Empty;
		// The remainder keeps its inner spacing, so object names that contain spaces can be used
		// whole, as in "show Sprite (hair)".
		string rest = line.Substring(w[0].Length).Trim();
		float x, y, dx, dy;
		switch (w[0].ToLowerInvariant())
		{
			case "tap":
				// Only exactly two numbers make a screen point. Anything else is taken as a name,
				// so "tap 10" looks for an object named "10".
				if (w.Length == 3 && Num(w[1], out x) && Num(w[2], out y))
					return Tap(new Vector2(x, y), null);
				if (w.Length >= 2)
					return Touch(rest, p => Tap(p, rest));
				break;
			case "drag":
				if (w.Length == 5 && Num(w[1], out x) && Num(w[2], out y) && Num(w[3], out dx) && Num(w[4], out dy))
					return Drag(new Vector2(x, y), new Vector2(dx, dy), null);
				// The last two words are the delta and everything between the verb and them is the
				// name: "drag Big Button 30 -5" gives the name "Big Button" and the delta (30,
				// -5).
				if (w.Length >= 4 && Num(w[w.Length - 2], out dx) && Num(w[w.Length - 1], out dy))
				{
					string name = string.Join(" ", w, 1, w.Length - 3);
					return Touch(name, p => Drag(p, new Vector2(dx, dy), name));
				}
				break;
			case "pinch":
				if (w.Length == 2 && Num(w[1], out dx))
				{
					FingerGestures.Pinch(dx);
					return "pinch " + dx.ToString(CultureInfo.InvariantCulture);
				}
				break;
			case "key":
				KeyCode key;
				// ignoreCase is true, so "key space" and "key Space" both give KeyCode.Space.
				if (w.Length == 2 && Enum.TryParse(w[1], true, out key))
				{
					Input.PressKey(key);
					Engine.Frame();
					return "key " + key;
				}
				break;
			case "send":
				if (w.Length >= 3)
					return Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
				break;
			case "answer":
				// With nothing after the verb, rest is empty and the dialog is answered with empty
				// text.
				EtceteraAndroidManager.Answer(rest);
				Engine.Frame();
				return "answered \"" + rest + "\"";
			case "cancel":
				EtceteraAndroidManager.Cancel();
				Engine.Frame();
				return "cancelled";
			case "found":
			case "lost":
				if (w.Length >= 2)
					return Track(rest, w[0].ToLowerInvariant() == "found");
				break;
			case "quality":
				ImageTargetBuilder.FrameQuality quality;
				// The builder is looked up before the word count is checked, so it is searched for
				// on every quality command, including malformed ones.
				UserDefinedTargetBuildingBehaviour builder = (UserDefinedTargetBuildingBehaviour)UnityEngine.Object.FindObjectOfType(typeof(UserDefinedTargetBuildingBehaviour));
				// This TryParse is case-sensitive, so the word is upper-cased before the prefix is
				// added: "quality low" becomes FRAME_QUALITY_LOW.
				if (w.Length == 2 && builder != null && Enum.TryParse("FRAME_QUALITY_" + w[1].ToUpperInvariant(), out quality))
				{
					// The scanning flag is read before the report, so the note describes the
					// builder as it was when the quality arrived.
					bool heard = builder.mCurrentlyScanning;
					builder.ReportFrameQuality(quality);
					Engine.Frame();
					return "frame quality " + quality + (heard ? string.Empty : " (not scanning: unheard)");
				}
				break;
			case "progress":
				// "progress Loading|Pack 2|0.5" gives the title "Loading", the message "Pack 2"
				// and 0.5. The fraction needs no trimming because NumberStyles.Float allows
				// surrounding white space.
				string[] parts = rest.Split('|');
				if (parts.Length == 3 && Num(parts[2], out x))
				{
					Messenger<string, string, float>.Broadcast(ContentMessages.ContentProgressMessage, parts[0].Trim(), parts[1].Trim(), x);
					Engine.Frame();
					return "progress sent";
				}
				break;
			case "wait":
				if (w.Length == 2 && Num(w[1], out x))
				{
					Engine.Wait(x);
					// The reply carries the game clock after the wait, so several waits can be
					// checked against each other.
					return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
				}
				break;
			case "show":
				if (w.Length >= 2)
				{
					GameObject go = Scene.Find(rest);
					return go == null ? rest + ": not found" : Show(go);
				}
				break;
		}
		return Usage;
	}

	/// <summary>The screen point of an object's collider centre (or its position) seen by the camera that sees it:
	/// the UI camera for objects under the UIRoot, else the main (AR) camera.</summary>
	public static Vector2 ScreenPoint(GameObject go)
	{
		// The object's own collider is kept even when it is disabled. Only when it has none is the
		// first enabled collider in its hierarchy used, and that search includes the object
		// itself.
		Collider collider = go.collider;
		foreach (Collider c in go.GetComponentsInChildren<Collider>())
		{
			if (collider == null && c.enabled)
				collider = c;
		}
		Vector3 world = collider != null ? collider.bounds.center : go.transform.position;
		Transform t = go.transform;
		// The walk up the parents stops at the first ancestor holding a UIRoot. It leaves t null
		// for world objects.
		while (t != null && t.GetComponent<UIRoot>() == null)
			t = t.parent;
		// Camera.main is the enabled camera tagged MainCamera, which Scene.Build gives to the AR
		// camera.
		Camera cam = t != null ? Scene.UICameraObject.camera : Camera.main;
		Vector3 p = cam.WorldToScreenPoint(world);
		// Rounding to one decimal keeps replies short: a point at 412.37 is reported and tapped at
		// 412.4.
		return new Vector2((float)Math.Round(p.x, 1), (float)Math.Round(p.y, 1));
	}

	// A frame passes before the touch, as between two touches on a phone, so what was just shown is laid out.
	static string Touch(string name, Func<Vector2, string> action)
	{
		// The frame runs even when the name is then not found, so a failed touch still advances
		// the game by one frame.
		Engine.Frame();
		GameObject go = Scene.Find(name);
		if (go == null)
			return name + ": not found";
		if (!go.active)
			return name + ": inactive, can't be touched";
		return action(ScreenPoint(go));
	}

	static string Tap(Vector2 p, string name)
	{
		FingerGestures.Tap(p);
		return "tap " + (name != null ? name + " at " : string.Empty) + p;
	}

	static string Drag(Vector2 start, Vector2 delta, string name)
	{
		FingerGestures.Drag(start, delta);
		return "drag " + (name != null ? name + " " : string.Empty) + "from " + start + " by " + delta;
	}

	static string Track(string name, bool found)
	{
		GameObject go = Scene.Find(name);
		TrackableBehaviour target = go != null ? go.GetComponent<TrackableBehaviour>() : null;
		if (target == null)
			return name + ": no image target";
		// The status is set directly on the behaviour. The following frame gives its handlers the
		// chance to react before the known trackers are listed.
		target.SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
		Engine.Frame();
		List<string> known = new List<string>();
		foreach (GameObject tracker in CameraController.knownTrackers)
			known.Add(tracker.name);
		return name + (found ? " found" : " lost") + "; known trackers: [" + string.Join(", ", known) + "]";
	}

	// A message to the object of that name (the argument an int if it is one), or else a call to a static method, or
	// to a method of the Instance/instance/Current of the type of that name (arguments converted to its parameters).
	static string Send(string name, string message, string arg)
	{
		// An object of that name takes precedence over a type of that name, so a type can only be
		// reached when no object carries its name.
		GameObject go = Scene.Find(name);
		if (go != null)
		{
			if (!go.active)
				return name + ": inactive, no message delivered";
			int n;
			if (arg == null)
				go.SendMessage(message);
			else
				go.SendMessage(message, int.TryParse(arg, out n) ? (object)n : arg);
			Engine.Frame();
			return "sent " + message + (arg != null ? " " + arg : string.Empty) + " to " + name;
		}
		// GetType needs the type's full name, which for types outside a namespace is the plain
		// class name. The assembly of UIController is searched first, then that of UIAppPanel.
		Type type = typeof(UIController).Assembly.GetType(name) ?? typeof(UIAppPanel).Assembly.GetType(name);
		if (type == null)
			return name + ": not found";
		// Each space-separated word is one argument, and only methods whose parameter count equals
		// the word count are considered.
		string[] args = arg == null ? new string[0] : arg.Split(' ');
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != message || ps.Length != args.Length)
				continue;
			object target = null;
			// The three field names are tried in this order, and the first one whose value is not
			// null supplies the target. Only public static fields are read, not properties.
			foreach (string member in new string[] { "Instance", "instance", "Current" })
			{
				FieldInfo f = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
				if (!m.IsStatic && target == null && f != null)
					target = f.GetValue(null);
			}
			// An instance method with no such object is skipped, and the loop goes on, so a static
			// overload with the same name and count can still be called.
			if (!m.IsStatic && target == null)
				continue;
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				// Enums are parsed ignoring case. Everything else is converted with the invariant
				// culture, so "0.5" becomes a float. Text that doesn't convert throws out of Run.
				values[i] = pt.IsEnum ? Enum.Parse(pt, args[i], true) : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
			}
			object result = m.Invoke(target, values);
			Engine.Frame();
			// The first method that passes all checks is invoked, so later overloads of the same
			// name and count are never tried.
			return "called " + name + "." + message + (m.ReturnType != typeof(void) ? " = " + result : string.Empty);
		}
		return name + "." + message + ": no such method taking " + args.Length + " argument(s)";
	}

	/// <summary>The object's state: active, local position, rotation and scale, parent, then what its components show,
	/// then its children (inactive ones marked "-").</summary>
	public static string Show(GameObject go)
	{
		StringBuilder s = new StringBuilder();
		Transform t = go.transform;
		s.Append(go.name).Append(go.active ? " active" : " inactive").Append(", pos ").Append(t.localPosition)
			.Append(", rot ").Append(t.localEulerAngles).Append(", scale ").Append(t.localScale)
			.Append(", parent ").Append(t.parent != null ? t.parent.name : "none");
		List<string> types = new List<string>();
		// GetComponentsInChildren also returns the children's components, so the check below keeps
		// only those on the object itself.
		foreach (Component c in go.GetComponentsInChildren<Component>())
		{
			if (c.gameObject == go && !(c is Transform))
				types.Add(c.GetType().Name);
		}
		if (types.Count > 0)
			s.Append("\n  components ").Append(string.Join(", ", types));
		// go.collider is only the object's own collider; colliders on children are not reported.
		if (go.collider != null)
			s.Append("\n  collider ").Append(go.collider.enabled ? "on" : "off");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
			s.Append("\n  label \"").Append(label.text).Append("\"").Append(label.enabled ? string.Empty : " (disabled)")
				.Append(" color ").Append(label.color).Append(label.effectStyle != UILabel.Effect.None ? ", " + label.effectStyle + " " + label.effectColor : string.Empty);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null)
			s.Append("\n  sprite color ").Append(sprite.color);
		if (go.renderer != null)
		{
			Material m = go.renderer.material;
			s.Append("\n  material color ").Append(m.color).Append(", texture ").Append(Name(m.mainTexture)).Append(", queue ").Append(m.renderQueue);
			// The _FaceTex line appears only when that texture is set, which Scene.Build does on
			// each dress model.
			if (m.GetTexture("_FaceTex") != null)
				s.Append("\n  material _FaceTex ").Append(Name(m.GetTexture("_FaceTex"))).Append(", _FaceColor ").Append(m.GetColor("_FaceColor"));
		}
		if (go.animation != null)
			s.Append("\n  animation ").Append(go.animation.playing ?? "none");
		if (go.audio != null)
			s.Append("\n  audio ").Append(go.audio.clip != null ? go.audio.clip.name : "none").Append(go.audio.isPlaying ? " playing" : " stopped");
		if (go.rigidbody != null)
			s.Append("\n  rigidbody spin ").Append(go.rigidbody.angularVelocity);
		NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
		if (agent != null)
			s.Append("\n  agent ").Append(agent.enabled ? "on" : "off").Append(", destination ").Append(agent.destination);
		if (go.camera != null)
			s.Append("\n  camera ").Append(go.camera.enabled ? "on" : "off");
		TrackableBehaviour target = go.GetComponent<TrackableBehaviour>();
		if (target != null)
			s.Append("\n  trackable ").Append(target.Trackable != null ? target.Trackable.Name : "none").Append(", ").Append(target.CurrentStatus);
		UICheckbox box = go.GetComponent<UICheckbox>();
		if (box != null)
			s.Append("\n  checkbox ").Append(box.isChecked ? "ticked" : "clear");
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null)
			s.Append("\n  slider ").Append(slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		if (t.childCount > 0)
		{
			List<string> children = new List<string>();
			foreach (Transform child in t)
				children.Add((child.gameObject.active ? string.Empty : "-") + child.name);
			// The list is cut to 16 names, but the header still shows the full count: 20 children
			// print as "children (20): " followed by 16 names.
			if (children.Count > 16)
				children.RemoveRange(16, children.Count - 16);
			s.Append("\n  children (").Append(t.childCount).Append("): ").Append(string.Join(", ", children));
		}
		return s.ToString();
	}

	static string Name(Texture texture)
	{
		if (texture == null)
			return "none";
		// A texture with an empty name is described by its type and size, as in "Texture2D 4x4".
		return texture.name != string.Empty ? texture.name : texture.GetType().Name + " " + texture.width + "x" + texture.height;
	}

	static bool Num(string text, out float value)
	{
		// Parsing with the invariant culture makes "0.5" always read as one half, whatever the
		// machine's locale.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
