/*
 * Shows the current mission's card and pays out when that mission is met. ActiveWindow animates
 * the window in and out around the card chosen by AppGlobal.self.MissionNumber. CheckMission
 * compares one RunMainLogic counter against that mission's target. On success it advances the
 * mission number, adds the reward to resultCoin and shows the success window.
 */
using UnityEngine;
using System.Collections;

public class DalligoMissionWindowLogic : MonoBehaviour 
{
	public static DalligoMissionWindowLogic self;

	public GameObject[] objectMissionList;
	public GameObject objectMissionSucesss;
 	private bool completeMission;
	/// <summary>
	/// Reward per mission index. CompleteMission reads it after incrementing MissionNumber, so
	/// finishing mission 2 adds rewardList[2] = 250.
	/// </summary>
	private int[] rewardList = new int[9]{100,150,250,250,250,0, 250,300,300};
	
	void Awake()
	{
		self = this;
	}
	
	void Start()
	{	
	}
	
	public void ActiveWindow()
	{
		StartCoroutine("TaskMissionWindowActive");	
	}
	
	private IEnumerator TaskMissionWindowActive()
	{
		transform.localScale = Vector3.zero;
		
		yield return new WaitForSeconds(1.0f);		
				
		int mission = AppGlobal.self.MissionNumber;
		
		// An out-of-range mission number skips the whole show, so the window stays at zero scale.
		if(mission >= 0 && mission < objectMissionList.Length)
		{
			objectMissionList[mission].SetActive(true);
			
			iTween.ScaleTo(gameObject, Vector3.one, 0.5f);
			
			yield return new WaitForSeconds(3.0f);		
			
			iTween.ScaleTo(gameObject, Vector3.zero, 0.5f);
			
			yield return new WaitForSeconds(0.5f);		
			
			objectMissionList[mission].SetActive(false);							
		}				
	}
		
	public void CheckMission()
	{
		// The flag is set in CompleteMission and never cleared in this class, so each instance
		// pays at most one reward.
		if(completeMission) return;
		
		switch(AppGlobal.self.MissionNumber)
		{
		case 0:
			if(RunMainLogic.self.boltCount >= 100) CompleteMission();
			break;
		case 1:
			if(RunMainLogic.self.coinCount >= 30) CompleteMission();
			break;		
		case 2:
			if(RunMainLogic.self.batteryCount >= 20) CompleteMission();
			break;		
		case 3:
			if(RunMainLogic.self.motorCount >= 10) CompleteMission();
			break;		
		case 4:
			if(RunMainLogic.self.tireCount >= 10) CompleteMission();
			break;		
		case 5:
			if(RunMainLogic.self.boosterCount >= 3) CompleteMission();
			break;		
		case 6:
			if(RunMainLogic.self.klaxonCount >= 3) CompleteMission();
			break;		
		case 7:
			if(RunMainLogic.self.eventPass) CompleteMission();
			break;						
		case 8:
			if(RunMainLogic.self.pitinCount >= 1) CompleteMission();
			break;				
		}
	}
			
	private void CompleteMission()
	{
		completeMission = true;
		
		AppGlobal.self.MissionNumber++;
		AppGlobal.self.resultCoin += rewardList[AppGlobal.self.MissionNumber - 1];
			
		objectMissionSucesss.SetActive(true);
	}		
}
