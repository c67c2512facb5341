// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local player who signs in (a sign-out kept under persistentDataPath/Social); scores and achievement progress kept in memory, shown as text.
using System;
using System.Collections.Generic;
using System.IO;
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
		static readonly SortedDictionary<string, long> sScores = new SortedDictionary<string, long>();
		static readonly SortedDictionary<string, double> sProgress = new SortedDictionary<string, double>();

		/// <summary>The file of that name where Google Play keeps the player's state: persistentDataPath/Social/NAME.txt.</summary>
		internal static string PathOf(string name)
		{
			return Path.Combine(Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Social")).FullName, name + ".txt");
		}

		/// <summary>Keeps the best score of each leaderboard; fails unless signed in.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (localUser.authenticated && (!sScores.TryGetValue(board, out best) || score > best)) sScores[board] = score;
			if (callback != null) callback(localUser.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			double done;
			if (localUser.authenticated && (!sProgress.TryGetValue(achievementID, out done) || progress > done)) sProgress[achievementID] = progress;
			if (callback != null) callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboards");
			foreach (var s in sScores) Console.WriteLine(s.Key + ": " + localUser.userName + " " + s.Value);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements");
			foreach (var a in sProgress) Console.WriteLine(a.Key + ": " + a.Value + "%");
		}
	}
}
