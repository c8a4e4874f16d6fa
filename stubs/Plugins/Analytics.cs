// Stands in for the Google Analytics plug-in.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics {
	public static GoogleAnalytics Client = new GoogleAnalytics();
	public static List<string> Hits = new List<string>();

	public void SendEventHit(string category, string action, string label) {
		SendEventHit(category, action, label, 0);
	}

	public void SendEventHit(string category, string action, string label, long value) {
		string hit = category + "/" + action + "/" + label + "/" + value;
		// This stub only keeps the hit in Hits and logs it, unlike the real plug-in, which sends
		// it to Google Analytics.
		Hits.Add(hit);
		Debug.Log("[GoogleAnalytics] " + hit);
	}
}
