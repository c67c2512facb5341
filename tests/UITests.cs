using System;
using UnityEngine;
using Xunit;

/// <summary>The UI layer through the start's commands.</summary>
public class UITests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void UnitsLabelShowsKilometresOrMiles()
	{
		var screens = mData.Start("tap MenuManager.OnStatsButtonClicked", "show", "tap MenuManager.OnCloseStatsButtonClicked",
			"tap MenuManager.OnSettingsButtonClicked", "set Units MILE", "tap MenuManager.OnCloseSettingsButtonClicked",
			"tap MenuManager.OnStatsButtonClicked", "show").Split("[Menu]");
		Assert.Contains("label: KM", screens[1]);
		Assert.Contains("label: MIL", screens[2]);
	}

	[Fact]
	public void MessageBoxQueuesASecondBoxUntilTheFirstIsClosed()
	{
		var screens = mData.Start("tap UIMessageBox.ShowWithOneButton FIRST \"First text\" OK",
			"tap UIMessageBox.ShowWithOneButton SECOND \"Second text\" OK", "show",
			"tap UIMessageBox.OnDoneButtonClicked", "show").Split("[Menu]");
		Assert.Contains("label: FIRST\nlabel: First text", screens[1]);
		Assert.DoesNotContain("SECOND", screens[1]);
		Assert.Contains("label: SECOND\nlabel: Second text", screens[2]);
		Assert.DoesNotContain("FIRST", screens[2]);
	}
}

/// <summary>The UI components whose callers give callbacks, called in this process on the start's Menu scene.</summary>
public class UIInProcessTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static T Find<T>() { return UnityEngine.Object.FindObjectOfType<T>(); }

	static string Tap(string command) { return GameData.Run("tap " + command); }

	/// <summary>A race on the highway, past its countdown, for a player without gold (no nitro offer): the race's popups are in the levels.</summary>
	static void Race()
	{
		Game.Boot();
		DRAVATROSingletone<PlayerData>.Instance.Gold = 0;
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Highway");
		Engine.Run(4f);
	}

	/// <summary>Accept calls accept and cancels the timeout; left alone, the timeout fires once after the time (1 s + the 0.18 s slide).</summary>
	static void AcceptsOrTimesOut<T>(Action<T, Action, Action> show, Func<T, bool> isActive) where T : Component
	{
		Race();
		int accepted = 0, timedOut = 0;
		show(Find<T>(), () => accepted++, () => timedOut++);
		Engine.Run(0.5f);
		Assert.True(isActive(Find<T>()));
		Tap(typeof(T).Name + ".OnAcceptButtonClicked");
		Engine.Run(2f);
		Assert.Equal((1, 0), (accepted, timedOut));
		Assert.False(isActive(Find<T>()));

		Race();
		show(Find<T>(), () => accepted++, () => timedOut++);
		Engine.Run(1.1f);
		Assert.Equal(0, timedOut);
		Engine.Run(0.4f);
		Assert.Equal(1, timedOut);
		Engine.Run(2f);
		Assert.Equal((1, 1), (accepted, timedOut));
		Assert.False(isActive(Find<T>()));
	}

	[Fact]
	public void BuyNitroAcceptsOrTimesOut()
	{
		AcceptsOrTimesOut<UIBuyNitro>((c, accept, timeOut) => c.ShowBuyNitroMenu(1f, accept, timeOut), c => c.IsActive());
	}

	[Fact]
	public void ExtraLifeAcceptsOrTimesOut()
	{
		AcceptsOrTimesOut<UIExtraLife>((c, accept, timeOut) => c.ShowExtraLifeMenu(1f, accept, null, timeOut), c => c.IsActive());
	}

	[Fact]
	public void GameOverContinueAcceptsOrTimesOut()
	{
		AcceptsOrTimesOut<UIGameOverContinue>((c, accept, timeOut) => c.ShowGameOverContinueMenu(1f, 2, false, false, accept, null, null, timeOut), c => c.IsActive());
	}
}
