using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh data folder, invariant culture, the scene built anew (which clears the game's static lists).
/// The console (the game's logs, dialogs, links) is kept in Log.</summary>
public abstract class GameTest : IDisposable
{
	protected static readonly Color Lit = new Color(1, 1, 0, 0.85f), Unlit = new Color(1, 1, 1, 0.85f);
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dress-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Directory.CreateDirectory(Dir);
		Application.persistentDataPath = Dir;
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Console.SetOut(log);
		Restart();
	}

	/// <summary>A new start of the game at 1280 x 720: PlayerPrefs are read back from the data folder.</summary>
	protected static void Restart()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Scene.Build();
	}

	public void Dispose()
	{
		Engine.Clear();
		Console.SetOut(console);
		Directory.Delete(Dir, true);
	}

	protected string Log { get { return log.ToString(); } }

	/// <summary>Typed commands; each must reach what it names.</summary>
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			string said = Commands.Run(line);
			Assert.False(said == Commands.Usage || said.Contains(": not found") || said.Contains(": inactive")
				|| said.Contains("no such method") || said.Contains("unheard"), line + " -> " + said);
		}
	}

	/// <summary>A tap on the screen where the AR camera sees this point of the world.</summary>
	protected static void TapWorld(float x, float z)
	{
		Vector3 p = Scene.ARCamera.camera.WorldToScreenPoint(new Vector3(x, 0, z));
		Run("tap " + p.x + " " + p.y);
	}

	protected static GameObject Obj(string name) { return Scene.Find(name); }
	protected static bool On(string name) { return Scene.Find(name).active; }
	protected static Material Mat(string name) { return Obj(name).renderer.material; }
	protected static Color Sprite(string name) { return Obj(name).GetComponent<UISprite>().color; }
	protected static string Label(string name) { return Obj(name).GetComponent<UILabel>().text; }
	protected static string Playing { get { return Scene.Doll.animation.playing; } }
	protected static void Same(Color expected, Color actual) { Assert.Equal(expected.ToString(), actual.ToString()); }
	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual); }
	protected static int Count(string text, string part) { return text.Split(part).Length - 1; }
}
