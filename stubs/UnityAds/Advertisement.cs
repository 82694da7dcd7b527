// Stand-in for the Unity Ads service (not rebuilt): ready once initialized; Show plays nothing and
// ends at once by calling the result callback with NextResult.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool allowPrecache;

		/// <summary>
		/// How the next shown ad ends; a test may set it.
		/// </summary>
		public static ShowResult NextResult = ShowResult.Finished;

		private static bool mIsInitialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string theAppId, bool theTestMode) {
			mIsInitialized = true;
		}

		public static bool isReady() {
			return mIsInitialized;
		}

		public static void Show(string theZoneId, ShowOptions theOptions) {
			Debug.Log("Ad shown: " + NextResult);
			if (null != theOptions.resultCallback) {
				theOptions.resultCallback(NextResult);
			}
		}
	}
}
