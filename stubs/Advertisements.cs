// Stand-in for the Unity Ads SDK: no network and no ad is shown. Once initialised it is ready, and
// Show hands the ad's result straight to the callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		/// <summary>How the ads end: watched to the end, unless a test sets Skipped or Failed.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool IsReady() => initialized;
		public static void Show(ShowOptions options) => options.resultCallback(result);
	}
}
