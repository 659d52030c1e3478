/*
 * Banner sizes with explicit values 1 to 5, so a default value of 0 matches no member.
 */
using UnityEngine;


public enum GADBannerSize  {
	
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}
