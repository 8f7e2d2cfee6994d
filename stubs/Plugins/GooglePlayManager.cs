// Stand-in for the Android Native plug-in's GooglePlayManager (leaderboards, achievements, gifts), kept in memory.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {

	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionScoresListLoaded;
	public static event Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived;
	public static event Action<List<GPGameRequest>> ActionPendingGameRequestsDetected;
	public static event Action<List<GPGameRequest>> ActionGameRequestsAccepted;

	private readonly Dictionary<string, GPLeaderBoard> leaderboards = new Dictionary<string, GPLeaderBoard>();
	private readonly List<string> leaderboardOrder = new List<string>();
	private readonly Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	private readonly List<GPGameRequest> pendingRequests = new List<GPGameRequest>();

	private static bool IsConnected {
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	#region Leaderboards

	/// <summary>Keeps the latest score per leaderboard. Nothing is sent while signed out.</summary>
	public void SubmitScoreById(string leaderboardId, long score) {
		if (!IsConnected) {
			return;
		}
		GPLeaderBoard board;
		if (!leaderboards.TryGetValue(leaderboardId, out board)) {
			board = new GPLeaderBoard();
			leaderboards.Add(leaderboardId, board);
			leaderboardOrder.Add(leaderboardId);
		}
		board.SetScore(score);
		ActionScoreSubmited?.Invoke(new GP_LeaderboardResult(true));
	}

	public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan timeSpan, GPCollectionType collection, int maxResults) {
		ActionScoresListLoaded?.Invoke(new GP_LeaderboardResult(IsConnected));
	}

	/// <summary>The board for an id that has a submitted score, else null.</summary>
	public GPLeaderBoard GetLeaderBoard(string leaderboardId) {
		GPLeaderBoard board;
		return leaderboards.TryGetValue(leaderboardId, out board) ? board : null;
	}

	/// <summary>The leaderboards screen: one log line listing every board and its score.</summary>
	public void ShowLeaderBoardsUI() {
		StringBuilder line = new StringBuilder("Leaderboards:");
		if (leaderboardOrder.Count == 0) {
			line.Append(" (no scores)");
		}
		foreach (string id in leaderboardOrder) {
			line.Append(' ').Append(id).Append('=').Append(leaderboards[id].Score).Append(';');
		}
		Debug.Log(line.ToString());
	}

	#endregion

	#region Achievements

	/// <summary>The achievement for this id, made hidden on first use; never null.</summary>
	public GPAchievement GetAchievement(string achievementId) {
		GPAchievement achievement;
		if (!achievements.TryGetValue(achievementId, out achievement)) {
			achievement = new GPAchievement();
			achievements.Add(achievementId, achievement);
		}
		return achievement;
	}

	public void RevealAchievement(string achievementId) {
		Reveal(GetAchievement(achievementId));
	}

	public void IncrementAchievementById(string achievementId, int numsteps) {
		GPAchievement achievement = GetAchievement(achievementId);
		achievement.CurrentSteps += numsteps;
		Reveal(achievement);
	}

	public void LoadAchievements() {
		ActionAchievementsLoaded?.Invoke(new GooglePlayResult(true));
	}

	private static void Reveal(GPAchievement achievement) {
		if (achievement.State == GPAchievementState.STATE_HIDDEN) {
			achievement.State = GPAchievementState.STATE_REVEALED;
		}
	}

	#endregion

	#region Gifts

	public void SendGiftRequest(GPGameRequestType type, int requestLifetimeDays, Texture2D icon, string description, string playload) {
		Debug.Log("GooglePlayManager: sent " + type + " request, " + requestLifetimeDays + " days: " + description);
		ActionSendGiftResultReceived?.Invoke(new GooglePlayGiftRequestResult(true));
	}

	/// <summary>
	/// Host hook: a friend's gift arrives. It joins the pending requests, and the whole pending
	/// list is announced.
	/// </summary>
	public void ReceiveGift(string sender) {
		GPGameRequest request = new GPGameRequest();
		request.sender = sender;
		request.type = GPGameRequestType.TYPE_GIFT;
		pendingRequests.Add(request);
		ActionPendingGameRequestsDetected?.Invoke(new List<GPGameRequest>(pendingRequests));
	}

	/// <summary>The inbox dialog: the player accepts every pending request.</summary>
	public void ShowRequestsAccepDialog() {
		if (pendingRequests.Count == 0) {
			Debug.Log("GooglePlayManager: no pending requests");
			return;
		}
		List<GPGameRequest> accepted = new List<GPGameRequest>(pendingRequests);
		pendingRequests.Clear();
		ActionGameRequestsAccepted?.Invoke(accepted);
	}

	#endregion
}
