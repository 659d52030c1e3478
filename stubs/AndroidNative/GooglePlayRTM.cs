// Stand-in for Stan's Assets Android Native's GooglePlayRTM: Google Play real-time multiplayer in a plain room
// of two, this player and one opponent. There is no other device: the opponent's side is played by the host or
// a test through OpponentJoin and OpponentSend, and what this player sends is kept in sentToOpponent.
// Room changes and messages arrive on a later frame.
using System;
using System.Collections.Generic;

public class GooglePlayRTM : SA_Singleton<GooglePlayRTM>
{
	public static event Action<GP_RTM_Room> ActionRoomUpdated;
	public static event Action<GP_RTM_Network_Package> ActionDataRecieved;

	public GP_RTM_Room currentRoom = new GP_RTM_Room();
	public List<byte[]> sentToOpponent = new List<byte[]>();

	public void FindMatch(int minOpponents, int maxOpponents)
	{
		OpenRoom(GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING);
	}

	public void OpenInvitationBoxUI(int minOpponents, int maxOpponents)
	{
		OpenRoom(GP_RTM_RoomStatus.ROOM_STATUS_INVITING);
	}

	void OpenRoom(GP_RTM_RoomStatus status)
	{
		currentRoom = new GP_RTM_Room();
		if (GooglePlayConnection.Connected)
			currentRoom.status = status;
		RoomUpdated();
	}

	public void LeaveRoom()
	{
		currentRoom = new GP_RTM_Room();
		RoomUpdated();
	}

	public void SendDataToAll(byte[] data, GP_RTM_PackageType packageType)
	{
		if (currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE)
			sentToOpponent.Add(data);
	}

	// The opponent's side.

	public void OpponentJoin(string playerId)
	{
		GP_RTM_Room room = currentRoom;
		if (room.status != GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING && room.status != GP_RTM_RoomStatus.ROOM_STATUS_INVITING)
			return;
		room.status = GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING;
		RoomUpdated();
		NextFrame(() => {
			if (room != currentRoom || room.status != GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING)
				return;
			room.status = GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE;
			if (ActionRoomUpdated != null)
				ActionRoomUpdated(room);
		});
	}

	public void OpponentSend(byte[] data)
	{
		GP_RTM_Room room = currentRoom;
		if (room.status != GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE)
			return;
		NextFrame(() => {
			if (room == currentRoom && ActionDataRecieved != null)
				ActionDataRecieved(new GP_RTM_Network_Package(data));
		});
	}

	void RoomUpdated()
	{
		GP_RTM_Room room = currentRoom;
		NextFrame(() => {
			if (ActionRoomUpdated != null)
				ActionRoomUpdated(room);
		});
	}
}
