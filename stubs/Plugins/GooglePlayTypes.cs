// Stand-in for the Android Native plug-in's Google Play result and data classes (results, game requests, leaderboards, achievements).
using UnityEngine;

public class GooglePlayResult {
	public readonly bool IsSucceeded;

	public GooglePlayResult(bool isSucceeded) {
		IsSucceeded = isSucceeded;
	}
}

public class GP_LeaderboardResult : GooglePlayResult {
	public readonly string LeaderboardId;

	public GP_LeaderboardResult(string leaderboardId, bool isSucceeded) : base(isSucceeded) {
		LeaderboardId = leaderboardId;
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
	public string id;
	public string sender;
	public GPGameRequestType type;
	public string payload;
}

public class GPScore {
	public readonly string LeaderboardId;
	public readonly long LongScore;
	public readonly int Rank;
	public readonly GPBoardTimeSpan TimeSpan;
	public readonly GPCollectionType Collection;

	public GPScore(string leaderboardId, long score, int rank, GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		LeaderboardId = leaderboardId;
		LongScore = score;
		Rank = rank;
		TimeSpan = timeSpan;
		Collection = collection;
	}
}

/// <summary>
/// A leaderboard holding this player's latest submitted score. The player is its only entry,
/// so the rank is always 1.
/// </summary>
public class GPLeaderBoard {
	public readonly string Id;
	private long score;

	public GPLeaderBoard(string id) {
		Id = id;
	}

	public long Score {
		get { return score; }
	}

	internal void SetScore(long value) {
		score = value;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		return new GPScore(Id, score, 1, timeSpan, collection);
	}
}

public class GPAchievement {
	public readonly string Id;
	public GPAchievementState State = GPAchievementState.STATE_HIDDEN;
	public int CurrentSteps;

	public GPAchievement(string id) {
		Id = id;
	}

	/// <summary>True once the achievement is revealed or unlocked.</summary>
	public bool IsOpen {
		get { return State != GPAchievementState.STATE_HIDDEN; }
	}
}
