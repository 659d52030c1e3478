/*
 * The networked battle over Google Play real-time multiplayer, one opponent. When the room becomes
 * active each side sends its car as "car:index:grade", the stopwatch and the race start, and scores
 * go out as "score:points": RunMainLogic sends every 0.2 s while racing, and the final score is sent
 * once the race is over. Slot 0 is this player, slot 1 the opponent; a car is the index and the model
 * raced (the car prefab's path). IsWin compares the two last scores.
 */
using UnityEngine;
using System.Text;

public class GoogleMultiManager : MonoBehaviour
{
	public static GoogleMultiManager self;

	// The find-match/invite window, closed when the match starts.
	public GameObject objectMultiWindow;

	private int[] carIndex = new int[2];
	private int[] carGrade = new int[2];
	private int[] score = new int[2];
	private bool isPlaying;
	private bool isFinalSent;

	void Awake()
	{
		self = this;
		GooglePlayRTM.ActionRoomUpdated += OnRoomUpdated;
		GooglePlayRTM.ActionDataRecieved += OnDataReceived;
	}

	void OnDestroy()
	{
		GooglePlayRTM.ActionRoomUpdated -= OnRoomUpdated;
		GooglePlayRTM.ActionDataRecieved -= OnDataReceived;
		if (self == this)
			self = null;
	}

	void Update()
	{
		if (!isPlaying || isFinalSent)
			return;
		// The score still grows while the car slows down (PREOVER); it is final once the race is over.
		if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.RESET)
		{
			isFinalSent = true;
			score[0] = RunMainLogic.self.TotalScore;
			Send("score:" + score[0], GP_RTM_PackageType.RELIABLE);
		}
	}

	void OnRoomUpdated(GP_RTM_Room room)
	{
		if (room.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE && !isPlaying)
			StartMatch();
	}

	void StartMatch()
	{
		Begin();
		Send("car:" + carIndex[0] + ":" + carGrade[0], GP_RTM_PackageType.RELIABLE);

		objectMultiWindow.SetActive(false);
		GameObject.Find("StopWatch").GetComponent<DalligoBattleStopWatchLogic>().SetStart();
	}

	// A race without a room; TestStart starts the stopwatch itself.
	public void StartTest()
	{
		Begin();
	}

	void Begin()
	{
		isPlaying = true;
		isFinalSent = false;
		carIndex[0] = AppGlobal.self.myCarID;
		carGrade[0] = AppGlobal.self.SelectModel;
		carIndex[1] = carGrade[1] = 0;
		score[0] = score[1] = 0;

		RunMainLogic.self.StartByManual();
	}

	public void LeaveRoom()
	{
		isPlaying = false;
		GooglePlayRTM.instance.LeaveRoom();
	}

	public void SendScore(int totalScore)
	{
		score[0] = totalScore;
		Send("score:" + totalScore, GP_RTM_PackageType.UNRELIABLE);
	}

	void Send(string message, GP_RTM_PackageType packageType)
	{
		GooglePlayRTM.instance.SendDataToAll(Encoding.UTF8.GetBytes(message), packageType);
	}

	void OnDataReceived(GP_RTM_Network_Package package)
	{
		string[] parts = Encoding.UTF8.GetString(package.buffer).Split(':');
		if (parts[0] == "car")
		{
			carIndex[1] = int.Parse(parts[1]);
			carGrade[1] = int.Parse(parts[2]);
		}
		else
		{
			score[1] = int.Parse(parts[1]);
		}
	}

	public bool IsWin()
	{
		return score[0] > score[1];
	}

	public int GetCarIndex(int slot)
	{
		return carIndex[slot];
	}

	public int GetCarGrade(int slot)
	{
		return carGrade[slot];
	}
}
