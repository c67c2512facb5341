using System;
using UnityEngine;

/// <summary>
/// Drives the Menu scene as GameManager drives a level: fills the menus from PlayerData and GameScenario,
/// keeps what they report, and loads the chosen level.
/// </summary>
public class MenuController : MonoBehaviour
{
	public MenuManager Menu;
	public SettingsMenuManager Settings;
	public StatsMenuManager Stats;
	public GameObject MainCamera;
	public UIGarage Garage;
	public Transform VehicleSpot;
	public ReflectionVehicleSetup Reflection;
	public MenuCarrierManager Carrier;

	// sprite names of MenuManager's mode and level toggles, in GameScenario's order
	private static readonly string[] msModeSprites = { "CarrierMode", "Enless Mode", "Against Time", "Free Ride", "Multiplayer Mode" };
	private static readonly string[] msLevelSprites = { "HighWay", "Desert", "City" };
	private static readonly string[] msLevels = { "Highway", "Desert", "City" };

	// traffic density of the free ride: sparse at the slider's start, dense at its end
	private const float SparseTraffic = 9.0f;
	private const float DenseTraffic = 15.0f;

	private GameObject mVehicle;
	private string mVehicleName;

	private PlayerData Player { get { return DRAVATROSingletone<PlayerData>.Instance; } }
	private GameScenario Scenario { get { return DRAVATROSingletone<GameScenario>.Instance; } }
	private MultiplayerManager Multiplayer { get { return DRAVATROSingleManager<MultiplayerManager>.Instance; } }

	void Awake()
	{
		Scenario.Init();
		NetworkUtils.Initialize();

		if (Config.Menu.LoadCarrierMenu)
		{
			Menu.SetInitialState(MenuManager.EMenuState.eCarrierLevelSelection);
		}
	}

