// Stand-in for Stan's Assets Android Native's GPAchievement: one Google Play achievement as the service
// reports it (its enum GPAchievementState is the project's own, 001_part/src).
public class GPAchievement
{
	public GPAchievementState state;
}
