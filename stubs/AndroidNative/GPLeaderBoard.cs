// Stand-in for Stan's Assets Android Native's GPLeaderBoard: a loaded leaderboard, its entries ranked per
// time span. The stand-in service knows only the player's own circle, so both collections list the same players.
using System.Collections.Generic;

public class GPLeaderBoard
{
	Dictionary<GPBoardTimeSpan, List<GPScore>> ranked = new Dictionary<GPBoardTimeSpan, List<GPScore>>();

	// The scores come ranked, best first.
	public void SetScores(GPBoardTimeSpan span, List<GPScore> scores)
	{
		ranked[span] = scores;
	}

	// rank starts at 1; null past the last entry.
	public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
	{
		List<GPScore> list;
		if (!ranked.TryGetValue(span, out list) || rank < 1 || rank > list.Count)
			return null;
		return list[rank - 1];
	}
}
