// A stand-in for the Unity Ads service, which can't be had here: it is always ready, writes the
// placement that it plays to the log and, as the ad closes at the end of the next frame,
// reports Finished.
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
		public static void Show() {
			Show("video", null);
		}
		public static void Show(string placementId, ShowOptions options) {
			MonoBehaviour.print("Advertisement: playing " + placementId);
			if (options != null && options.resultCallback != null)
				Engine.afterFrame += () => options.resultCallback(ShowResult.Finished);
		}
	}
}
