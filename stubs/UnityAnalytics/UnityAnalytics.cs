// Stand-in for the Unity Analytics service (not rebuilt): each custom event sent is kept in
// SentEvents and logged instead of being sent.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics {

	public static class UnityAnalytics {
		public static List<KeyValuePair<string, IDictionary<string, object>>> SentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void StartSDK(string theProjectId) {
			Debug.Log("Analytics started for " + theProjectId);
		}

		public static void CustomEvent(string theEventName, IDictionary<string, object> theEventData) {
			SentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(theEventName, theEventData));
			Debug.Log("Analytics event " + theEventName);
		}
	}
}
