// Stand-in for the GameAnalytics SDK: a design event is written to the console and kept, instead
// of being sent to the analytics service.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		// The events sent this run, in order.
		public static readonly List<(string eventName, float value)> Events = new List<(string, float)>();

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Events.Add((eventName, eventValue));
			Console.WriteLine("GameAnalytics design event: " + eventName + " " + eventValue);
		}
	}
}
