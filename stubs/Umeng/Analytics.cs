// Stand-in for the Umeng analytics SDK: sends nothing, logs each event it would send.
using UnityEngine;

namespace Umeng {
	public static class Analytics {
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
			Debug.Log("Umeng: Start " + appKey + " " + channelId);
		}

		public static void SetLogEnabled(bool value) {
			// Only logs the flag; in Umeng it switches the SDK's own logging.
			Debug.Log("Umeng: SetLogEnabled " + value);
		}

		public static void Event(string eventId) {
			Debug.Log("Umeng: Event " + eventId);
		}
	}

	public static class GA {
		public static void StartLevel(string level) {
			Debug.Log("Umeng: StartLevel " + level);
		}

		public static void FinishLevel(string level) {
			Debug.Log("Umeng: FinishLevel " + level);
		}

		public static void SetUserLevel(int level) {
			Debug.Log("Umeng: SetUserLevel " + level);
		}
	}
}
