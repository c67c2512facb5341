using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's start: what the Unity player does for the game. Registers the scenes and prefabs,
/// loads Menu, runs the frame loop and takes typed commands as the player's touches and keys.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Game.Boot();
		Game.Run(Console.In, Console.Out);
		return 0;
	}
}

public static class Game
{
	/// <summary>Seconds of frames that run after a touch or key, so that its effect shows.</summary>
	const float CommandSeconds = 1f;

	public static void Boot()
	{
		ProjectSettings.Apply();
		Prefabs.Register();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Menu");
		Engine.Run(CommandSeconds);
	}

	/// <summary>Reads commands until quit or the end of the input; PlayerPrefs are saved on the way out.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			try { Execute(line.Trim(), output); }
			catch (Exception e) { output.WriteLine("error: " + e.Message); }
		}
		Engine.Pause(true);
		PlayerPrefs.Save();
	}

	public static void Execute(string line, TextWriter output)
	{
		var parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return;
		string arg = parts.Length > 1 ? parts[1] : string.Empty;
		switch (parts[0])
		{
			case "wait":
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Run(CommandSeconds);
				break;
			case "show":
				ScreenText.Print(output);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				break;
		}
	}
}
