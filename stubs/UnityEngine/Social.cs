// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local player who signs in; a sign-out, the best scores and achievement progress kept in files under persistentDataPath/Social; scores and progress shown as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The player of this machine, named by the USER environment variable, else "Player".</summary>
	public class LocalUser
	{
		public readonly string userName = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("USER")) ? "Player" : Environment.GetEnvironmentVariable("USER");
		public string id { get { return "local:" + userName; } }
		public bool authenticated;

		/// <summary>
		/// Signs in; as on Google Play, a silent sign-in fails after the player signed out (kept in persistentDataPath/Social),
		/// until the player signs in again; an interactive sign-in always succeeds.
		/// </summary>
		public void Authenticate(Action<bool> callback, bool silent = false)
		{
			authenticated = !silent || !File.Exists(Social.PathOf("SignedOut"));
			if (authenticated) File.Delete(Social.PathOf("SignedOut"));
			if (callback != null) callback(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
			File.WriteAllText(Social.PathOf("SignedOut"), userName);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		/// <summary>The file of that name where Google Play keeps the player's state: persistentDataPath/Social/NAME.txt.</summary>
		internal static string PathOf(string name)
		{
			return Path.Combine(Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Social")).FullName, name + ".txt");
		}

		/// <summary>A kept table: a "KEY VALUE" line each.</summary>
		static SortedDictionary<string, double> Read(string name)
		{
			var table = new SortedDictionary<string, double>();
			if (File.Exists(PathOf(name)))
				foreach (var line in File.ReadAllLines(PathOf(name)))
					table[line.Substring(0, line.LastIndexOf(' '))] = double.Parse(line.Substring(line.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
			return table;
		}

		/// <summary>Keeps the value in the table when it is higher than the kept one; fails unless signed in.</summary>
		static void Keep(string name, string key, double value, Action<bool> callback)
		{
			var table = Read(name);
			double kept;
			if (localUser.authenticated && (!table.TryGetValue(key, out kept) || value > kept))
			{
				table[key] = value;
				File.WriteAllLines(PathOf(name), table.Select(e => e.Key + " " + e.Value.ToString(CultureInfo.InvariantCulture)));
			}
			if (callback != null) callback(localUser.authenticated);
		}

		/// <summary>Keeps the best score of each leaderboard.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Keep("Leaderboards", board, score, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Keep("Achievements", achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards");
			foreach (var s in Read("Leaderboards")) Console.WriteLine(s.Key + ": " + localUser.userName + " " + s.Value);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements");
			foreach (var a in Read("Achievements")) Console.WriteLine(a.Key + ": " + a.Value + "%");
		}
	}
}
