/// <summary>
/// The player's leaderboard standing: count is the player's score, TopN the score needed for the top N%.
/// </summary>
public class LeaderBoard {

	public int count;
	public int Top1Percent, Top5Percent, Top20Percent, Top50Percent;
	public int MonthlyRemainingSeconds;
	public int MonthlyRewardLeaderBoard;
}
