// Stand-in for the Android Native plug-in's Google Analytics tracker (AndroidGoogleAnalytics), which records every hit in memory.
using System.Collections.Generic;
using System.Globalization;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics> {

	/// <summary>Every hit sent, oldest first, e.g. "view StartScreen" or "event GameStats/Gift/SendTicket".</summary>
	public List<string> Sent = new List<string>();

	public void SendView(string appScreen) {
		Sent.Add("view " + appScreen);
	}

	public void SendEvent(string category, string action, string label) {
		Sent.Add("event " + category + "/" + action + "/" + label);
	}

	public void SendEvent(string category, string action, string label, long value) {
		Sent.Add("event " + category + "/" + action + "/" + label + "/" + value.ToString(CultureInfo.InvariantCulture));
	}
}
