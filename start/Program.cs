using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
		if (parts.Length == 0) return;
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
			case "tap":
				Tap(arg, output);
				Engine.Run(CommandSeconds);
				break;
			case "drag":
				Drag(arg.Split(' '));
				break;
			case "set":
				Set(arg.Split(new[] { ' ' }, 2));
				Engine.Run(CommandSeconds);
				break;
			case "tilt":
				var v = arg.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				Input.acceleration = new Vector3(v[0], v[1], v[2]);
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

	/// <summary>"ObjectName X Y DX DY": a touch pressed on that object at X Y, moved by DX DY over a second of frames and released: OnPress, OnDrag each frame, OnPress(false) to its components, as NGUI sends them.</summary>
	static void Drag(string[] words)
	{
		var v = words.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
		var components = GameObject.Find(words[0]).GetComponents<MonoBehaviour>();
		int frames = Mathf.RoundToInt(CommandSeconds / Engine.FrameTime);
		UICamera.lastEventPosition = new Vector2(v[0], v[1]);
		foreach (var c in components) Engine.Send(c, "OnPress", true);
		for (int i = 1; i <= frames; i++)
		{
			UICamera.lastEventPosition = new Vector2(v[0] + v[2] * i / frames, v[1] + v[3] * i / frames);
			foreach (var c in components) Engine.Send(c, "OnDrag", new Vector2(v[2] / frames, v[3] / frames));
			Engine.Frame();
		}
		foreach (var c in components) Engine.Send(c, "OnPress", false);
	}

	/// <summary>
	/// "Type.Method args": calls the method on the active component of that type (what a button's onClick targets),
	/// arguments not given left at their defaults (callbacks null), and prints what it returns;
	/// "ObjectName [X Y]" (or a path): touches that object (at that screen position) as NGUI does: OnPress, then OnClick.
	/// </summary>
	static void Tap(string arg, TextWriter output)
	{
		var words = Regex.Matches(arg, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
			.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		int dot = words[0].IndexOf('.');
		if (dot < 0)
		{
			if (words.Length == 3) UICamera.lastEventPosition = new Vector2((float)Parse(words[1], typeof(float)), (float)Parse(words[2], typeof(float)));
			var go = GameObject.Find(words[0]);
			// NGUI gives the touch to the topmost collider: a shown widget with a button laid over the object (its child) takes it
			var over = go.GetComponentsInChildren<UIButton>().LastOrDefault(b => b.gameObject != go && b.GetComponent<UIWidget>() != null);
			foreach (var c in (over != null ? over.gameObject : go).GetComponents<MonoBehaviour>())
			{
				Engine.Send(c, "OnPress", true);
				Engine.Send(c, "OnPress", false);
				Engine.Send(c, "OnClick");
			}
			return;
		}
		string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
		var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
		var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == methodName && m.GetParameters().Length >= words.Length - 1)
			.OrderBy(m => m.GetParameters().Length).First();
		var args = method.GetParameters().Select((p, i) => i + 1 < words.Length ? Parse(words[i + 1], p.ParameterType)
			: p.IsOptional ? p.DefaultValue : null).ToArray();
		object result;
		try { result = method.Invoke(UnityEngine.Object.FindObjectOfType(type), args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
		if (method.ReturnType != typeof(void)) output.WriteLine("= " + Convert.ToString(result, CultureInfo.InvariantCulture));
	}

	/// <summary>"ObjectName value": sets the slider, popup list (one of its items), toggle or input of that object; its onChange fires with it as current.</summary>
	static void Set(string[] words)
	{
		var go = GameObject.Find(words[0]);
		var bar = go.GetComponent<UIProgressBar>();
		var popup = go.GetComponent<UIPopupList>();
		var toggle = go.GetComponent<UIToggle>();
		if (bar != null) bar.value = (float)Parse(words[1], typeof(float));
		else if (popup != null) popup.value = popup.items.Contains(words[1]) ? words[1] : throw new ArgumentException(words[1] + " is not an item of " + words[0]);
		else if (toggle != null) toggle.value = bool.Parse(words[1]);
		else go.GetComponent<UIInput>().value = words[1];
	}

	static object Parse(string text, Type type)
	{
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
