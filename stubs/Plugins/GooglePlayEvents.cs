// Stand-in for the Android Native plug-in's Google Play events (GooglePlayEvents, GP_Event).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GP_Event {
	public string Id;
	public string Description;
	public string FormattedValue = "0";
	public long Value;
	public string IconImageUrl = string.Empty;
	public Texture2D icon;
}

/// <summary>Counts submitted events; each submission also counts toward accepted quests.</summary>
public class GooglePlayEvents : SA_Singleton<GooglePlayEvents> {

	public event Action<GooglePlayResult> OnEventsLoaded;

	private readonly List<GP_Event> events = new List<GP_Event>();

	public GooglePlayEvents() {
		GP_Event tires = new GP_Event();
		tires.Id = GPSID.event_tires_collected;
		tires.Description = "Tires collected";
		events.Add(tires);
	}

	public List<GP_Event> Events {
		get { return events; }
	}

	/// <summary>
	/// Adds count to the event, making it if unknown. Every submitted event, whatever its id,
	/// counts toward the accepted quest.
	/// </summary>
	public void SumbitEvent(string eventId, int count) {
		GP_Event e = events.Find(x => x.Id == eventId);
		if (e == null) {
			e = new GP_Event();
			e.Id = eventId;
			e.Description = eventId;
			events.Add(e);
		}
		e.Value += count;
		e.FormattedValue = e.Value.ToString(CultureInfo.InvariantCulture);
		SA_Singleton<GooglePlayQuests>.Instance.CountEvent(eventId, count);
	}
}
