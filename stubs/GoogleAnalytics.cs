// Stand-in for the Google Analytics plugin (GoogleAnalyticsV3): events are printed, not sent.
using UnityEngine;

public class GoogleAnalyticsV3
{
	public static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Engine.Out.WriteLine("[analytics] " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
	}
}
