// Stand-in for the Android Native plug-in's Google Play result and data classes (results, game requests, leaderboards, achievements).
using UnityEngine;

public class GooglePlayResult {
	public readonly bool IsSucceeded;

	public GooglePlayResult(bool isSucceeded) {
		IsSucceeded = isSucceeded;
	}
}

public class GP_LeaderboardResult : GooglePlayResult {
	public GP_LeaderboardResult(bool isSucceeded) : base(isSucceeded) {
	}
}

public class GooglePlayGiftRequestResult {
	public readonly bool isSuccess;

	public GooglePlayGiftRequestResult(bool isSuccess) {
		this.isSuccess = isSuccess;
	}
}

/// <summary>A gift or wish another player sent to this one.</summary>
public class GPGameRequest {
	public string sender;
	public GPGameRequestType type;
}

public class GPScore {
	public readonly int Rank;

	public GPScore(int rank) {
		Rank = rank;
	}
}

/// <summary>
/// A leaderboard holding this player's latest submitted score. The player is its only entry,
/// so the rank is always 1.
/// </summary>
public class GPLeaderBoard {
	private long score;

	public long Score {
		get { return score; }
	}

	internal void SetScore(long value) {
		score = value;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		return new GPScore(1);
	}
}

public class GPAchievement {
	public GPAchievementState State = GPAchievementState.STATE_HIDDEN;
	public int CurrentSteps;

	/// <summary>True once the achievement is revealed or unlocked.</summary>
	public bool IsOpen {
		get { return State != GPAchievementState.STATE_HIDDEN; }
	}
}
