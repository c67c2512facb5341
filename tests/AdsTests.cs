using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The ad managers, called in this process as the race calls them, on the start's Menu scene.</summary>
public class AdsTests : IDisposable
{
	readonly GameData mData = new GameData();

	public AdsTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	/// <summary>What the ad networks printed while the action ran.</summary>
	static string Printed(Action action)
	{
		var console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Fact]
	public void InterstitialIsShownOnceThePeriodHasPassedFromTheNetworkTheConfigPicks()
	{
		var config = RemoteConfig.Instance;
		var ads = DRAVATROSingleManager<DRAVATROInterstitialAdManager>.Instance;
		Config.Game.Ads.LastInterstitialShownTime = -1f;
		config.ShowAdsTimePeriod = Time.realtimeSinceStartup + 60f;
		config.AdmobInterstitial = 100;
		ads.LoadInterstitial();
		Engine.Run(0.5f);
		Assert.Equal("", Printed(ads.ShowInterstitial));
		Assert.Equal(-1f, Config.Game.Ads.LastInterstitialShownTime);

		config.ShowAdsTimePeriod = 1f;
		Assert.Equal("Ad shown: AdMob interstitial\n", Printed(ads.ShowInterstitial));
		Assert.Equal(Time.realtimeSinceStartup, Config.Game.Ads.LastInterstitialShownTime);

		config.AdmobInterstitial = 0;
		ads.LoadInterstitial();
		Engine.Run(0.5f);
		Assert.Equal("", Printed(ads.ShowInterstitial));
		Engine.Run(0.6f);
		Assert.Equal("Ad shown: Chartboost interstitial\n", Printed(ads.ShowInterstitial));
		Assert.Equal(Time.realtimeSinceStartup, Config.Game.Ads.LastInterstitialShownTime);
	}

	[Fact]
	public void RewardedVideoReportsTheRewardFromTheNetworkTheConfigPicks()
	{
		var config = RemoteConfig.Instance;
		var videos = DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance;
		int rewards = 0;
		videos.OnVideoWatchedEvent += () => rewards++;
		// each row: the percentages the next load reads, then the network shown
		foreach (var (admob, chartboost, network) in new[] { (100, 0, "AdMob rewarded video"), (0, 100, "Chartboost rewarded video"), (0, 0, "Unity Ads rewardedVideo") })
		{
			config.AdmobRewarded = admob;
			config.ChartboostRewarded = chartboost;
			videos.LoadVideo();
			Engine.Run(0.5f);
			Assert.True(videos.IsVideoAvaliable());
			bool watched = false;
			Assert.Equal("Ad shown: " + network + "\n", Printed(() => videos.ShowVideo(ok => watched = ok)));
			Engine.Run(1.5f);
			Assert.True(watched);
		}
		Assert.Equal(3, rewards);
	}
}

/// <summary>The ads in a race through the start.</summary>
public class AdsRaceTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static int MoneyEarned(string screen) { return int.Parse(Regex.Match(screen, "MONEY EARNED\nlabel: (\\d+)").Groups[1].Value); }

	[Fact]
	public void AGameOverVideoDoublesTheEarnings()
	{
		var screens = mData.Start("tap MenuManager.OnNextButtonClicked", "tap \"Enless Mode\"", "tap HighWay", "tap MenuManager.OnNextButtonClicked",
			"tap IOManager.OnThrottlePressed", "wait 25", "show", "tap UIEventForwarder.OnGameOverWatchVideoButtonClicked", "show",
			"tap UIEventForwarder.OnGameOverMainMenuButtonClicked", "show").Split('[');
		int earned = MoneyEarned(screens[1]);
		Assert.True(earned > 0);
		Assert.Matches("Ad shown: .* rewardedVideo\n", screens[1]);
		Assert.Equal(2 * earned, MoneyEarned(screens[2]));
		Assert.Contains("label: " + (1000 + 2 * earned) + "\nlabel: 50", screens[3]);
	}
}
