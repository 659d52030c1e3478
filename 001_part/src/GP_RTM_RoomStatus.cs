/*
 * Real-time room statuses valued 0 to 3, with -1 held below them.
 */
using UnityEngine;


public enum GP_RTM_RoomStatus  {
	  //It returns by default only if you didn't set Room status in match request
	  ROOM_VARIANT_DEFAULT = -1,
	  ROOM_STATUS_INVITING = 0,
	  ROOM_STATUS_AUTO_MATCHING = 1,
	  ROOM_STATUS_CONNECTING = 2,
	  ROOM_STATUS_ACTIVE = 3
}
