using System;
using UnityEngine;
using Xunit;

/// <summary>The career through the start: the list of stages, a stage's info, starting it, a locked stage.</summary>
public class CareerTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static readonly string[] List = { "tap MenuManager.OnNextButtonClicked", "tap CarrierMode", "show" };

	[Fact]
	public void TheCareerListShowsTheStagesAndTheSelectedStagesInfo()
	{
		var screens = mData.Start(List[0], List[1], List[2], "tap \"LEVEL 2\"", "show").Split('[');
		Assert.Contains("label: 150\nlabel: 1\nsprite: CheckPointCarrier\nlabel: LEVEL 1\nlabel: 90\nlabel: PERFORMANCE\nRATING REQUIRED\nlabel: 150\n", screens[1]);
		Assert.Contains("label: 200\nlabel: 1\nsprite: PointCarrier\nlabel: LEVEL 4\nlabel: 100\nlabel: PERFORMANCE\nRATING REQUIRED\nsprite: Locked\n", screens[1]);
		Assert.DoesNotContain("LEVEL 5", screens[1]);
		Assert.Contains("sprite: CarrierMode\nsprite: City\nsprite: Morning\nsprite: OneWay\nlabel: REACH CHECKPOINTS IN TIME\nlabel: -FINISH LEVEL\nlabel: 150\nlabel: -FINISH 10 SEC. EARLY\nlabel: 1\n", screens[1]);
		Assert.DoesNotContain("LEVEL 1", screens[2]);
		Assert.Contains("label: LEVEL 5", screens[2]);
		Assert.Contains("sprite: CarrierMode\nsprite: Desert\nsprite: Evening\nsprite: OneWay\nlabel: REACH CHECKPOINTS IN TIME\n", screens[2]);
	}

	[Fact]
	public void ALockedStageDoesNotStartTheCurrentOneStartsWithItsGoal()
	{
		var screens = mData.Start(List[0], List[1], "tap \"LEVEL 3\"", "tap MenuManager.OnNextButtonClicked", "show",
			"tap \"LEVEL 1\"", "tap MenuManager.OnNextButtonClicked", "show", "tap IOManager.OnThrottlePressed", "wait 5", "show").Split('[');
		Assert.StartsWith("Menu]", screens[1]);
		Assert.Contains("sprite: HighWay\nsprite: Morning\nsprite: TwoWay\n", screens[1]);
		Assert.StartsWith("City]", screens[2]);
		Assert.Contains("label: REACH CHECKPOINTS IN TIME\n", screens[2]);
		Assert.Contains("label: DISTANCE\nlabel: 95 M\n", screens[3]);
	}
}

/// <summary>The career's rules on the start's scenes in this process, with the player's career written before the run.</summary>
public class CareerRuleTests : IDisposable
{
	readonly GameData mData = new GameData();

	public CareerRuleTests()
	{
		Game.Boot();
		// a stage keeps its name in the player's prefs, written when this process first built the career (maybe in another folder)
		foreach (var info in PlayerData.CarrierInfo.GetCarrierInfoList()) info.Name = "LEVEL " + info.Index;
	}

	public void Dispose()
	{
		PlayerData.CarrierInfo.GetCarrierInfoByName("LEVEL 1").Distance = 1200;
		Config.Menu.LoadCarrierMenu = false;
		Time.timeScale = 1f;
		mData.Dispose();
	}

	[Fact]
	public void FinishingAStageMarksItDoneAndMakesTheNextCurrent()
	{
		// LEVEL 1 with its two checkpoints 100 m apart
		PlayerData.CarrierInfo.GetCarrierInfoByName("LEVEL 1").Distance = 100;
		var screens = GameData.Run("tap MenuManager.OnNextButtonClicked", "tap CarrierMode", "tap MenuManager.OnNextButtonClicked",
			"tap IOManager.OnThrottlePressed", "wait 6", "show", "wait 2", "show", "wait 4", "show", "tap UIEventForwarder.OnGameOverCarrierContinueButtonClicked", "wait 2", "show", "tap \"LEVEL 1\"", "show").Split('[');
		Assert.Contains("label: +35", screens[1]);
		Assert.DoesNotContain("+35", screens[2]);
		Assert.Contains("label: LEVEL 1 COMPLETED", screens[3]);
		Assert.True(PlayerData.CarrierInfo.GetCarrierInfoByName("LEVEL 1").Done);
		Assert.Equal("LEVEL 2", DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
		Assert.Contains("label: LEVEL 2\nlabel: 90\nlabel: PERFORMANCE\nRATING REQUIRED\nlabel: 150\n", screens[4]);
		Assert.Contains("sprite: CarrierMode\nsprite: Desert\nsprite: Evening\n", screens[4]);
		Assert.Contains("label: LEVEL 1\nlabel: 151\nlabel: \nHIGH SCORE\nsprite: Done\nsprite: Bonus\n", screens[5]);
	}

	[Fact]
	public void AStageTheCarIsTooWeakForShowsTheRatingItNeeds()
	{
		DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage = "LEVEL 12";
		var screen = GameData.Run("tap MenuManager.OnNextButtonClicked", "tap CarrierMode", "tap MenuManager.OnNextButtonClicked", "show");
		Assert.StartsWith("[Menu]", screen);
		Assert.Contains("THIS LEVEL NEEDS [FF3333]155[-] PERFORMANCE RATING.", screen);
	}
}
