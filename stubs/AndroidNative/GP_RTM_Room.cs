// Stand-in for Stan's Assets Android Native's GP_RTM_Room: the current real-time multiplayer room.
using System.Collections.Generic;

public class GP_RTM_Room
{
	public string id = "";
	public GP_RTM_RoomStatus status = GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT;
	public List<string> participants = new List<string>();
}
