public static class JaldeRexTime
{
	/// <summary>
	/// Today's date from UnbiasedTime, e.g. "2026-12-14"; UserBase compares it with the last login
	/// date to count a new day.
	/// </summary>
	public static string GetFormattedTime()
	{
		return UnbiasedTime.Instance.Now().ToString("yyyy-MM-dd");
	}
}
