// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): an ad is always ready, and
// Show logs and reports at once that the ad finished. Nothing is shown.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady() {
			return true;
		}

		public static void Show(string zoneId, ShowOptions options) {
			Debug.Log("Advertisement: ad shown (zone " + (zoneId ?? "default") + "), finished");
			if (options != null && options.resultCallback != null) {
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
