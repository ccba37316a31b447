// Stand-in for the Unity Ads video service: a video is always ready, showing one prints a line, and
// a video shown with options is watched to the end.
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
		public static bool IsReady(string placementId){
			return true;
		}

		public static void Show(string placementId){
			Show(placementId, new ShowOptions());
		}

		public static void Show(string placementId, ShowOptions options){
			Console.WriteLine("Unity Ads video shown: " + placementId);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
