/*
 * Invitation match kinds: real-time is 0 and turn-based is 1.
 */
using UnityEngine;

public enum GP_InvitationType {
	/// The invitation is for a real-time match.
	INVITATION_TYPE_REAL_TIME = 0,
	
	/// The invitation is for a turn-based match.
	INVITATION_TYPE_TURN_BASED = 1,
}
