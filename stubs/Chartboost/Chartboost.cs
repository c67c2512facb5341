// Stand-in for the Chartboost SDK (ChartboostSDK): a network that caches every ad asked for on a later frame; a shown
// interstitial is dismissed at once, a rewarded video plays for a second, completes with its reward and is dismissed.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError { NoAdFound }

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public static class Chartboost
	{
		const float VideoSeconds = 1f;
		const int VideoReward = 1;
		static bool sInterstitial, sRewardedVideo;

		public static event Action<bool> didInitialize;
		public static event Action<CBLocation> didCacheInterstitial, didDismissInterstitial, didCacheRewardedVideo, didDismissRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		/// <summary>Ads are cached only when asked for (the game turns auto caching off).</summary>
		public static void setAutoCacheAds(bool autoCacheAds) { }

		public static bool hasInterstitial(CBLocation location) { return sInterstitial; }
		public static bool hasRewardedVideo(CBLocation location) { return sRewardedVideo; }

		public static void cacheInterstitial(CBLocation location)
		{
			Engine.Later(() => { sInterstitial = true; if (didCacheInterstitial != null) didCacheInterstitial(location); });
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Engine.Later(() => { sRewardedVideo = true; if (didCacheRewardedVideo != null) didCacheRewardedVideo(location); });
		}

		public static void showInterstitial(CBLocation location)
		{
			sInterstitial = false;
			Console.WriteLine("Ad shown: Chartboost interstitial");
			if (didDismissInterstitial != null) didDismissInterstitial(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			sRewardedVideo = false;
			Console.WriteLine("Ad shown: Chartboost rewarded video");
			Engine.Later(() =>
			{
				if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, VideoReward);
				if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
			}, VideoSeconds);
		}
	}
}
