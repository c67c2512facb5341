// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api, AdMob): a network that fills every request on a
// later frame; a shown ad closes at once, a rewarded video reports its reward before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender { Male }
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public static class MobileAds
	{
		public static void Initialize(string appId) { }

		internal static void Shown(string ad) { Console.WriteLine("Ad shown: AdMob " + ad); }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd(AdRequest request) { Engine.Later(() => { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }); }
		public void Show() { MobileAds.Shown("banner"); }
		public void Hide() { }
		public void Destroy() { }
	}

	public class InterstitialAd
	{
		bool mLoaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed;

		public InterstitialAd(string adUnitId) { }
		public bool IsLoaded() { return mLoaded; }
		public void Destroy() { mLoaded = false; }

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() => { mLoaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
		}

		public void Show()
		{
			mLoaded = false;
			MobileAds.Shown("interstitial");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}

	public class RewardBasedVideoAd
	{
		bool mLoaded;
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdClosed;
		public event EventHandler<EventArgs> OnAdRewarded;

		public bool IsLoaded() { return mLoaded; }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Engine.Later(() => { mLoaded = true; if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
		}

		public void Show()
		{
			mLoaded = false;
			MobileAds.Shown("rewarded video");
			if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
