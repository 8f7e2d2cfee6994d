/*
 * Displays the user's points, level and global leaderboard rank, and opens the Google Play
 * leaderboards when clicked. A point change redraws the points and level text. A submitted score
 * triggers a player-centred load of the points leaderboard, and the list-loaded callback then
 * reads the player's all-time global rank from it. All handlers are subscribed in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

	public class UIC_UserLevel : MonoBehaviour,IPointerClickHandler {
		public Text txt_UserLevel;
		public Text txt_UserPoints;

		public Text txt_UserRank;

		GPLeaderBoard loadedLeaderBoard;

		// MB-methods
		void Awake(){
			User.OnUserPointsChange += UpdateValue;
			GooglePlayManager.ActionScoreSubmited	+= OnScoreSubmited;
			GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;
		}

		void OnDestroy(){
			User.OnUserPointsChange -= UpdateValue;
			GooglePlayManager.ActionScoreSubmited	-= OnScoreSubmited;
			GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
		}

		void Start () {
			// UpdateValue reads from User.currentUser rather than from its argument, so any number
			// serves for this first fill.
			UpdateValue(0);
		}
		
		/// <summary>
		/// updates the text
		/// </summary>
		void UpdateValue(int UPoints){
			txt_UserPoints.text = User.currentUser.UserPoints.ToString(GameSettings.LocationFormatetNumbers,GameSettings.LocationFormatProvider);
			txt_UserLevel.text = User.currentUser.UserLevel.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
		}


		void OnScoreSubmited(GP_LeaderboardResult result) {

			// Requests one all-time global score centred on the player; the result comes back
			// through ActionScoresListLoaded.
			SA_Singleton<GooglePlayManager>.instance.LoadPlayerCenteredScores("LEADERBOARD_ID_USER_POINTS", GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 1);
			
		}

		void ActionScoreRequestReceived(GooglePlayResult obj) {
			loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard("LEADERBOARD_ID_USER_POINTS");
			
			if(loadedLeaderBoard == null) {
				Debug.Log("No Leaderboard found");
				return;
			}
			GPScore ScorePlayerCentered = loadedLeaderBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			
			txt_UserRank.text = ScorePlayerCentered.Rank.ToString();
		}
		
		//IPointerClickHandler
		public void OnPointerClick(PointerEventData eventData){
			// The leaderboard UI opens only while connected; otherwise the click does nothing.
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();			
			}
		}

	}