	void Start()
	{
		DRAVATROPurchaseManager.Instance.Initialize(Player);
		DRAVATROPurchaseManager.Instance.OnCashChangedEvent += OnCashChanged;
		DRAVATROPurchaseManager.Instance.OnGoldChangedEvent += OnGoldChanged;
		DRAVATROPurchaseManager.Instance.OnProductPurchaseFailedEvent += OnPurchaseFailed;
		DRAVATROPurchaseManager.Instance.OnProductPurchasedEvent += OnProductPurchased;

		Menu.SetCash(Player.Cash, false, false);
		Menu.SetGold(Player.Gold, false, false);
		Menu.SetStarterKitEnabled(!Player.StarterKitBought);
		Menu.SetDailyBonusAnimationEnabled(Menu.mDailyBonusController.RewardWaits);
		Menu.mDailyBonusController.OnRewardEvent += () => { OnCashChanged(); Menu.SetDailyBonusAnimationEnabled(false); };
		NetworkUtils.Rtm.OnAuthenticatedEvent += OnAuthenticated;
		NetworkUtils.Rtm.SignIn(null, true);
		Menu.SetHighScores(Player.MaxInfiniteScoreOneWay, Player.MaxInfiniteScoreTwoWay, Player.MultiplayerRaceWins, Player.FriendMultiplayerRaceWins);
		Menu.SetNitroUsage(Scenario.UseNitro);
		Menu.SetTrackEnabled(Player.DesertTrackEnabled, Player.CityTrackEnabled, Player.HighwayEveningEnabled, Player.HighwayNightEnabled,
			Player.DesertEveningEnabled, Player.DesertNightEnabled, Player.CityEveningEnabled, Player.CityNightEnabled);
		Menu.SetTrackPrices(Config.Game.Prices.DesertTrackPrice, Config.Game.Prices.CityTrackPrice, Config.Game.Prices.HighwayEveningPrice,
			Config.Game.Prices.HighwayNightPrice, Config.Game.Prices.DesertEveningPrice, Config.Game.Prices.DesertNightPrice,
			Config.Game.Prices.CityEveningPrice, Config.Game.Prices.CityNightPrice);
		Menu.InitializeToggles(Player.SelectedVehicleName, (int)Scenario.TimeOfDayType - 1, (int)Scenario.WayType - 1, (int)Scenario.ModeType - 1,
			(int)Scenario.MultiRaceType - 1, Mathf.Max(0, Array.IndexOf(msLevels, Scenario.Level)), Mathf.InverseLerp(SparseTraffic, DenseTraffic, Player.TrafficDensity));

		Menu.OnLoadGameEvent += OnLoadGame;
		DRAVATROSingleManager<UISaveLoad>.Instance.OnGameLoadedEvent += () => DRAVATROSingleManager<GameLoader>.Instance.LoadMenu(Menu.LoadingScene.LoadingAction);
		Menu.OnCarrierModeSelected += OnCarrierModeSelected;
		Carrier.CarrierRaceInfoEvent += OnCarrierRaceInfo;
		Menu.OnModeSelected += () => Scenario.ModeType = (GameScenario.EModeType)(Array.IndexOf(msModeSprites, Menu.SeletedModeSprite.spriteName) + 1);
		Menu.OnTrackSelected += () => Scenario.Level = msLevels[Array.IndexOf(msLevelSprites, Menu.SeletedLevelSprite.spriteName)];
		Menu.OnStatsOpened += Stats.Initialize;
		Menu.OnSearchMultiplayerGameEvent += OnSearchMultiplayerGame;
		Menu.OnCancelMultiplayerSearchEvent += Multiplayer.LeaveRoom;
		Multiplayer.OnLoadGameEvent += Menu.LoadGame;
		Multiplayer.OnLeftRoomEvent += OnMultiplayerSearchFailed;
		Multiplayer.OnPeerDisconntectedEvent += OnMultiplayerSearchFailed;
		Multiplayer.OnInvitationReceivedEvent += OnInvitationReceived;
		Menu.OnGarageEnter += Garage.OnGarageEnter;
		Menu.OnGarageExit += OnGarageExit;
		LoadVehicle(Player.SelectedVehicleName, true);
		Menu.OnDisableMainCamera += () => MainCamera.SetActive(false);
		Menu.OnEnableMainCamera += () => MainCamera.SetActive(true);

		Settings.Initialize(Player.MusicLevel, Player.SoundLevel, Player.ControllerSensitivity, Player.Language, Player.AutomaticTransmission,
			Player.AutomaticThrottle, Player.ControllerMode, Player.Units, Player.ShowBlood, Player.ShowFPS, Player.DriveOnLeft,
			Player.MirrorsEnabled, Player.FloatingDashboardEnabled);
		Settings.OnMusicLevelChangedEvent += (level) => Player.MusicLevel = level;
		Settings.OnSoundEffectLevelChangedEvent += (level) => Player.SoundLevel = level;
		Settings.OnSetsitivityChangedEvent += (sensitivity) => Player.ControllerSensitivity = sensitivity;
		Settings.OnLanguageChangedEvent += (language) => Player.Language = language;
		Settings.OnControllerChangedEvent += (popupIndex) => Player.ControllerMode = popupIndex * 2 + (Settings.AutomaticThrottle.value ? 1 : 0);
		Settings.OnUnitsChangedEvent += (units) => Player.Units = units;
		Settings.OnAutomaticGearEnabledEvent += () => Player.AutomaticTransmission = Settings.AutomaticTransmission.value;
		Settings.OnAutomaticThrottleEnabledEvent += () => Player.AutomaticThrottle = Settings.AutomaticThrottle.value;
		Settings.OnShowBloodEvent += () => Player.ShowBlood = Settings.ShowBlood.value;
		Settings.OnShowFPSCounterEvent += () => Player.ShowFPS = Settings.ShowFPS.value;
		Settings.OnLeftSideTrafficEvent += () => Player.DriveOnLeft = Settings.LeftSideTraffic.value;
		Settings.OnMirrorsEnabledEvent += () => Player.MirrorsEnabled = Settings.MirrorsEnabled.value;
		Settings.OnFloatingDahsboardEnabledEvent += () => Player.FloatingDashboardEnabled = Settings.FloatingDashboardEnabled.value;
	}

