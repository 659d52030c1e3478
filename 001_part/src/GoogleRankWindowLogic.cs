/*
 * Fills the Google weekly friends leaderboard through GoogleFriendRankLogic. Each enable asks
 * GoogleManager to load leaderboard data. If GoogleManager flags a refresh, all rows are shown
 * again and a rebuild is allowed. While connected, Update then fills up to 20 ranks each frame
 * until every score read also has a player name and picture.
 */
using UnityEngine;

public class GoogleRankWindowLogic : MonoBehaviour {
	public  GameObject  objectFriendRank;
	public  GameObject[]	objectRankList;
	
	private	bool	IsApplyInfoAll;
	
	void OnEnable(){
		GoogleManager.self.LoadLeaderboardData();
		if(GoogleManager.self.isRefreshLeaderboardUI){
			for(int i = 0; i < objectRankList.Length; i++){
				objectRankList[i].SetActive(true);
			}
			IsApplyInfoAll = false;
			GoogleManager.self.isRefreshLeaderboardUI = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GoogleManager.self == null || GoogleManager.self.gpLeaderBoard == null || GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED){
			return;	
		}
		
		if(objectFriendRank != null && !IsApplyInfoAll){
			int		countRead = 0;
			int		countApplied = 0;

			// Ranks start at 1, so row i shows rank i + 1, and a rank with no score hides its row.
			for(int i = 0; i < 20; i++){
				GPScore score = GoogleManager.self.gpLeaderBoard.GetScore(i + 1, GPBoardTimeSpan.WEEK, GPCollectionType.FRIENDS);
				if(score != null) {
					countRead++;
					
					// Any row whose score equals the player's weekly score is outlined, so an
					// equal friend score is outlined too.
					if(score.score == GoogleManager.self.myScoreWeek){
						objectFriendRank.GetComponent<GoogleFriendRankLogic>().SetOutLine(i);
					}
					
					if(!objectFriendRank.GetComponent<GoogleFriendRankLogic>().SetScore(i, (int) score.score)){
						break;	
					}
					
					GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.GetPlayerById(score.playerId);
					
					if(player != null){
						if(!objectFriendRank.GetComponent<GoogleFriendRankLogic>().SetName(i, player.name)){
							break;	
						}
						
						if(!objectFriendRank.GetComponent<GoogleFriendRankLogic>().SetPicture(i, player.icon)){
							break;	
						}
						
						countApplied++;
						
					}
				}else{
					objectRankList[i].SetActive(false);	
				}
			}
			
			// Example: 5 scores read and 5 players found, so rows 5 onward are hidden and filling
			// stops. A player who isn't found yet keeps the rows retrying each frame.
			if(countRead == countApplied){
				IsApplyInfoAll = true;
				
				for(int i = countApplied; i < objectRankList.Length; i++){
					objectRankList[i].SetActive(false);
				}
			}
		}
	}
}
