/*
 * Advances six chains of Google Play achievements, one step for each game event. The object
 * survives scene loads. Awake subscribes to the loaded event before Start asks GooglePlayManager
 * to load achievements, so the callback is not missed. Each public event method checks
 * AchievementsLoaded and, once it is true, passes its own ID array to ProgressAchievementChain.
 * Events that arrive before loading completes are dropped, not queued.
 */
using UnityEngine;

public class Achievements : SA_Singleton<Achievements>
{
	/// <summary>
	/// Only OnAchievementsLoaded sets this, and nothing clears it, so progress stays enabled for
	/// the object's lifetime.
	/// </summary>
	private bool AchievementsLoaded = false;

	/// <summary>
	/// Array order is chain order: index 0 is revealed first, and the later entries are incremented
	/// in sequence.
	/// </summary>
	private static readonly string[] NewStoreAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQAQ",
		"CgkI3qG6u_QHEAIQAg",
		"CgkI3qG6u_QHEAIQAw",
		"CgkI3qG6u_QHEAIQBA",
		"CgkI3qG6u_QHEAIQBQ",
		"CgkI3qG6u_QHEAIQBg"
	};

	private static readonly string[] StoreUpdateAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQBw",
		"CgkI3qG6u_QHEAIQCA",
		"CgkI3qG6u_QHEAIQCQ",
		"CgkI3qG6u_QHEAIQCg",
		"CgkI3qG6u_QHEAIQCw",
		"CgkI3qG6u_QHEAIQDA"
	};

	private static readonly string[] VehicleBuyingAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQDQ",
		"CgkI3qG6u_QHEAIQDg",
		"CgkI3qG6u_QHEAIQDw",
		"CgkI3qG6u_QHEAIQEA",
		"CgkI3qG6u_QHEAIQEQ",
		"CgkI3qG6u_QHEAIQEg",
		"CgkI3qG6u_QHEAIQEw",
		"CgkI3qG6u_QHEAIQFA",
		"CgkI3qG6u_QHEAIQFQ"
	};

	private static readonly string[] VehicleSellingAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQLA",
		"CgkI3qG6u_QHEAIQLQ",
		"CgkI3qG6u_QHEAIQLg",
		"CgkI3qG6u_QHEAIQLw",
		"CgkI3qG6u_QHEAIQMA",
		"CgkI3qG6u_QHEAIQMQ",
		"CgkI3qG6u_QHEAIQMg",
		"CgkI3qG6u_QHEAIQMw",
		"CgkI3qG6u_QHEAIQNA",
		"CgkI3qG6u_QHEAIQNQ",
		"CgkI3qG6u_QHEAIQNg"
	};

	private static readonly string[] PartRemovingAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQFg",
		"CgkI3qG6u_QHEAIQFw",
		"CgkI3qG6u_QHEAIQGA",
		"CgkI3qG6u_QHEAIQGQ",
		"CgkI3qG6u_QHEAIQGg",
		"CgkI3qG6u_QHEAIQGw",
		"CgkI3qG6u_QHEAIQHA",
		"CgkI3qG6u_QHEAIQHQ",
		"CgkI3qG6u_QHEAIQHg",
		"CgkI3qG6u_QHEAIQHw",
		"CgkI3qG6u_QHEAIQIA"
	};

	private static readonly string[] PartRepairingAchievementIds = new string[]
	{
		"CgkI3qG6u_QHEAIQIQ",
		"CgkI3qG6u_QHEAIQIg",
		"CgkI3qG6u_QHEAIQIw",
		"CgkI3qG6u_QHEAIQJA",
		"CgkI3qG6u_QHEAIQJQ",
		"CgkI3qG6u_QHEAIQJg",
		"CgkI3qG6u_QHEAIQJw",
		"CgkI3qG6u_QHEAIQKA",
		"CgkI3qG6u_QHEAIQKQ",
		"CgkI3qG6u_QHEAIQKg",
		"CgkI3qG6u_QHEAIQKw"
	};

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
	}

	void Start()
	{
		SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
	}

	void OnAchievementsLoaded(GooglePlayResult obj)
	{
		// The obj argument is not inspected, so any invocation of the callback enables progress.
		AchievementsLoaded = true;
	}

	// Reveals the first achievement of a chain, or increments the first one that is still not open.
	void ProgressAchievementChain(string[] achievementIds)
	{
		// Index 0 is read unconditionally, so every chain array must be non-empty.
		if (!SA_Singleton<GooglePlayManager>.Instance.GetAchievement(achievementIds[0]).IsOpen)
		{
			SA_Singleton<GooglePlayManager>.Instance.RevealAchievement(achievementIds[0]);
			return;
		}

		// For example, if entries 0 to 2 are open, the loop increments entry 3 by 1 and stops. If
		// every entry is open, the loop ends and nothing is sent.
		for (int i = 1; i < achievementIds.Length; i++)
		{
			if (!SA_Singleton<GooglePlayManager>.Instance.GetAchievement(achievementIds[i]).IsOpen)
			{
				SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById(achievementIds[i], 1);
				return;
			}
		}
	}

	#region Store Achievements

	public void NewStoreCreated()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(NewStoreAchievementIds);
	}

	public void StoreUpdated()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(StoreUpdateAchievementIds);
	}

	#endregion

	#region Vehicle Achievements

	public void Vehicle_Buyed()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(VehicleBuyingAchievementIds);
	}

	public void Vehicle_Sell()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(VehicleSellingAchievementIds);
	}

	#endregion

	#region Part Achievements

	public void VehiclePart_Removed()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(PartRemovingAchievementIds);
	}

	public void VehiclePart_Repaired()
	{
		if (AchievementsLoaded)
			ProgressAchievementChain(PartRepairingAchievementIds);
	}

	#endregion
}
