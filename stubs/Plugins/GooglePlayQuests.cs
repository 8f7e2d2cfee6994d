// Stand-in for the Android Native plug-in's Google Play quests (GooglePlayQuests, GP_Quest, GP_QuestResult).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quest as the save file carries it, so it stays XML-serializable: public parameterless
/// constructor and public members of plain types only.
/// </summary>
public class GP_Quest {
	public string Id;
	public string Name;
	public GP_QuestState State = GP_QuestState.STATE_OPEN;
	/// <summary>Owned by the game, which adds to it; the quest service keeps its own count.</summary>
	public long CurrentProgress;
	public long TargetProgress;
	/// <summary>Milliseconds since 1970 when the quest was accepted, 0 while not accepted.</summary>
	public long AcceptedTimestamp;
	/// <summary>RewardData[0] is the energy reward, as text.</summary>
	public string[] RewardData = new string[0];

	public GP_Quest() {
	}
}

public class GP_QuestResult : GooglePlayResult {
	public readonly GP_Quest quest;

	public GP_QuestResult(GP_Quest quest, bool isSucceeded) : base(isSucceeded) {
		this.quest = quest;
	}

	public GP_Quest GetQuest() {
		return quest;
	}
}

/// <summary>
/// The three tire-collecting quests. Accepting one starts a private counter that every
/// submitted event adds to; reaching the target completes the quest.
/// </summary>
public class GooglePlayQuests : SA_Singleton<GooglePlayQuests> {

	public event Action<GooglePlayResult> OnQuestsLoaded;
	public event Action<GP_QuestResult> OnQuestsAccepted;
	public event Action<GP_QuestResult> OnQuestsCompleted;

	private readonly List<GP_Quest> quests = new List<GP_Quest>();
	// The service's own progress per quest id; GP_Quest.CurrentProgress belongs to the game.
	private readonly Dictionary<string, long> progress = new Dictionary<string, long>();
	private const string KeyPrefix = "GPQuest_";
	private bool restored;

	public GooglePlayQuests() {
		quests.Add(MakeQuest(GPSID.quest_collect_100_tires, 100, "10"));
		quests.Add(MakeQuest(GPSID.quest_collect_1000_tires, 1000, "50"));
		quests.Add(MakeQuest(GPSID.quest_collect_5000_tires, 5000, "200"));
	}

	private static GP_Quest MakeQuest(string id, long target, string energyReward) {
		GP_Quest quest = new GP_Quest();
		quest.Id = id;
		quest.Name = "Collect " + target + " Tires";
		quest.State = GP_QuestState.STATE_OPEN;
		quest.TargetProgress = target;
		quest.RewardData = new string[] { energyReward };
		return quest;
	}

	/// <summary>The first load restores what Google Play keeps on its side (PlayerPrefs here).</summary>
	public void LoadQuests(GP_QuestSortOrder sortOrder) {
		if (!restored) {
			restored = true;
			foreach (GP_Quest quest in quests) {
				string[] kept = PlayerPrefs.GetString(KeyPrefix + quest.Id).Split(' ');
				if (kept.Length == 3) {
					quest.State = (GP_QuestState)int.Parse(kept[0]);
					quest.AcceptedTimestamp = long.Parse(kept[1]);
					quest.CurrentProgress = progress[quest.Id] = long.Parse(kept[2]);
				}
			}
		}
		OnQuestsLoaded?.Invoke(new GooglePlayResult(true));
	}

	/// <summary>"state accepted progress", written at once as the service would.</summary>
	private void Keep(GP_Quest quest) {
		PlayerPrefs.SetString(KeyPrefix + quest.Id, (int)quest.State + " " + quest.AcceptedTimestamp + " " + progress[quest.Id]);
		PlayerPrefs.Save();
	}

	public List<GP_Quest> GetQuests() {
		return quests;
	}

	/// <summary>The quests screen: the player accepts the first open quest, if there is one.</summary>
	public void ShowQuests() {
		GP_Quest open = quests.Find(q => q.State == GP_QuestState.STATE_OPEN);
		if (open == null) {
			Debug.Log("GooglePlayQuests: no open quest");
			return;
		}
		open.State = GP_QuestState.STATE_ACCEPTED;
		open.AcceptedTimestamp = Math.Max(1L, new DateTimeOffset(UnbiasedTime.Instance.Now()).ToUnixTimeMilliseconds());
		progress[open.Id] = 0;
		Keep(open);
		OnQuestsAccepted?.Invoke(new GP_QuestResult(open, true));
	}

	/// <summary>
	/// Adds a submitted event count to every accepted quest and completes those that reach
	/// their target.
	/// </summary>
	internal void CountEvent(string eventId, long count) {
		foreach (GP_Quest quest in quests.ToArray()) {
			if (quest.State != GP_QuestState.STATE_ACCEPTED) {
				continue;
			}
			long reached;
			progress.TryGetValue(quest.Id, out reached);
			reached += count;
			progress[quest.Id] = reached;
			if (reached >= quest.TargetProgress) {
				quest.State = GP_QuestState.STATE_COMPLETED;
			}
			Keep(quest);
			if (quest.State == GP_QuestState.STATE_COMPLETED) {
				Debug.Log("GooglePlayQuests: quest completed: " + quest.Name);
				OnQuestsCompleted?.Invoke(new GP_QuestResult(quest, true));
			}
		}
	}
}
