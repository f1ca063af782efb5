// Stand-in for the Unity Ads service (UnityEngine.Advertisements): the ad plays and is finished on the next frame.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady (string placementId) => initialized;

		public static void Show (string placementId, ShowOptions options) {
			Engine.nextFrame.Add(() => options.resultCallback(ShowResult.Finished));
		}
	}
}
