// Stand-in for the Advanced C# Messenger: named messages dispatched to the Callback delegates of src/Callback.cs (built into the game).
using System;
using System.Collections.Generic;

public static class Messenger
{
	static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static List<string> permanentMessages = new List<string>();

	public static void MarkAsPermanent(string eventType) { permanentMessages.Add(eventType); }

	public static void Cleanup()
	{
		foreach (string eventType in new List<string>(eventTable.Keys))
			if (!permanentMessages.Contains(eventType))
				eventTable.Remove(eventType);
	}

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void RemoveListener<T>(string eventType, Callback<T> handler)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d))
			return;
		d = Delegate.Remove(d, handler);
		if (d == null)
			eventTable.Remove(eventType);
		else
			eventTable[eventType] = d;
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Delegate d;
		// A listener registered with another argument type is skipped silently here; the Advanced
		// C# Messenger throws a BroadcastException instead.
		if (eventTable.TryGetValue(eventType, out d) && d is Callback<T>)
			((Callback<T>)d)(arg1);
	}
}
