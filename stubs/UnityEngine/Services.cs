// Stand-in for Unity's player services: Application, PlayerPrefs (a file), Resources, Debug, Input, Screen, QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum KeyCode { None = 0, Escape = 27 }

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		/// <summary>The folder from UNITY_PERSISTENT_DATA_PATH, else Unity's Linux default.</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DRAVATRO", "RacingLimits");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Log("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		static int sLevel = 2;
		public static int GetQualityLevel() { return sLevel; }
		public static void SetQualityLevel(int index) { sLevel = index; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sPressed = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>();
		/// <summary>The device tilt; the start sets it.</summary>
		public static Vector3 acceleration;

		/// <summary>The start's key command: the key counts as pressed down in the next frame.</summary>
		public static void PressKey(KeyCode key) { sPressed.Add(key); }
		internal static void BeginFrame()
		{
			sDown.Clear();
			sDown.UnionWith(sPressed);
			sPressed.Clear();
		}
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
	}

	public static partial class Resources
	{
		public static Object Load(string path) { return Engine.LoadPrefab(path); }
	}

	/// <summary>Values kept in PlayerPrefs.json under Application.persistentDataPath, read again when the file changes.</summary>
	public static class PlayerPrefs
	{
		static string sFile;
		static Dictionary<string, JsonElement> sValues;
		static bool sDirty;
		static DateTime sStamp;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				// another folder (a test's) starts from its own file; a file another run wrote is read again
				if (file != sFile || (!sDirty && File.Exists(file) && File.GetLastWriteTimeUtc(file) != sStamp))
				{
					sFile = file;
					sValues = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
						: new Dictionary<string, JsonElement>();
					sDirty = false;
					sStamp = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : default(DateTime);
				}
				return sValues;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			if (!sDirty) { sDirty = true; Engine.EndOfFrame += Save; }
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }

		public static void Save()
		{
			Engine.EndOfFrame -= Save;
			if (!sDirty || sFile == null) return;
			sDirty = false;
			File.WriteAllText(sFile, JsonSerializer.Serialize(sValues));
			sStamp = File.GetLastWriteTimeUtc(sFile);
		}
	}
}
