// Stand-in for the NGUI 2.x UI plug-in: tweens and the NGUITools helpers.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;

	protected float mTime;

	protected void Update()
	{
		mTime += Time.deltaTime;
		float t = duration > 0f ? mTime / duration : 1f;
		bool done = false;
		if (style == Style.Once)
		{
			done = t >= 1f;
			t = Mathf.Clamp01(t);
		}
		else if (style == Style.Loop)
			t -= Mathf.Floor(t);
		else
			t = Mathf.PingPong(t, 1f);
		Sample(Ease(t));
		if (done)
			enabled = false;
	}

	float Ease(float t)
	{
		switch (method)
		{
			case Method.EaseIn: return t * t;
			case Method.EaseOut: return 1f - (1f - t) * (1f - t);
			case Method.EaseInOut: return t * t * (3f - 2f * t);
			default: return t;
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}

	/// <summary>Moves go's localPosition from where it is to pos over duration seconds (reusing its TweenPosition).</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>();
		if (tp == null)
			tp = go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.mTime = 0f;
		tp.enabled = true;
		if (duration <= 0f)
		{
			go.transform.localPosition = pos;
			tp.enabled = false;
		}
		return tp;
	}
}

public static class NGUITools
{
	static AudioSource mSource;

	/// <summary>An instance of prefab under parent, at local zero, no rotation, scale one, named as the prefab.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.name = prefab.name;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	/// <summary>Plays clip through one shared AudioSource (made on first use) and logs "Sound: name".</summary>
	public static void PlaySound(AudioClip clip)
	{
		if (clip == null)
			return;
		if (mSource == null)
			mSource = new GameObject("NGUITools Sound").AddComponent<AudioSource>();
		mSource.clip = clip;
		mSource.Play();
		Debug.Log("Sound: " + clip.name);
	}
}
