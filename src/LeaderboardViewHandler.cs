/*
 * Writes the leaderboard screen's texts and switches its tabs. SetupLeaderboard rebuilds the news
 * text from scratch on each call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Leaderboard screen: remaining monthly time, monthly reward and news, and its tabs.
/// </summary>
public class LeaderboardViewHandler : MonoBehaviour {

	public TextMesh remainingTime, reward, news;
	public GameObject monthlyTab, newsTab;

	public void SetupLeaderboard(LeaderBoard board, int monthlyRemainingSeconds, int monthlyReward, int type, List<LeaderBoardNewsBo> newsList)
	{
		// Shows whole days, then leftover hours, and drops the minutes: 90000 seconds reads 1d 1h.
		remainingTime.text = (monthlyRemainingSeconds / 86400) + "d " + (monthlyRemainingSeconds % 86400 / 3600) + "h";
		reward.text = monthlyReward.ToString();
		news.text = "";
		// Each news line ends with a line break, including the last.
		foreach(LeaderBoardNewsBo n in newsList)
			news.text += n.text + "\n";
	}

	public void OnMonthlyPressed()
	{
		monthlyTab.SetActive(true);
		newsTab.SetActive(false);
	}
}
