// The engine's part, 3 of 3: starts the game with its data folder, builds the scene and reads one command a line
// until quit or the end of the input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "dress-up");
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
		Scene.Build();
		Console.WriteLine(Commands.Usage);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			string output = Commands.Run(line);
			if (output != string.Empty)
				Console.WriteLine(output);
		}
	}
}
