/*
 * Google Play Games achievement state and type. State runs unlocked 0, revealed 1, hidden 2, so a
 * higher value does not mean more progress. Type is standard 0 or incremental 1.
 */
using UnityEngine;

public enum GPAchievementState {
	/// <summary>
	///  Achievement is revealed and unlocked.
	/// </summary>
	STATE_UNLOCKED = 0,
	/// <summary>
	/// Achievement is revealed and locked. The player has not unlocked this achievement.
	/// </summary>
	STATE_REVEALED = 1,
	/// <summary>
	/// Achievement is hidden.
	/// </summary>
	STATE_HIDDEN = 2
}

public enum GPAchievementType {
	/// <summary>
	///  Standard achievement, which can be unlocked directly by the client at once.
	/// </summary>
	TYPE_STANDARD = 0,
	/// <summary>
	///  Incremental achievement, which can only be unlocked by incrementing it enough
	/// </summary>
	TYPE_INCREMENTAL = 1
}
