// Stand-in for the GameAnalytics SDK's GA.API.Design.NewEvent: the analytics server can't be had,
// so each design event is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static List<string> events = new List<string>();

			public static void NewEvent(string eventName)
			{
				events.Add(eventName);
				Debug.Log("GA design event: " + eventName);
			}
		}
	}
}
