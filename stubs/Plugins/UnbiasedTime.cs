// Stand-in for the "unbiased time" plug-in's clock (UnbiasedTime), driven by the engine's simulated game clock.
using System;
using UnityEngine;

public class UnbiasedTime {

	// The real local time when the type first initialises; the game clock runs on from here.
	private static readonly DateTime start = DateTime.Now;
	private static readonly UnbiasedTime instance = new UnbiasedTime();

	public static UnbiasedTime Instance {
		get { return instance; }
	}

	/// <summary>The start time plus the game seconds elapsed, so waiting in the game moves every timer.</summary>
	public DateTime Now() {
		return start + TimeSpan.FromSeconds(Time.time);
	}
}
