// Part of the stand-in for Google Play services: the game's setup on the Play Games console (its
// achievements and leaderboard), which the service serves to the player.
using System.Collections.Generic;

public static class GooglePlayGamesConsole
{
	public class Achievement
	{
		public string id;
		public GPAchievementType type;
		public int totalSteps;

		public Achievement(string id, GPAchievementType type, int totalSteps)
		{
			this.id = id;
			this.type = type;
			this.totalSteps = totalSteps;
		}
	}

	public static readonly List<Achievement> achievements = new List<Achievement>
	{
		new Achievement("CgkInMqOi50CEAIQAg", GPAchievementType.TYPE_STANDARD, 1),
		new Achievement("CgkInMqOi50CEAIQAw", GPAchievementType.TYPE_STANDARD, 1),
		new Achievement("CgkInMqOi50CEAIQBA", GPAchievementType.TYPE_STANDARD, 1),
		new Achievement("CgkInMqOi50CEAIQBQ", GPAchievementType.TYPE_STANDARD, 1),
		new Achievement("CgkInMqOi50CEAIQBg", GPAchievementType.TYPE_STANDARD, 1),
		new Achievement("CgkInMqOi50CEAIQBw", GPAchievementType.TYPE_INCREMENTAL, 100),
		new Achievement("CgkInMqOi50CEAIQCA", GPAchievementType.TYPE_INCREMENTAL, 100000),
		new Achievement("CgkInMqOi50CEAIQCQ", GPAchievementType.TYPE_INCREMENTAL, 100),
		new Achievement("CgkInMqOi50CEAIQCg", GPAchievementType.TYPE_INCREMENTAL, 100),
	};

	public static readonly List<string> leaderboards = new List<string> { "CgkInMqOi50CEAIQAQ" };
}
