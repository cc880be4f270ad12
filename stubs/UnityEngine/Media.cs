// Stand-in for the Unity engine (UnityEngine), media part: WWW for file:// addresses, animations (which only
// record what is playing, there are no curves), audio (which only logs what is played) and the navmesh agent
// (which walks straight to its destination).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Reads a file:// address at once (isDone is true after construction); other addresses give no bytes.</summary>
	public class WWW
	{
		public bool isDone;
		public byte[] bytes;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				try
				{
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
				}
				catch (Exception)
				{
				}
			}
			isDone = true;
		}

		/// <summary>Decodes the PNG or JPEG bytes into tex, resizing it to the image.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes != null)
				tex.LoadImage(bytes);
		}
	}

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
	}

	/// <summary>
	/// Plays named clips by recording the one playing (the host reads <see cref="playing"/>). States are made on demand
	/// for any name; CrossFade switches at once; a clip plays until another is played.
	/// </summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		AnimationClip mClip;
		Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

		/// <summary>The name of the clip now playing, or null.</summary>
		public string playing { get; private set; }

		/// <summary>The default clip; one named "default" is made if none was set.</summary>
		public AnimationClip clip
		{
			get
			{
				if (mClip == null)
					mClip = new AnimationClip { name = "default" };
				return mClip;
			}
			set { mClip = value; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!mStates.TryGetValue(name, out state))
					mStates[name] = state = new AnimationState { name = name, wrapMode = wrapMode };
				return state;
			}
		}

		public bool Play()
		{
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			playing = state.name;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		protected internal override void OnCloned(Component original)
		{
			mStates = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in ((Animation)original).mStates.Values)
				mStates[s.name] = new AnimationState { name = s.name, wrapMode = s.wrapMode };
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Play logs "Audio: clip name" and sets isPlaying until Stop (clips have no length here).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null)
				return;
			if (!enabled || !gameObject.active)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			isPlaying = true;
			Debug.Log("Audio: " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// While enabled (and its object active), moves its transform straight towards destination at speed units per
	/// second, without overshooting. It does not turn the transform. Setting
	/// destination while disabled is ignored (Unity refuses it too).
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 mDestination;
		bool mHasDestination;

		public Vector3 destination
		{
			get { return mHasDestination ? mDestination : transform.position; }
			set
			{
				if (!enabled || !gameObject.active)
					return;
				mDestination = value;
				mHasDestination = true;
			}
		}


		protected internal override void EngineTick()
		{
			if (!mHasDestination)
				return;
			Vector3 to = mDestination - transform.position;
			float left = to.magnitude;
			if (left <= 0f)
				return;
			transform.position = transform.position + to.normalized * Math.Min(speed * Time.deltaTime, left);
		}
	}
}
