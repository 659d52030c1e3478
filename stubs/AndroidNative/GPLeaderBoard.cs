// Stand-in for Stan's Assets Android Native's GPLeaderBoard: a loaded leaderboard. It holds the week's
// board alone, the one the game asks for; the stand-in service knows only the player's own circle.
using System.Collections.Generic;

public class GPLeaderBoard
{
	// Ranked, best first.
	public List<GPScore> week = new List<GPScore>();

	// rank starts at 1; null past the last entry.
	public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
	{
		if (rank < 1 || rank > week.Count)
			return null;
		return week[rank - 1];
	}
}
