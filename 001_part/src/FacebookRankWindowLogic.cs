/*
 * Refreshes the Facebook ranking window every frame from the SPFacebookGame singleton. Until
 * FacebookManager reports user info loaded, it shows placeholder text, the default picture and no
 * rows. After that it shows the player's name, score and rank and sets the profile picture once.
 * Once friends info is loaded, it copies friends into FacebookFriendRankLogic rows until each
 * friend has a picture.
 */
using UnityEngine;

public class FacebookRankWindowLogic : MonoBehaviour {
	public 	GameObject  	objectMyProfile;
	public 	GameObject  	objectMyName;
	public 	GameObject  	objectMyScore;
	public 	GameObject		objectMyRank;
	public 	GameObject		objectFriendRank;
	public  GameObject[]	objectRankList;
	public Texture			defaultTexture;
	
	/// <summary>
	/// Set once the profile picture is applied so it isn't assigned again every frame; cleared
	/// whenever user info is not loaded.
	/// </summary>
	private	bool			IsProfileImage;
	/// <summary>
	/// Set once every friend was shown with a picture; until then the friend rows are rebuilt each
	/// frame, so pictures that arrive later still fill in.
	/// </summary>
	private	bool 			IsApplyInfoAll;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( FacebookManager.self == null || !FacebookManager.self.IsUserInfoLoaded){
			if(objectMyName){
				objectMyName.GetComponent<UILabel>().text = "........";	
			}
			
			if(objectMyScore){
				objectMyScore.GetComponent<UILabel>().text = "0";
			}
			
			if(objectMyRank){
				objectMyRank.GetComponent<UILabel>().text = "...";
			}
			
			objectMyProfile.GetComponent<UITexture>().mainTexture = defaultTexture;
			
			for(int i = 0; i < objectRankList.Length; i++){
				objectRankList[i].SetActive(false);
			}
			
			IsApplyInfoAll = false;
			IsProfileImage = false;
		}else{
			if(objectMyProfile != null && !IsProfileImage && SA_Singleton<SPFacebookGame>.instance.userInfo.GetProfileImage(FacebookProfileImageSize.square) != null){
				objectMyProfile.GetComponent<UITexture>().mainTexture = SA_Singleton<SPFacebookGame>.instance.userInfo.GetProfileImage(FacebookProfileImageSize.square);
				IsProfileImage = true;	
			}
			
			if(objectMyName){
				objectMyName.GetComponent<UILabel>().text = SA_Singleton<SPFacebookGame>.instance.userInfo.first_name;
			}
			
			if(objectMyScore){
				objectMyScore.GetComponent<UILabel>().text = SA_Singleton<SPFacebookGame>.instance.userInfo.score.ToString();
			}
			
			if(objectMyRank){
				objectMyRank.GetComponent<UILabel>().text = SA_Singleton<SPFacebookGame>.instance.userInfo.rank.ToString();
			}

			
			if(objectFriendRank && FacebookManager.self.IsFriendsInfoLoaded && !IsApplyInfoAll){
				int i = 0;
				int j = 0;
				foreach(FacebookUserGameInfo user in SA_Singleton<SPFacebookGame>.instance.friendsRank) {
					// A false return from any setter ends the loop, leaving later friends unshown
					// this frame.
					if(!objectFriendRank.GetComponent<FacebookFriendRankLogic>().SetName(i, user.first_name)){
						break;	
					}
					if(!objectFriendRank.GetComponent<FacebookFriendRankLogic>().SetScore(i, user.score)){
						break;	
					}
					
					if(user.GetProfileImage(FacebookProfileImageSize.square) != null){
						if(!objectFriendRank.GetComponent<FacebookFriendRankLogic>().SetPicture(i, user.GetProfileImage(FacebookProfileImageSize.square))){
							break;	
						}
					
						// Only friends with a picture are counted in j and have their row shown. A
						// friend without a picture still uses row i, but that row's visibility is
						// left as it was.
						j++;
						objectRankList[i].SetActive(true);
					}
					
					i++;
					
					if(i >= objectRankList.Length){
						break;	
					}
				}
				
				// Example: 3 friends, all with pictures, give j = 3, so rows 3 onward are hidden
				// and filling stops. A missing picture, or more friends than rows, keeps j below
				// the count, and the rows are retried every frame.
				if(SA_Singleton<SPFacebookGame>.instance.friendsRank.Count == j){
					IsApplyInfoAll = true;
					for(int k = j; k < objectRankList.Length; k++){
						objectRankList[k].SetActive(false);
					}
				}
			}
		}
	}
}
