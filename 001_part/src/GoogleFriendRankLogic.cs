/*
 * Holds the widgets of each row of a friend ranking list and sets a row's name, score, picture or
 * outline by index. Each setter returns false, or does nothing, when that row's object is null, so
 * callers can stop filling.
 */
using UnityEngine;

public class GoogleFriendRankLogic : MonoBehaviour {
	public GameObject[] objectNameList;
	public GameObject[] objectScoreList;
	public GameObject[] objectPictureList;
	public GameObject[] objectOutline;
	
	
	public bool SetName(int index, string name){
		if(objectNameList[index] == null){
			return false;	
		}
		
		objectNameList[index].GetComponent<UILabel>().text = name;							
		
		return true;		
	}
	
	public bool SetScore(int index, int score){
		if(objectScoreList[index] == null){
			return false;	
		}
		
		objectScoreList[index].GetComponent<UILabel>().text = score.ToString();											

		return true;
	}
	
	public bool SetPicture(int index, Texture picture){
		if(objectPictureList[index] == null){
			return false;	
		}
		
		objectPictureList[index].GetComponent<UITexture>().mainTexture = picture;											
		
		return true;
	}
	
	/// <summary>
	/// Highlights a row by activating its outline; nothing in this class turns it off again.
	/// </summary>
	public void SetOutLine(int index){
		if(objectOutline[index] == null){
			return;	
		}
		
		objectOutline[index].SetActive(true);
	}
}
