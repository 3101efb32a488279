// Stand-in for the Google Play Games plugin's PlayGamesPlatform: sign-in always succeeds; the best score per leaderboard (kept across launches, as the service keeps it) and the boards shown are readable by a test.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		/// <summary>Best score reported per leaderboard id.</summary>
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		/// <summary>Leaderboard ids whose UI was shown, in order.</summary>
		public static readonly List<string> shownLeaderboards = new List<string>();

		// A new launch is signed out; the scores stay with the service.
		static void ResetStatics()
		{
			Instance.authenticated = false;
			Social.Active = null;
			shownLeaderboards.Clear();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			if (callback != null) callback(authenticated);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			shownLeaderboards.Add(leaderboardId);
		}
	}
}
