// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local player who signs in; scores and achievement progress kept in memory, shown as text.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The player of this machine, named by the USER environment variable, else "Player".</summary>
	public class LocalUser
	{
		public readonly string userName = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("USER")) ? "Player" : Environment.GetEnvironmentVariable("USER");
		public string id { get { return "local:" + userName; } }
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) callback(true);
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
