// Stand-in for Stan's Assets Android Native's GPScore: one player's entry on a leaderboard.
public class GPScore
{
	public long score;
	public string playerId;

	public GPScore(long score, string playerId)
	{
		this.score = score;
		this.playerId = playerId;
	}
}
