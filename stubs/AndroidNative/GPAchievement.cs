// Stand-in for Stan's Assets Android Native's GPAchievement: one Google Play achievement as the service
// reports it (its enums GPAchievementState/GPAchievementType are the project's own, 001_part/src).
public class GPAchievement
{
	public string id;
	public GPAchievementType type;
	public GPAchievementState state;
	public int currentSteps;
	public int totalSteps;
}
