// Stand-in for the Heyzap ads SDK, with no network: a fetch is answered "available" at once, a show
// "show" then "hide" (an incentivized one reports its view's result between them), and an
// incentivized ad shown without a fetch "failed".
using UnityEngine;

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options) {
			Debug.Log("Heyzap > start " + publisherId);
		}
	}

	public class HZAd<T> {
		public delegate void AdDisplayListener(string adState, string adTag);

		private static AdDisplayListener listener;
		private static bool available;
		// The viewer's choice: an incentivized ad is watched to its end unless a test closes it early.
		public static bool watchedToEnd = true;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
		public static bool IsAvailable() { return available; }

		public static void Fetch() {
			available = true;
			Report("available");
		}

		public static void Show() {
			if (!available && typeof(T) == typeof(HZIncentivizedAd)) {
				Report("failed");
				return;
			}
			available = false;
			Report("show");
			if (typeof(T) == typeof(HZIncentivizedAd))
				Report(watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete");
			Report("hide");
		}

		private static void Report(string adState) {
			Debug.Log("Heyzap > " + typeof(T).Name + " " + adState);
			if (listener != null)
				listener(adState, "default");
		}
	}

	public class HZInterstitialAd : HZAd<HZInterstitialAd> {
	}

	public class HZIncentivizedAd : HZAd<HZIncentivizedAd> {
	}

	public class HZVideoAd : HZAd<HZVideoAd> {
	}

	public class HZBannerShowOptions {
		public string Position;
	}

	public static class HZBannerAd {
		public static void ShowWithOptions(HZBannerShowOptions options) { Debug.Log("Heyzap > banner at " + options.Position); }
		public static void Destroy() { Debug.Log("Heyzap > banner destroyed"); }
	}
}
