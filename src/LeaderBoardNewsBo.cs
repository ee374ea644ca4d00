/// <summary>
/// One news line of the leaderboard screen.
/// </summary>
public class LeaderBoardNewsBo {

	public string text;
}
