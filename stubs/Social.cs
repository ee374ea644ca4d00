// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the
// sign-in and leaderboard service behind it: sign-in always succeeds, reported scores and
// achievements are kept and logged, the platform UIs only log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			/// <summary>
			/// Sign-in always succeeds at once here; on a real platform Authenticate can fail and
			/// usually answers later.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[Social] signed in");
				callback(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		static LocalUser user = new LocalUser();
		static Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public static ILocalUser localUser { get { return user; } }

		internal static void SignOut()
		{
			user.authenticated = false;
			achievements.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[Social] score " + score + " to " + board);
			callback(user.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[Social] achievement " + achievementID + " " + progress + "%");
			achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
			callback(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(achievements.Values.ToArray<IAchievement>());
		}

		public static void ShowLeaderboardUI()
		{
			// Only logs here; the real call opens the platform's leaderboard screen.
			Debug.Log("[Social] leaderboard UI");
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("[Social] achievements UI");
		}
	}
}