	void OnDestroy()
	{
		DRAVATROPurchaseManager.Instance.OnCashChangedEvent -= OnCashChanged;
		DRAVATROPurchaseManager.Instance.OnGoldChangedEvent -= OnGoldChanged;
		DRAVATROPurchaseManager.Instance.OnProductPurchaseFailedEvent -= OnPurchaseFailed;
		DRAVATROPurchaseManager.Instance.OnProductPurchasedEvent -= OnProductPurchased;
		NetworkUtils.Rtm.OnAuthenticatedEvent -= OnAuthenticated;
		Multiplayer.OnLoadGameEvent -= Menu.LoadGame;
		Multiplayer.OnLeftRoomEvent -= OnMultiplayerSearchFailed;
		Multiplayer.OnPeerDisconntectedEvent -= OnMultiplayerSearchFailed;
		Multiplayer.OnInvitationReceivedEvent -= OnInvitationReceived;
	}

	/// <summary>
	/// Function to call when the nitro on/off button of the options is clicked
	/// </summary>
	public void OnNitroButtonClicked()
	{
		Scenario.UseNitro = !Scenario.UseNitro;
		Menu.SetNitroUsage(Scenario.UseNitro);
	}

	/// <summary>
	/// Function to call when the garage's previous vehicle button is clicked
	/// </summary>
	public void OnPrevVehicleButtonClicked()
	{
		ChangeVehicle(-1);
	}

	/// <summary>
	/// Function to call when the garage's next vehicle button is clicked
	/// </summary>
	public void OnNextVehicleButtonClicked()
	{
		ChangeVehicle(1);
	}

	void ChangeVehicle(int aStep)
	{
		var vehicles = Scenario.GetVehicleList();
		LoadVehicle(vehicles[Mathf.Clamp(vehicles.IndexOf(mVehicleName) + aStep, 0, vehicles.Count - 1)], false);
	}

	/// <summary>
	/// Shows the vehicle in the garage with its setup; only an owned vehicle can be taken to a race.
	/// </summary>
	void LoadVehicle(string aName, bool aFirstVehicleOnSceneLoad)
	{
		if (mVehicle != null)
		{
			Destroy(mVehicle);
		}
		mVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem(aName, VehicleSpot.position, VehicleSpot.eulerAngles);
		mVehicleName = aName;

		var info = PlayerData.VehicleInfo.GetVehicleInfoByName(aName);
		Garage.SetVehicle(mVehicle.GetComponent<IVehicleControlInterface>(), info, Reflection, aFirstVehicleOnSceneLoad);
		Garage.RefreshVehicleTunningUIData();
		Menu.SetLoadedVehicleInfo(aName, info.Owned);

		var vehicles = Scenario.GetVehicleList();
		Menu.SetNextPrevChangeVehicleButtonsState(vehicles.IndexOf(aName) > 0, vehicles.IndexOf(aName) < vehicles.Count - 1);
	}

	void OnGarageExit(Action aOnExit)
	{
		if (!PlayerData.VehicleInfo.GetVehicleInfoByName(mVehicleName).Owned)
		{
			LoadVehicle(Player.SelectedVehicleName, false);
		}
		Scenario.Vehicle = mVehicleName;
		if (aOnExit != null)
		{
			aOnExit();
		}
	}

	void OnAuthenticated(bool aAuthenticated)
	{
		Menu.SetAuthenticatedAndInternetConnectionOK(aAuthenticated);
		if (aAuthenticated)
		{
			Menu.SetPlayerInfo(NetworkUtils.Rtm.PlayerAvatarTexture, NetworkUtils.Rtm.PlayerName);
		}
	}

	/// <summary>
	/// The search's Next (and its retry): a quick match or a friend's invitation, as the race type toggles say;
	/// the room's setup loads the race (MultiplayerManager.OnLoadGameEvent); a room left or a peer gone before it fails.
	/// </summary>
	void OnSearchMultiplayerGame(int aType)
	{
		int type = Array.FindIndex(Menu.MultiplayerRaceTypes, toggle => toggle.IsChecked);
		Menu.SetMultiplayerSearching(type == 0 ? DRAVATROSingleManager<LocalizedStringBuilder>.Instance.SearchingOpponent()
			: DRAVATROSingleManager<LocalizedStringBuilder>.Instance.WaitingOpponent(), true);
		Multiplayer.CreateRoom(type);
	}

	void OnMultiplayerSearchFailed()
	{
		Menu.SetMultiplayerSearching(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.FailedTryAgain(), false);
		Menu.SetNextButtonState(true);
	}

