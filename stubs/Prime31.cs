// Stand-in for Prime31's Android plug-ins (Etcetera: device dialogs, gallery, web view; social networking:
// Facebook sign-in and posting) and for a JPEG encoder script (JPGEncoder): a plain stand-in, since the real device
// and plug-in services can't be had here.
// Dialogs are printed with Debug.Log and the host answers them with EtceteraAndroidManager.Answer / Cancel.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
	// Host: the kind of dialog open now ("alert" or "prompt"), null when none.
	public static string openDialog;

	static EtceteraAndroid()
	{
		Engine.Cleared += () => openDialog = null;
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		openDialog = "alert";
		Debug.Log("Alert: " + title + " | " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		openDialog = "alert";
		Debug.Log("Alert: " + title + " | " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	// A dialog of more than two options; the chosen button comes back through alertButtonClickedEvent.
	public static void showButtonList(string title, string[] buttons)
	{
		openDialog = "alert";
		Debug.Log("Alert: " + title + " [" + string.Join("] [", buttons) + "]");
	}

	public static void showAlertPrompt(string title, string message, string placeholder, string text, string positiveButton, string negativeButton)
	{
		openDialog = "prompt";
		Debug.Log("Prompt: " + title + " | " + message + " \"" + text + "\" (hint: " + placeholder + ") [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void showWebView(string url)
	{
		Debug.Log("WebView: " + url);
	}

	public static void saveImageToGallery(string path, string title)
	{
		string folder = Path.Combine(Application.persistentDataPath, "gallery");
		Directory.CreateDirectory(folder);
		// Each save adds a picture: a taken title gets a number, "title 2", "title 3"...
		string file = Path.Combine(folder, title + Path.GetExtension(path));
		for (int n = 2; File.Exists(file); n++)
			file = Path.Combine(folder, title + " " + n + Path.GetExtension(path));
		File.Copy(path, file);
		Debug.Log("Gallery: saved " + file);
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action<string> promptFinishedWithTextEvent;
	public static event Action promptCancelledEvent;
	public static event Action alertCancelledEvent;

	static EtceteraAndroidManager()
	{
		Engine.Cleared += () =>
		{
			alertButtonClickedEvent = null;
			promptFinishedWithTextEvent = null;
			promptCancelledEvent = null;
			alertCancelledEvent = null;
		};
	}

	// Host: the user taps a button (alert) or enters text (prompt) in the open dialog.
	public static void Answer(string text)
	{
		string kind = EtceteraAndroid.openDialog;
		EtceteraAndroid.openDialog = null;
		if (kind == "prompt")
		{
			if (promptFinishedWithTextEvent != null)
				promptFinishedWithTextEvent(text);
		}
		else if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(text);
	}

	// Host: the user cancels the open dialog (the back key).
	public static void Cancel()
	{
		string kind = EtceteraAndroid.openDialog;
		EtceteraAndroid.openDialog = null;
		if (kind == "prompt")
		{
			if (promptCancelledEvent != null)
				promptCancelledEvent();
		}
		else if (alertCancelledEvent != null)
			alertCancelledEvent();
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	static FacebookRunner runner;

	// The post goes to a posts folder; the completion comes on a later frame with no error and the file.
	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		string folder = Path.Combine(Application.persistentDataPath, "posts");
		Directory.CreateDirectory(folder);
		int n = 1;
		while (File.Exists(Path.Combine(folder, "post" + n + ".jpg")))
			n++;
		string file = Path.Combine(folder, "post" + n + ".jpg");
		File.WriteAllBytes(file, image);
		Debug.Log("Facebook: posted \"" + message + "\" with " + file);
		if (runner == null)
			runner = new GameObject("Facebook (stand-in)").AddComponent<FacebookRunner>();
		runner.pending.Add(new KeyValuePair<float, Action>(Time.time + 0.5f, () => completionHandler(null, file)));
	}
}

// Calls the pending completions half a second after they were queued, as a post takes a while; gone with its object on Engine.Clear.
class FacebookRunner : MonoBehaviour
{
	public readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();

	void Update()
	{
		foreach (KeyValuePair<float, Action> item in pending.ToArray())
		{
			if (item.Key < Time.time)
			{
				pending.Remove(item);
				item.Value();
			}
		}
	}
}

public static class SocialNetworks
{
	static bool loggedIn;

	static SocialNetworks()
	{
		Engine.Cleared += () => loggedIn = false;
	}

	public static bool IsLoggedInFacebook()
	{
		return loggedIn;
	}

	// Prints the login prompt; the user signs in at once.
	public static void ShowLoginFacebook()
	{
		Debug.Log("Facebook: log in");
		loggedIn = true;
	}
}

// Stand-in for a JPEG encoder script: the texture's pixels as JPEG through StbImageWriteSharp.
public class JPGEncoder
{
	readonly Texture2D texture;
	readonly float quality;
	byte[] bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		this.texture = texture;
		this.quality = quality;
	}

	public void doEncoding()
	{
		byte[] data = texture.ToRgba();
		using (MemoryStream stream = new MemoryStream())
		{
			new StbImageWriteSharp.ImageWriter().WriteJpg(data, texture.width, texture.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, (int)quality);
			bytes = stream.ToArray();
		}
	}

	public byte[] GetBytes()
	{
		return bytes;
	}
}
