// Stand-in for the Google Analytics v4 Unity plugin: sessions and event hits are recorded, nothing is sent.
using System.Collections.Generic;

public class EventHitBuilder
{
	public string eventCategory, eventAction;
	public EventHitBuilder SetEventCategory(string category) { eventCategory = category; return this; }
	public EventHitBuilder SetEventAction(string action) { eventAction = action; return this; }
}

public class GoogleAnalyticsV4
{
	public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
	public int sessions;
	public List<EventHitBuilder> events = new List<EventHitBuilder>();

	public void StartSession() { sessions++; }
	public void LogEvent(EventHitBuilder builder) { events.Add(builder); }
}
