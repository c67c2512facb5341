using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The Menu scene's jobs, through the start as its own process.</summary>
public class MenuTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void TheMainMenuShowsCashGoldThePlayerAndTheStarterKit()
	{
		PlayerData.Instance.Cash = 1234;
		PlayerData.Instance.Gold = 56;
		PlayerPrefs.Save();
		string screen = mData.Start("show");
		Assert.Contains("label: 1234\nlabel: 56", screen);
		Assert.Contains("label: " + Social.localUser.userName, screen);
		Assert.Contains("sprite: StarterKit", screen);
	}

	[Fact]
	public void BuyingATrackTakesItsPriceOrOpensTheNotEnoughCashDialog()
	{
		PlayerData.Instance.Cash = Config.Game.Prices.DesertTrackPrice;
		PlayerPrefs.Save();
		var screens = mData.Start("tap MenuManager.OnNextButtonClicked", "tap \"Enless Mode\"", "tap Desert", "show", "tap City", "show",
			"tap City", "tap MenuManager.OnCloseNotEnoughCashButtonClicked", "tap MenuManager.OnNextButtonClicked", "show").Split("[Menu]");
		Assert.True(PlayerData.Instance.DesertTrackEnabled);
		Assert.False(PlayerData.Instance.CityTrackEnabled);
		Assert.Equal(0, PlayerData.Instance.Cash);
		Assert.Contains("label: 0\nlabel: 50", screens[1]);
		Assert.DoesNotContain("NOT ENOUGH CASH", screens[1]);
		Assert.Contains("NOT ENOUGH CASH", screens[2]);
		Assert.Contains("YOU NEED [4CFF4C]30000 CASH[-] FOR THIS PROPERTY !\n\n DO YOU WANT TO BUY [4CFF4C]75K CASH[-]", screens[2]);
		// the dialog asked for again while it is open closes back to the menu, whose Next goes on to the time of day
		Assert.Contains("sprite: Evening", screens[3]);
	}

	[Fact]
	public void SettingsAreStoredAndShownAgain()
	{
		mData.Start("tap MenuManager.OnSettingsButtonClicked", "set MusicLevelSlider 0.3", "set SoundFxLevelSlider 0.6", "set ControllerSensitivity 0.8",
			"set Units MILE", "set AutomaticThrottle true", "set ControllerMode TILT", "set ShowBlood false", "set ShowFPS true", "set MirrorsEnabled false", "set LeftSideTraffic true",
			"tap SettingsMenuManager.OnLanguageChanged", "tilt 0.25 0 -1", "tap SettingsMenuManager.OnCalibrateButtonClicked", "tap UIMessageBox.OnOkButtonClicked");
		var player = PlayerData.Instance;
		Assert.Equal((0.3f, 0.6f, 0.8f), (player.MusicLevel, player.SoundLevel, player.ControllerSensitivity));
		Assert.Equal((1, 1, 3), (player.Units, player.Language, player.ControllerMode));
		Assert.Equal((false, true, false, true, true), (player.ShowBlood, player.ShowFPS, player.MirrorsEnabled, player.AutomaticThrottle, player.DriveOnLeft));
		Assert.Equal(-0.25f, player.InputCalibration);

		string screen = mData.Start("tap MenuManager.OnSettingsButtonClicked", "show");
		foreach (var shown in new[] { "slider MusicLevelSlider: 0.3", "sprite: turkish", "toggle ShowBlood: False", "toggle ShowFPS: True",
			"toggle AutomaticThrottle: True", "toggle LeftSideTraffic: True", "popup Units: MILE", "popup ControllerMode: TILT" })
			Assert.Contains(shown, screen);
	}

	[Fact]
	public void StatsShowTheTotalsAndTheDriverPoints()
	{
		PlayerData.Instance.GameStat.TotalDistanceTravelled = 12345f;
		PlayerData.Instance.GameStat.TotalOvertakesTaken = 42;
		PlayerData.Instance.GameStat.MaxOvertakeCombo = 7;
		PlayerPrefs.Save();
		string screen = mData.Start("tap MenuManager.OnStatsButtonClicked", "show");
		var points = Config.GameUtils.DrivePoint.CalculateDriverPoint(12345f, 42, 7, 0f, 0, 0, 0, 1);
		foreach (var shown in new[] { "STATS", "12345.00", "label: 42", "label: 7", "label: " + points.Total })
			Assert.Contains(shown, screen);
	}

	[Fact]
	public void RateUsOpensAfterTenGamesAndKeepsTheAnswer()
	{
		Assert.DoesNotContain("RATE US", mData.Start("wait 2", "show"));
		PlayerData.Instance.GameStat.NumberOfGamesPlayed = 11;
		PlayerPrefs.Save();
		var screens = mData.Start("wait 2", "show", "tap RateUsMenuManager.OnLaterButtonClicked", "show").Split("[Menu]");
		Assert.Contains("RATE US", screens[1]);
		Assert.DoesNotContain("RATE US", screens[2]);
		Assert.Equal(1, PlayerData.Instance.RateUsStatus);

		PlayerData.Instance.GameStat.NumberOfGamesPlayed = 22;
		PlayerPrefs.Save();
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.racinggame",
			mData.Start("wait 2", "tap RateUsMenuManager.OnRateButtonClicked"));
		Assert.Equal(-1, PlayerData.Instance.RateUsStatus);
	}

	[Fact]
	public void TheSaveLoadDialogClosesAndACloudLoadShowsTheSavedCashAtOnce()
	{
		string[] saveLoad = { "tap MenuManager.OnSettingsButtonClicked", "tap SettingsMenuManager.OnSaveLoadButtonClicled" };
		var screens = mData.Start(saveLoad[0], saveLoad[1], "show", "tap CloseButton", "show").Split("[Menu]");
		Assert.Contains("label: YOUR LOCAL DATA IS SAVED SUCCESSFULLY TO CLOUD.", screens[1]);
		Assert.DoesNotContain("CLOUD", screens[2]);
		PlayerData.Instance.Cash = 5;
		PlayerPrefs.Save();
		// a save of an older version, without the mirrors setting, still loads the settings after it
		string save = Directory.GetFiles(Path.Combine(mData.Dir, "SavedGames"), "*.sav")[0];
		File.WriteAllBytes(save, Encoding.Unicode.GetBytes(Regex.Replace(File.ReadAllText(save, Encoding.Unicode), "75hn1262@[^;]*;", "")));
		string screen = mData.Start(saveLoad[0], saveLoad[1], "tap LoadButton", "tap ContinueButton", "show");
		Assert.Contains("label: NEXT\nlabel: 1000\nlabel: 50\n", screen);

		// a save made where the decimal separator is a comma loads with the same values elsewhere
		var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		PlayerData.SerializableDictionary.Serialize("MusicLevel", 0.3f);
		byte[] saved = PlayerData.SerializableDictionary.GetByteArray();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerData.SerializableDictionary.Deserialize(saved);
		Assert.Equal(0.3f, PlayerData.SerializableDictionary.GetValue("MusicLevel"));
	}

	[Fact]
	public void TheExitDialogAndThePopupsOpenAndClose()
	{
		var screens = mData.Start("key Escape", "show", "tap ExitGameManager.OnCancelButtonClicked", "show",
			"tap MenuManager.OnDailyBonusButtonCliced", "show", "tap DailyBonusController.OnCloseButtonClicked",
			"tap MenuManager.OnStarterKitButtonCliced", "show", "tap InAppPurchaseComboMenu.OnCloseButtonClicked",
			"tap MenuManager.OnStoreButtonClicked", "show", "tap MenuManager.OnCloseStoreButtonClicked",
			"tap MenuManager.OnGiftsButtonClicked", "show", "tap MenuManager.OnCloseGiftsButtonClicked", "show",
			"tap MenuManager.OnMoreGamesButtonClicked", "tap MenuManager.OnShareButtonClicked").Split("[Menu]");
		Assert.Contains("EXIT GAME?", screens[1]);
		Assert.Contains("DAILY BONUS", screens[3]);
		Assert.Contains("STARTER KIT", screens[4]);
		Assert.Contains("STORE", screens[5]);
		Assert.Contains("GIFTS", screens[6]);
		foreach (var title in new[] { "EXIT GAME?", "DAILY BONUS", "STARTER KIT", "STORE", "GIFTS" })
		{
			Assert.DoesNotContain(title, screens[2]);
			Assert.DoesNotContain(title, screens[7]);
		}
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=DRAVATRO", screens[7]);
		Assert.Contains("OpenURL mailto:?subject=SHARE&body=TAKE%20LOOK%20AT%20THIS", screens[7]);
	}
}

