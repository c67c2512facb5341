using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The races through the start: from the menu to the level and back, and the rules the race's figures rest on.</summary>
public class RaceTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static string[] Race(string mode, string track, params string[] then)
	{
		return new[] { "tap MenuManager.OnNextButtonClicked", "tap \"" + mode + "\"", "tap " + track, "tap MenuManager.OnNextButtonClicked", "show" }
			.Concat(then).ToArray();
	}

	[Fact]
	public void AnEndlessRaceDrivesOvertakesCrashesAndPaysIntoTheMenu()
	{
		var screens = mData.Start(Race("Enless Mode", "HighWay", "tap IOManager.OnThrottlePressed", "wait 2", "show",
			"tap IOManager.OnTurnLeftPressed", "tap IOManager.OnTurnLeftReleased", "wait 20", "show",
			"tap UIEventForwarder.OnGameOverMainMenuButtonClicked", "show")).Split('[');
		Assert.Contains("Highway]\nlabel: BUY NITRO?\nlabel: 3\n", screens[1]);
		Assert.Contains("label: DISTANCE\nlabel: 16 M\nlabel: SCORE\nlabel: 0\nlabel: 75\nlabel: KM/H", screens[2]);
		Assert.Contains("label: CRASHED !\nlabel: DISTANCE\nlabel: 0.59 KM\nlabel: 43\n", screens[3]);
		Assert.Contains("label: CLOSE OVERTAKES\nlabel: 2\nlabel: 20\n", screens[3]);
		Assert.Contains("label: MONEY EARNED\nlabel: 129\nlabel: SCORE\nlabel: 678\n", screens[3]);
		Assert.Contains("Menu]\nlabel: " + Social.localUser.userName + "\nlabel: 678\n", screens[4]);
		Assert.Contains("label: 1129\nlabel: 50", screens[4]);
		Assert.Contains("YOUR_INFINITE_ONE_LEADERBOARD_ID: " + Social.localUser.userName + " 678",
			mData.Start("tap MenuManager.OnGameServicesButtonClicked", "tap MenuGameServices.OnLeaderboardsButtonClicked"));
	}

	[Fact]
	public void ATimeRaceCountsItsTimeDown()
	{
		var screens = mData.Start(Race("Against Time", "HighWay", "tap IOManager.OnThrottlePressed", "wait 3", "show", "wait 5", "show")).Split('[');
		Assert.Contains("label: TIME\nlabel: 99\nlabel: S\nlabel: DISTANCE\nlabel: 39 M\nlabel: SCORE", screens[2]);
		Assert.Contains("label: 89\nlabel: KM/H\nlabel: S3\n", screens[2]);
		Assert.Contains("label: TIME\nlabel: 94\nlabel: S\n", screens[3]);
		Assert.Contains("label: SCORE\nlabel: 144\nlabel: x2\nlabel: 133\nlabel: KM/H\nlabel: S5\n", screens[3]);
	}

	[Fact]
	public void TheSteeringWheelTurnsTheCarWhileDraggedAndStraightensWhenReleased()
	{
		string output = mData.Start(new[] { "tap MenuManager.OnSettingsButtonClicked", "set ControllerMode STEERING WHEEL", "tap MenuManager.OnCloseSettingsButtonClicked" }
			.Concat(Race("Enless Mode", "HighWay", "tap IOManager.OnThrottlePressed", "wait 2", "drag SteeringWheel 200 300 100 0",
			"tap PlayerVehicleController.GetSteer", "tap PlayerVehicleController.GetSteer")).ToArray());
		Assert.EndsWith("= 0.4099353\n= -0\n", output);
	}

	[Fact]
	public void AFreeRideDrivesWithoutScoreAndPauses()
	{
		PlayerData.Instance.DesertTrackEnabled = true;
		PlayerPrefs.Save();
		var screens = mData.Start(Race("Free Ride", "Desert", "tap IOManager.OnThrottlePressed", "wait 3", "show", "key Escape", "show", "wait 2", "show",
			"tap UIEventForwarder.OnPauseContinueButtonClicked", "wait 3", "show")).Split('[');
		Assert.StartsWith("Desert]", screens[2]);
		Assert.Contains("label: DISTANCE\nlabel: 39 M\nlabel: 89\nlabel: KM/H", screens[2]);
		Assert.DoesNotContain("SCORE", screens[2]);
		Assert.Contains("label: DISTANCE\nlabel: 40 M\nlabel: 90\n", screens[3]);
		Assert.Contains("label: PAUSED", screens[3]);
		Assert.Contains("label: DISTANCE\nlabel: 40 M\nlabel: 90\n", screens[4]);
		Assert.DoesNotContain("PAUSED", screens[5]);
		Assert.Contains("label: DISTANCE\nlabel: 65 M", screens[5]);
	}
}

/// <summary>The race's rules, on a race the start's level runs in this process.</summary>
public class RaceRuleTests : IDisposable
{
	readonly GameData mData = new GameData();

	public RaceRuleTests()
	{
		Game.Boot();
		DRAVATROSingletone<GameScenario>.Instance.ModeType = GameScenario.EModeType.eINFINITE;
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Highway");
		Engine.Run(4f);
	}

	public void Dispose() { mData.Dispose(); }

	static GameManager Game_ { get { return DRAVATROSingleManager<GameManager>.Instance; } }

	static void Tap(string command) { GameData.Run("tap " + command); }

	[Fact]
	public void OvertakesInARowMakeACombo()
	{
		int score = Game_.Score;
		Tap("GameManager.OnOvertake True");
		Assert.Equal((1, 100), (Game_.OvertakeCombo, Game_.Score - score));
		Tap("GameManager.OnOvertake False");
		Assert.Equal((2, 300), (Game_.OvertakeCombo, Game_.Score - score));
		Engine.Run(Config.Game.ComboOverakeInterval);
		Assert.Equal(0, Game_.OvertakeCombo);
	}

	[Fact]
	public void HeldNitroRunsOutAndItsBoostEnds()
	{
		var car = VehicleManager.PlayerVehicleInterface;
		Tap("PlayerVehicleController.SetNitroLevel 20");
		Tap("IOManager.OnNitroButtonPressed");
		Assert.True(car.UsingNitro());
		Engine.Run(2f);
		Assert.Equal((0, false), (Mathf.RoundToInt(car.GetNitroLevel()), car.UsingNitro()));
	}

	[Fact]
	public void AGameOverPaysTheEarnedMoneyOnce()
	{
		int cash = DRAVATROSingletone<PlayerData>.Instance.Cash;
		int earned = DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned;
		Tap("IOManager.OnThrottlePressed");
		Engine.Run(3f);
		Tap("GameManager.GameOver");
		Tap("GameManager.GameOver");
		int total = Config.Game.GameOverInfo.TotalMoneyEarned;
		Assert.True(total > 0);
		Assert.Equal(cash + total, DRAVATROSingletone<PlayerData>.Instance.Cash);
		Assert.Equal(earned + total, DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned);
	}
}
