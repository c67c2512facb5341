using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The UI layer through the start's commands.</summary>
public class UITests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void ShowTapAndSetWorkOnTheMenuComponents()
	{
		var screens = mData.Start("show", "tap MenuManager.OnSettingsButtonClicked", "set MusicLevelSlider 0.25", "show").Split("[Menu]");
		Assert.Contains("label: 1000\nlabel: 50", screens[1]);
		Assert.DoesNotContain("SETTINGS", screens[1]);
		Assert.Contains("label: SETTINGS", screens[2]);
		Assert.Contains("slider MusicLevelSlider: 0.25", screens[2]);
	}

	[Fact]
	public void TogglesChangeStateWhenTheirButtonIsClicked()
	{
		PlayerData.Instance.HighwayEveningEnabled = true;
		PlayerPrefs.Save();
		string output = mData.Start("tap MenuManager.OnNextButtonClicked", "tap \"Enless Mode\"", "tap HighWay",
			"tap ToggleAnimation.get_IsChecked", "tap Evening", "tap ToggleAnimation.get_IsChecked", "show", "tap Nitro", "show", "tap Nitro", "show");
		Assert.StartsWith("= True\n= False\n", output);
		var screens = output.Split("[Menu]");
		Assert.DoesNotContain("nitro_on", screens[1]);
		Assert.Contains("sprite: nitro_on", screens[2]);
		Assert.DoesNotContain("nitro_on", screens[3]);
	}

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

	public UIInProcessTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	static T Find<T>() { return UnityEngine.Object.FindObjectOfType<T>(); }

	static string Tap(string command) { return GameData.Run("tap " + command); }

	[Fact]
	public void PrivacyDialogFadesInAcceptsAndOpensThePolicy()
	{
		var dialog = Find<PrivacyDialog>();
		int shown = 0, accepted = 0;
		dialog.FadeInUI(0.1f, 0f, () => shown++, () => accepted++, () => Application.OpenURL("https://dravatro.example/privacy"));
		Engine.Run(0.5f);
		Assert.Equal(1, shown);
		Assert.True(dialog.IsOpen() && dialog.MenuRoot.gameObject.activeInHierarchy && dialog.FilterSprite.alpha == 1f);

		var console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { Tap("PrivacyDialog.OnPrivacyPolicyButtonClicked"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL https://dravatro.example/privacy", printed.ToString());

		Tap("PrivacyDialog.OnAcceptButtonClicked");
		Assert.Equal(1, accepted);
		Assert.False(dialog.IsOpen());
	}

	[Fact]
	public void AHiddenWidgetEndsAtItsOffsetAlphaOrScaleAndItsCallbackFiresOnce()
	{
		var dialog = Find<PrivacyDialog>();
		int hidden = 0;
		dialog.FadeInUI(0.1f, 0f, null, null, null);
		Engine.Run(0.5f);
		dialog.FadeOutUI(0.2f, 0.1f, () => hidden++);
		Engine.Run(0.2f);
		Assert.Equal(0, hidden);
		Engine.Run(2f);
		Assert.Equal(1, hidden);
		Assert.Equal(new Vector3(0f, Screen.height / 2 + 50 + 20, 0f), dialog.MenuRoot.transform.localPosition);
		Assert.False(dialog.MenuRoot.gameObject.activeSelf);
		Assert.Equal(0f, dialog.FilterSprite.alpha);

		var paintButtons = Find<UIGarage>().BodyColorChangeButtons;
		Assert.Equal(new Vector3(1f, 0f, 1f), paintButtons.transform.localScale);
		Assert.False(paintButtons.gameObject.activeSelf);

	}

	[Fact]
	public void LoadingShowsTheWidgetAndPassesTheProgressOn()
	{
		var loading = Find<UILoadingScene>();
		Assert.False(loading.RootWidget.gameObject.activeSelf);
		loading.LoadingAction(0.5f);
		Engine.Run(0.2f);
		Assert.True(loading.RootWidget.gameObject.activeInHierarchy);
		Assert.Equal(1f, loading.RootWidget.alpha);
		var sent = (System.Collections.Generic.Dictionary<OutputManager.EOutputChannel, float>)typeof(OutputManager)
			.GetField("mData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(OutputManager.Instance);
		Assert.Equal(50f, sent[OutputManager.EOutputChannel.TWENTY]);
	}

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

	[Fact]
	public void ATimerExpiresOnce()
	{
		var timer = new DRAVATROTimer(0.5f, "test", false);
		int callbacks = 0, ticks = 0;
		timer.SetTickCallback(() => callbacks++);
		timer.OnTick += () => ticks++;
		timer.Start(Find<PrivacyDialog>());
		Engine.Run(0.3f);
		Assert.True(timer.IsRunning && timer.Value > 0f && timer.Value < 0.5f);
		Engine.Run(2f);
		Assert.Equal((1, 1), (callbacks, ticks));
		Assert.False(timer.IsRunning);
	}
}
