// Part of the stand-in for Google Play services: the game's setup on the Play Games console (its
// achievements), which the service serves to the player.
using System.Collections.Generic;

public static class GooglePlayGamesConsole
{
	public class Achievement
	{
		public string id;
		public int totalSteps;

		public Achievement(string id, int totalSteps)
		{
			this.id = id;
			this.totalSteps = totalSteps;
		}
	}

	public static readonly List<Achievement> achievements = new List<Achievement>
	{
		new Achievement("CgkInMqOi50CEAIQAg", 1),
		new Achievement("CgkInMqOi50CEAIQAw", 1),
		new Achievement("CgkInMqOi50CEAIQBA", 1),
		new Achievement("CgkInMqOi50CEAIQBQ", 1),
		new Achievement("CgkInMqOi50CEAIQBg", 1),
		new Achievement("CgkInMqOi50CEAIQBw", 100),
		new Achievement("CgkInMqOi50CEAIQCA", 100000),
		new Achievement("CgkInMqOi50CEAIQCQ", 100),
		new Achievement("CgkInMqOi50CEAIQCg", 100),
	};
}
