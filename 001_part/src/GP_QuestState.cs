/*
 * Quest states valued 1 to 6, so a default value of 0 matches no state. Completed, expired and
 * failed are each end states, so a higher number does not mean a later step.
 */
using UnityEngine;


public enum GP_QuestState  {
	// The Quest is visible to the user, even though it has not started.  
	// Users can register to be notified when a Quest they care about gets 
	// Accepted.
	STATE_UPCOMING = 1,
	
	//  The Quest is available and can be Accepted by the player.
	STATE_OPEN = 2,

	// The Quest has been accepted by the player.
	STATE_ACCEPTED = 3,
	
	// The quest has been completed by the player.
	STATE_COMPLETED = 4,

	// The Quest has passed the endTime without being accepted, and is no 
	// longer available.
	STATE_EXPIRED = 5,
	
	// The Quest has reached fail criteria and is no longer completable.
	STATE_FAILED = 6
}
