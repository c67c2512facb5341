using System.IO;

/// <summary>The show command: what the screen holds.</summary>
public static class ScreenText
{
	public static void Print(TextWriter output)
	{
		output.WriteLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
	}
}