	/// <summary>A friend's invitation: accepted, the race is a multiplayer one whose room forms as the search's does; declined, the box closes.</summary>
	void OnInvitationReceived(string aName, bool aShouldAutoAccept)
	{
		var text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance;
		DRAVATROSingleManager<UIMessageBox>.Instance.ShowWithTwoButton(text.Invitation(), text.YouHaveBeenInvited(aName), text.Accept(), text.Decline(), () =>
		{
			Scenario.ModeType = GameScenario.EModeType.eMULTIPLAYER;
			Multiplayer.AcceptInvitation();
		});
	}

	void OnCashChanged()
	{
		Menu.SetCash(Player.Cash, true, true);
	}

	void OnGoldChanged()
	{
		Menu.SetGold(Player.Gold, true, true);
	}

	void OnProductPurchased(string aProductId, bool aRestored)
	{
		Menu.SetStarterKitEnabled(!Player.StarterKitBought);
	}

	void OnPurchaseFailed()
	{
		var text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance;
		DRAVATROSingleManager<UIMessageBox>.Instance.ShowWithOneButton(text.Purchase(), text.TransactionIsFailed(), text.Ok());
	}

	/// <summary>The career list: the stages' names and marks, the current stage selected and its info shown.</summary>
	void OnCarrierModeSelected()
	{
		Scenario.ModeType = GameScenario.EModeType.eCARRIER;
		Carrier.SetLevelNames();
		Carrier.AdjustCarrierModeUI();
		Carrier.OnCarrierModeScrollClickedProcess(Player.CurrentCarrierStage);
	}

	/// <summary>The selected stage's scenario (level, time of day, way) and its mission, prize and bonus, as the race's gauge states them.</summary>
	void OnCarrierRaceInfo(string aLevel, int aTimeOfDay, int aWayType)
	{
		var info = Carrier.SelectedCarrierInfo;
		var text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance;
		string progress, progressName, goal, distanceUnit, goalName;
		Config.GameUtils.GetCarrierModeStrings(info, out progress, out progressName, out goal, out distanceUnit, out goalName);
		Menu.SetScenarioInfo(aTimeOfDay - 1, aWayType - 1, 0, (int)Scenario.MultiRaceType - 1, Array.IndexOf(msLevels, aLevel));
		Menu.SetCarrierRaceInfo(progress, text.FinishLevel(), info.Price.ToString(), text.FinishLevelBonus(info.BonusTime), info.Bonus.ToString());
	}

	void OnLoadGame(Action<float> aOnProgress)
	{
		if (Scenario.ModeType == GameScenario.EModeType.eCARRIER && !(Carrier.SelectedCarrierAvailable && Carrier.VehiclePerformanceRatingOK))
		{
			// the stage can't start: the career list stays (a stage the car is too weak for offers the garage)
			Action stay = () => Menu.SetState(MenuManager.EMenuState.eCarrierLevelSelection);
			var text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance;
			if (Carrier.VehiclePerformanceRatingOK)
			{
				new DelayedInvoke(this, 0f, stay);
			}
			else
			{
				DRAVATROSingleManager<UIMessageBox>.Instance.ShowWithTwoButton(text.PerformanceRatingRequierd(),
					text.GetVehiclePerformanceNotEnough(Carrier.SelectedCarrierInfo.PerformanceRating), text.Upgrade(), text.Cancel(),
					() => { stay(); Menu.OnGarageButtonClicked(); }, stay);
			}
			return;
		}
		if (Scenario.ModeType != GameScenario.EModeType.eCARRIER)
		{
			Scenario.TimeOfDayType = (GameScenario.ETimeOfDayType)(Array.FindIndex(Menu.TimeOfDays, toggle => toggle.IsChecked) + 1);
			Scenario.WayType = (GameScenario.EWayType)(Array.FindIndex(Menu.WayTypes, toggle => toggle.IsChecked) + 1);
			Scenario.MultiRaceType = (GameScenario.EMultiRaceType)(Array.FindIndex(Menu.MultiplayerRaceTypes, toggle => toggle.IsChecked) + 1);
			Scenario.TrafficDensity = Mathf.Lerp(SparseTraffic, DenseTraffic, Menu.TrafficDensitySlider.value);
		}
		DRAVATROSingleManager<GameLoader>.Instance.LoadGame(aOnProgress);
	}
}
