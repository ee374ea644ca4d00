// Stand-in for the game's own server: holds the kill-points leaderboard (empty by default),
// ranks the requesting player's score in it and accepts item upgrades. A test or the example
// can set it unreachable; then every request fails.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameServer
{
	public static bool Reachable = true;
	/// <summary>The other players' scores.</summary>
	public static List<int> Scores = new List<int>();
	public static List<string> News = new List<string>();
	public static int MonthlyReward = 5000;

	/// <summary>Answers a request; false with an error when the server cannot be reached.</summary>
	public static bool Send(string request, Dictionary<string, object> args, out Dictionary<string, object> response, out string error)
	{
		Debug.Log("[Server] " + request);
		response = new Dictionary<string, object>();
		error = "";
		if(!Reachable)
		{
			error = "server unreachable";
			return false;
		}
		if(request == "leaderboard")
		{
			int score = (int)args["score"];
			List<int> all = Scores.Concat(new[] { score }).OrderByDescending(s => s).ToList();
			response["count"] = score;
			foreach(int percent in new[] { 1, 5, 20, 50 })
				response["top" + percent] = all[(int)Math.Ceiling(all.Count * percent / 100.0) - 1];
			DateTime now = DateTime.UtcNow;
			response["monthlyRemainingSeconds"] = (int)(new DateTime(now.Year, now.Month, 1).AddMonths(1) - now).TotalSeconds;
			response["monthlyReward"] = MonthlyReward;
			response["news"] = new List<string>(News);
		}
		return true;
	}
}
