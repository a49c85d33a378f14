// Stand-in for the Unity Analytics service, which can't be reached here: it prints each call with
// its data instead of sending it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static void StartSDK(string appId) {
			Console.WriteLine("Analytics StartSDK " + appId);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("Analytics CustomEvent " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
