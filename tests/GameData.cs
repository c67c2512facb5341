using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A temporary persistentDataPath for one test class, and the start run on it, as its own process (start.dll)
/// or in this process (Run), fed typed commands.
/// </summary>
public sealed class GameData : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "rl-test-" + Guid.NewGuid().ToString("N"));

	public GameData()
	{
		Directory.CreateDirectory(Dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Dir);
	}

	/// <summary>The game started on this folder, its input and output redirected.</summary>
	public Process Launch()
	{
		var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "start.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Dir;
		return Process.Start(info);
	}

	/// <summary>Starts the game, types the commands and quit; returns what it printed.</summary>
	public string Start(params string[] commands)
	{
		using (var process = Launch())
		{
			var error = process.StandardError.ReadToEndAsync();
			foreach (var command in commands) process.StandardInput.WriteLine(command);
			process.StandardInput.WriteLine("quit");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			Assert.True(process.WaitForExit(120000), "the game did not quit");
			Assert.True(process.ExitCode == 0, output + error.Result);
			return output;
		}
	}

	/// <summary>Types the commands to the start's game in this process; returns what they printed.</summary>
	public static string Run(params string[] commands)
	{
		var output = new StringWriter();
		foreach (var command in commands) Game.Execute(command, output);
		return output.ToString();
	}

	public void Dispose()
	{
		Directory.Delete(Dir, true);
	}
}
