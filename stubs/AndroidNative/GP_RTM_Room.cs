// Stand-in for Stan's Assets Android Native's GP_RTM_Room: the current real-time multiplayer room.
public class GP_RTM_Room
{
	public GP_RTM_RoomStatus status = GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT;
}
