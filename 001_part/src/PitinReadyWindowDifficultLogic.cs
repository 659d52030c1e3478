/*
 * Acts as one difficulty choice in the pit-in ready window, keyed by its difficult value. On Start
 * it marks itself selected and applies its run settings if that value matches the saved choice. A
 * click either shows this difficulty's alert when no car reaches the needed grade, or saves the
 * choice, clears the other buttons' marks and applies the same settings.
 */
using UnityEngine;

public  class PitinReadyWindowDifficultLogic : MonoBehaviour 
{
	public int difficult;
	public GameObject objectDesc;
	public GameObject objectSelect;
	
	public GameObject[] objectOthersButton;
	public GameObject[] objectOthersDesc;
	public GameObject[] objectOthersSelect;
	
	public GameObject[] objectAlerts;
	
	void Start()
	{
		int currDifficult = PlayerPrefs.GetInt("Pitin Difficult",0);
		if(currDifficult == difficult)
		{
			objectDesc.GetComponent<UILabel>().alpha = 1.0f;
			objectSelect.SetActive(true);
			
			// runLevel is 1+2d, and the score multiplier is 2^(runLevel-1) with runLevel capped at
			// 6. So d=1 gives level 3 and 4x, and d=3 gives level 7 but only 32x.
			RunMainLogic.self.runLevel = 1 + difficult*2;
			int cappedLevel = (RunMainLogic.self.runLevel>6)?6:RunMainLogic.self.runLevel;
			RunMainLogic.self.scoreMultiple = (int)Mathf.Pow(2,cappedLevel-1);
			RunTrackLogic.self.trackLevel = difficult*3;
			RunTrackLogic.self.trackType = difficult;
		}
		else
		{
			objectDesc.GetComponent<UILabel>().alpha = 0.0f;
			GetComponent<UIButton>().isEnabled = true;
			
			objectSelect.SetActive(false);
		}
	}
		
	void OnClick()
	{
		for(int i=0; i< objectOthersDesc.Length; i++)
		{
			objectOthersDesc[i].GetComponent<UILabel>().alpha = 0.0f;
		}
		
		// overGrade stays true only if no car from 0 to maxcar-1 has grade 2d or higher; for
		// example, difficulty 2 needs grade 4. In that case the choice is not saved.
		bool overGrade = true;
		int gradeCond = difficult*2;
		
		for(int i=0;i<AppGlobal.self.maxcar;i++)
		{
			int carGrade = AppGlobal.self.GetCarGrade(i);
			if(carGrade >= gradeCond)
			{
				overGrade = false;
				break;
			}			
		}
		
		if(overGrade == true)
		{
			for(int i=0;i<objectAlerts.Length;i++)
			{
				objectAlerts[i].GetComponent<UILabel>().alpha = 0.0f;
			}
			
			objectAlerts[difficult].GetComponent<UILabel>().alpha = 1.0f;
		}
		else
		{
			for(int i=0;i<objectAlerts.Length;i++)
			{
				objectAlerts[i].GetComponent<UILabel>().alpha = 0.0f;
			}
			
			PlayerPrefs.SetInt("Pitin Difficult",difficult);
			
			for(int i=0; i< objectOthersButton.Length; i++)
			{
				objectOthersButton[i].GetComponent<UIButton>().isEnabled = true;
			}
			
			for(int i=0; i< objectOthersSelect.Length; i++)
			{
				objectOthersSelect[i].SetActive(false);
			}
	
			RunMainLogic.self.runLevel = 1 + difficult*2;
			int cappedLevel = (RunMainLogic.self.runLevel>6)?6:RunMainLogic.self.runLevel;
			RunMainLogic.self.scoreMultiple = (int)Mathf.Pow(2,cappedLevel-1);
			RunTrackLogic.self.trackLevel = difficult*3;
			RunTrackLogic.self.trackType = difficult;
			
			objectDesc.GetComponent<UILabel>().alpha =  1.0f;
			objectSelect.SetActive(true);
		}
	}
}
