// Stand-in for Google Play Games services (GooglePlayGames.PlayGamesPlatform): sign-in succeeds as a
// local player; achievements and scores are kept in memory and logged, and the callbacks told success.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("PlayGames: signed in as local player");
				callback(true);
			}
		}

		public static bool DebugLogEnabled;
		readonly LocalUser user = new LocalUser();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		// One platform a run: a new run of the host starts signed out.
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
			return (PlayGamesPlatform)Social.Active;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			Debug.Log("PlayGames: achievement " + achievementID + " " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("PlayGames: score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames: achievements UI: " + string.Join(", ", achievements.Keys));
		}

		public void ShowLeaderboardUI()
		{
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, long> s in scores) list.Add(s.Key + " " + s.Value);
			Debug.Log("PlayGames: leaderboard UI: " + string.Join(", ", list));
		}
	}
}