/// <summary>The Menu scene's jobs whose results stay in this process (GameScenario, the store), on the start's own scene.</summary>
public class MenuInProcessTests : IDisposable
{
	readonly GameData mData = new GameData();

	public MenuInProcessTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void ModeTrackAndOptionsStartTheRaceAndBackStepsBack()
	{
		Assert.Contains("Against Time", GameData.Run("tap MenuManager.OnNextButtonClicked", "show"));
		Assert.DoesNotContain("Against Time", GameData.Run("tap BackButton", "show"));

		// a new player's locked City and Midnight take the touch for their purchase: NOT ENOUGH CASH, and they stay unselected
		Assert.Contains("NOT ENOUGH CASH", GameData.Run("tap MenuManager.OnNextButtonClicked", "tap \"Enless Mode\"", "tap City", "show"));
		GameData.Run("tap MenuManager.OnNextButtonClicked", "tap MenuManager.OnCloseNotEnoughCashButtonClicked", "tap HighWay", "tap Midnight",
			"tap MenuManager.OnCloseNotEnoughCashButtonClicked", "tap TwoWay");
		Assert.DoesNotContain("nitro_on", GameData.Run("show"));
		Assert.Contains("sprite: nitro_on", GameData.Run("tap Nitro", "show"));
		GameData.Run("tap MenuManager.OnNextButtonClicked", "wait 1");
		var scenario = GameScenario.Instance;
		Assert.Equal((GameScenario.EModeType.eINFINITE, "Highway"), (scenario.ModeType, scenario.Level));
		Assert.Equal((GameScenario.ETimeOfDayType.eMORNING, GameScenario.EWayType.eTWO_WAY, true), (scenario.TimeOfDayType, scenario.WayType, scenario.UseNitro));
		Assert.Equal((2, "Highway", 1, 2), (PlayerData.Instance.LastModeType, PlayerData.Instance.LastLevel, PlayerData.Instance.LastTimeOfDay, PlayerData.Instance.LastWayType));
		Assert.Equal("Highway", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheDailyBonusGivesTheDaysRewardOnceADay()
	{
		var animation = UnityEngine.Object.FindObjectOfType<MenuManager>().DailyBonusButtonAnimation;
		int cash = PlayerData.Instance.Cash, reward = Config.Menu.DailyBonusCash[0];
		Assert.True(animation.enabled);
		string screen = GameData.Run("tap MenuManager.OnDailyBonusButtonCliced", "show");
		Assert.Contains("label: DAILY BONUS\nlabel: +" + reward, screen);
		Assert.Contains("label: " + (cash + reward), screen);
		Assert.Equal(2, PlayerData.Instance.DailyBonusCurrentDay);
		Assert.False(animation.enabled);

		screen = GameData.Run("tap DailyBonusController.OnCloseButtonClicked", "tap MenuManager.OnDailyBonusButtonCliced", "show");
		Assert.Contains("label: COME TOMORROW AGAIN AND GET YOUR REWARD !", screen);
		Assert.Equal(cash + reward, PlayerData.Instance.Cash);
	}

	[Fact]
	public void PurchasesAnswerUnpaidAndCreditOnlyWhenTheStoreTakesThePayment()
	{
		Assert.True(DRAVATROPurchaseManager.Instance.InventoryLoaded);
		int cash = PlayerData.Instance.Cash, gold = PlayerData.Instance.Gold, failed = 0;
		DRAVATROPurchaseManager.Instance.OnProductPurchaseFailedEvent += () => failed++;
		string store = GameData.Run("tap MenuManager.OnStoreButtonClicked", "show");
		Assert.Contains("label: 25K CASH\nlabel: USD 0.99\nlabel: 75K CASH\nlabel: USD 1.99", store);
		Assert.Contains("label: 2000 GOLD\nlabel: USD 19.99\nlabel: KEY\nlabel: USD 0.99\nlabel: REMOVE ADS", store);
		Assert.Contains("label: TRANSACTION IS FAILED", GameData.Run("tap get25k", "show"));
		GameData.Run("tap InAppPurchaseComboMenu.OnBuyButtonClicked");
		Assert.Equal(2, failed);
		Assert.Equal((cash, gold), (PlayerData.Instance.Cash, PlayerData.Instance.Gold));

		Prime31.GoogleIAB.SetPurchasesPaidForTest(true);
		try
		{
			DRAVATROPurchaseManager.Instance.BuyItem(DRAVATROPurchaseManager._25kItemProductId);
			GameData.Run("wait 1.5");
			Assert.Equal(cash + 25000, PlayerData.Instance.Cash);
			Assert.Contains("label: " + (cash + 25000), GameData.Run("show"));
		}
		finally { Prime31.GoogleIAB.SetPurchasesPaidForTest(false); }
	}
}
