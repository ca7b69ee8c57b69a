// Stand-in for the Unity engine (UnityEngine): Social (sign-in as a local player, leaderboards kept in Host.Scores).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Host.Print("[social] ", "signed in as local player");
				if (callback != null) callback(true);
			}
		}

		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		/// <summary>
		/// Keeps only each board's best score in Host.Scores and always reports success to the
		/// callback, whereas Unity passes the score to the active social platform.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Host.Scores.TryGetValue(board, out long best) || score > best) Host.Scores[board] = score;
			Host.Print("[social] ", "score " + score + " reported to '" + board + "'");
			if (callback != null) callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, long> kv in Host.Scores) parts.Add(kv.Key + ": " + kv.Value);
			Host.Print("[social] ", "leaderboards: " + (parts.Count == 0 ? "(no scores)" : string.Join(", ", parts)));
		}
	}
}
