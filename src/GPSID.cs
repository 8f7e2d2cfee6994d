/// <summary>
/// String constants holding Google Play Games identifiers for achievements, leaderboards, quests
/// and an event, keyed by readable names. They are not grouped by kind, so a lookup goes by name
/// alone. Because each member is a const, its value is copied into every assembly that reads it at
/// compile time, so changing a value means rebuilding those callers too. Two members with the same
/// value would compile without complaint.
/// </summary>
public static class GPSID {
	public const string achievement_50_stores = "YOUR_ACHIEVEMENT_50_STORES_ID";
	public const string achievement_500_vehicles_buyed = "YOUR_ACHIEVEMENT_500_VEHICLES_BUYED_ID";
	public const string achievement_50_vehicles_sell = "YOUR_ACHIEVEMENT_50_VEHICLES_SELL_ID";
	public const string achievement_100_vehicles_sell = "YOUR_ACHIEVEMENT_100_VEHICLES_SELL_ID";
	public const string achievement_50_parts_removed = "YOUR_ACHIEVEMENT_50_PARTS_REMOVED_ID";
	public const string achievement_500_vehicles_sell = "YOUR_ACHIEVEMENT_500_VEHICLES_SELL_ID";
	public const string achievement_25_parts_repaired = "YOUR_ACHIEVEMENT_25_PARTS_REPAIRED_ID";
	public const string achievement_250_parts_removed = "YOUR_ACHIEVEMENT_250_PARTS_REMOVED_ID";
	public const string achievement_store_update_100 = "YOUR_ACHIEVEMENT_STORE_UPDATE_100_ID";
	public const string achievement_25_vehicles_sell = "YOUR_ACHIEVEMENT_25_VEHICLES_SELL_ID";
	public const string achievement_5000_parts_removed = "YOUR_ACHIEVEMENT_5000_PARTS_REMOVED_ID";
	public const string achievement_first_store = "YOUR_ACHIEVEMENT_FIRST_STORE_ID";
	public const string achievement_25_stores = "YOUR_ACHIEVEMENT_25_STORES_ID";
	public const string achievement_100_stores = "YOUR_ACHIEVEMENT_100_STORES_ID";
	public const string achievement_first_vehicle = "YOUR_ACHIEVEMENT_FIRST_VEHICLE_ID";
	public const string achievement_5000_parts_repaired = "YOUR_ACHIEVEMENT_5000_PARTS_REPAIRED_ID";
	public const string achievement_store_update_1 = "YOUR_ACHIEVEMENT_STORE_UPDATE_1_ID";
	public const string achievement_1000_vehicles_buyed = "YOUR_ACHIEVEMENT_1000_VEHICLES_BUYED_ID";
	public const string achievement_1000_parts_removed = "YOUR_ACHIEVEMENT_1000_PARTS_REMOVED_ID";
	public const string achievement_250_parts_repaired = "YOUR_ACHIEVEMENT_250_PARTS_REPAIRED_ID";
	public const string achievement_10000_parts_repaired = "YOUR_ACHIEVEMENT_10000_PARTS_REPAIRED_ID";
	public const string achievement_store_update_10 = "YOUR_ACHIEVEMENT_STORE_UPDATE_10_ID";
	public const string quest_collect_1000_tires = "YOUR_QUEST_COLLECT_1000_TIRES_ID";
	public const string achievement_store_update_5 = "YOUR_ACHIEVEMENT_STORE_UPDATE_5_ID";
	public const string achievement_10_parts_removed = "YOUR_ACHIEVEMENT_10_PARTS_REMOVED_ID";
	public const string achievement_50_parts_repaired = "YOUR_ACHIEVEMENT_50_PARTS_REPAIRED_ID";
	public const string achievement_first_part_remove = "YOUR_ACHIEVEMENT_FIRST_PART_REMOVE_ID";
	public const string achievement_100_vehicles_buyed = "YOUR_ACHIEVEMENT_100_VEHICLES_BUYED_ID";
	public const string leaderboard_vehicle_sell = "YOUR_LEADERBOARD_VEHICLE_SELL_ID";
	public const string achievement_500_parts_repaired = "YOUR_ACHIEVEMENT_500_PARTS_REPAIRED_ID";
	public const string achievement_5_vehicles_sell = "YOUR_ACHIEVEMENT_5_VEHICLES_SELL_ID";
	public const string achievement_10_vehicles_buyed = "YOUR_ACHIEVEMENT_10_VEHICLES_BUYED_ID";
	public const string achievement_store_update_50 = "YOUR_ACHIEVEMENT_STORE_UPDATE_50_ID";
	public const string leaderboard_vehicle_part_removed = "YOUR_LEADERBOARD_VEHICLE_PART_REMOVED_ID";
	public const string achievement_first_vehicle_sell = "YOUR_ACHIEVEMENT_FIRST_VEHICLE_SELL_ID";
	public const string achievement_10000_parts_removed = "YOUR_ACHIEVEMENT_10000_PARTS_REMOVED_ID";
	public const string achievement_10_parts_repaired = "YOUR_ACHIEVEMENT_10_PARTS_REPAIRED_ID";
	public const string achievement_5000_vehicles_sell = "YOUR_ACHIEVEMENT_5000_VEHICLES_SELL_ID";
	public const string achievement_250_vehicles_buyed = "YOUR_ACHIEVEMENT_250_VEHICLES_BUYED_ID";
	public const string achievement_10_stores = "YOUR_ACHIEVEMENT_10_STORES_ID";
	public const string achievement_500_parts_removed = "YOUR_ACHIEVEMENT_500_PARTS_REMOVED_ID";
	public const string achievement_5_parts_repaired = "YOUR_ACHIEVEMENT_5_PARTS_REPAIRED_ID";
	public const string achievement_store_update_25 = "YOUR_ACHIEVEMENT_STORE_UPDATE_25_ID";
	public const string achievement_100_parts_removed = "YOUR_ACHIEVEMENT_100_PARTS_REMOVED_ID";
	public const string achievement_25_vehicles_buyed = "YOUR_ACHIEVEMENT_25_VEHICLES_BUYED_ID";
	public const string quest_collect_100_tires = "YOUR_QUEST_COLLECT_100_TIRES_ID";
	public const string achievement_5_parts_removed = "YOUR_ACHIEVEMENT_5_PARTS_REMOVED_ID";
	public const string achievement_10_vehicles_sell = "YOUR_ACHIEVEMENT_10_VEHICLES_SELL_ID";
	public const string event_tires_collected = "YOUR_EVENT_TIRES_COLLECTED_ID";
	public const string achievement_1000_parts_repaired = "YOUR_ACHIEVEMENT_1000_PARTS_REPAIRED_ID";
	public const string achievement_5_stores = "YOUR_ACHIEVEMENT_5_STORES_ID";
	public const string achievement_250_vehicles_sell = "YOUR_ACHIEVEMENT_250_VEHICLES_SELL_ID";
	public const string achievement_25_parts_removed = "YOUR_ACHIEVEMENT_25_PARTS_REMOVED_ID";
	public const string achievement_1000_vehicles_sell = "YOUR_ACHIEVEMENT_1000_VEHICLES_SELL_ID";
	public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";
	public const string achievement_10000_vehicles_sell = "YOUR_ACHIEVEMENT_10000_VEHICLES_SELL_ID";
	public const string achievement_100_parts_repaired = "YOUR_ACHIEVEMENT_100_PARTS_REPAIRED_ID";
	public const string achievement_5_vehicles_buyed = "YOUR_ACHIEVEMENT_5_VEHICLES_BUYED_ID";
	public const string achievement_first_part_repaired = "YOUR_ACHIEVEMENT_FIRST_PART_REPAIRED_ID";
	public const string achievement_50_vehicles_buyed = "YOUR_ACHIEVEMENT_50_VEHICLES_BUYED_ID";
	public const string leaderboard_vehicle_part_repaired = "YOUR_LEADERBOARD_VEHICLE_PART_REPAIRED_ID";
	public const string quest_collect_5000_tires = "YOUR_QUEST_COLLECT_5000_TIRES_ID";
}
