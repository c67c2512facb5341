using UnityEngine;

/// <summary>The game's scenes, built in their plainest form: the components the code uses, wired where it uses them.</summary>
public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Menu", BuildMenu);
		RegisterLevels();
	}

	/// <summary>A new object holding T, its unassigned NGUI widget fields filled with blank widgets.</summary>
	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return Also<T>(go.transform);
	}

	/// <summary>T added to the object of on, its unassigned NGUI widget fields filled with blank widgets.</summary>
	static T Also<T>(Component on) where T : Component
	{
		var c = on.gameObject.AddComponent<T>();
		Widgets.Fill(c);
		return c;
	}

	/// <summary>Puts the widgets under root, as the editor scene nests them.</summary>
	static void Under(Component root, params Component[] widgets)
	{
		foreach (var w in widgets) w.transform.SetParent(root.transform, false);
	}

	/// <summary>The UI camera NGUI reads touches through, seeing the whole screen.</summary>
	static void UICameraOn()
	{
		var uiCamera = new GameObject("UI Camera", typeof(Camera)).GetComponent<Camera>();
		uiCamera.orthographicSize = Screen.height / 2f;
		UICamera.currentCamera = uiCamera;
	}

	/// <summary>A label with the scene's fixed text (a title) under parent.</summary>
	static UILabel Text(Component parent, string text)
	{
		var label = Add<UILabel>(text, parent.transform);
		label.text = text;
		return label;
	}

	/// <summary>Objects with nothing on them, as the scene holds them for a script to switch on and off.</summary>
	static GameObject[] Objects(Component parent, string name, int count)
	{
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			objects[i] = new GameObject(name + i);
			objects[i].transform.SetParent(parent.transform, false);
		}
		return objects;
	}

	/// <summary>
	/// Toggles that share one highlight sprite: each is a button named after its icon sprite, placed apart, whose
	/// click moves the highlight to it and calls its handler.
	/// </summary>
	static ToggleAnimation[] Toggles(Component parent, params (string sprite, EventDelegate.Callback onClick)[] items)
	{
		var highlight = Add<UISprite>("Highlight", parent.transform);
		var toggles = new ToggleAnimation[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			var button = Add<UIButton>(items[i].sprite, parent.transform);
			button.transform.localPosition = new Vector3(i * 150f, 0f, 0f);
			var icon = Add<UISprite>("Icon", button.transform);
			icon.spriteName = items[i].sprite;
			toggles[i] = button.gameObject.AddComponent<ToggleAnimation>();
			toggles[i].ToggleSprite = highlight;
			toggles[i].ReferenceWidgetTransform = icon;
			button.onClick.Add(new EventDelegate(items[i].onClick));
		}
		return toggles;
	}

	static void OnChange(UIProgressBar control, EventDelegate.Callback handler) { control.onChange.Add(new EventDelegate(handler)); }
	static void OnChange(UIToggle control, EventDelegate.Callback handler) { control.onChange.Add(new EventDelegate(handler)); }
	static void OnChange(UIPopupList control, EventDelegate.Callback handler) { control.onChange.Add(new EventDelegate(handler)); }

	static void BuildMenu()
	{
		Add<GameLoader>("GameLoader");
		var keys = Add<DRAVATROStringKeys>("StringKeys");
		keys.RacingLimitsAndroidLink = "https://play.google.com/store/apps/details?id=com.example.racinggame";
		keys.DRAVATROGamesPageLinkAndroid = "https://play.google.com/store/apps/developer?id=DRAVATRO";
		Add<LocalizedStringBuilder>("LocalizedStringBuilder");
		Add<URLLoader>("URLLoader");
		var mainCamera = new GameObject("Main Camera", typeof(Camera));
		mainCamera.tag = "MainCamera";

		var sound = Add<SoundController>("SoundController");
		foreach (var f in typeof(SoundController).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, sound.gameObject.AddComponent<AudioSource>());

		// the popups start before the menu that opens them
		var rateUs = Popup<RateUsMenuManager>("RateUs", "RATE US", sound);
		var dailyBonus = Popup<DailyBonusController>("DailyBonus", "DAILY BONUS", sound);
		Under(dailyBonus.MenuRoot, dailyBonus.RewardLabel);
		var starterKit = Popup<InAppPurchaseComboMenu>("StarterKit", "STARTER KIT", sound);
		var exitGame = Popup<ExitGameManager>("ExitGame", "EXIT GAME?", sound);

		var menu = Add<MenuManager>("MenuManager");
		menu.SoundController = sound.transform;
		menu.mRateUsMenu = rateUs;
		menu.mDailyBonusController = dailyBonus;
		menu.mInAppPurchaseComboMenu = starterKit;
		menu.mExitGameMenu = exitGame;
		Also<MenuPurchaseManager>(menu).SoundController = sound.transform;
		var garage = Also<UIGarage>(menu);
		garage.SoundController = sound.transform;
		BuildGarage(menu, garage);
		var services = Also<MenuGameServices>(menu);
		services.SoundController = sound.transform;
		Under(menu.GameServicesMenu, services.LogInLabel);
		BuildMainMenu(menu);

		var settings = Add<SettingsMenuManager>("Settings", menu.SettingsMenu.transform);
		BuildSettings(settings, sound);
		Text(menu.SettingsMenu, "SETTINGS");
		var stats = Add<StatsMenuManager>("Stats", menu.StatsMenu.transform);
		Text(menu.StatsMenu, "STATS");
		Add<UIKMtoMIL>("DistanceUnits", menu.StatsMenu.transform).changeOnEnable = true;
		Text(menu.GameServicesMenu, "GAME SERVICES");
		Text(menu.InAppPurchasesMenu, "STORE");
		BuildStore(menu.InAppPurchasesMenu);
		Text(menu.GiftsMenu, "GIFTS");

		menu.NotEnoughCash = Add<NotEnoughCashMenu>("NotEnoughCash", menu.NotEnoughCashMenu.transform);
		menu.NotEnoughCash.NotEnoughCashParent = Objects(menu.NotEnoughCash, "NotEnoughCashParent", 1)[0].transform;
		Under(menu.NotEnoughCash.NotEnoughCashParent, menu.NotEnoughCash.NotEnoughCashLabel);
		menu.NotEnoughCash.NotEnoughCashRetreivingStoreItemsLabel.text = "RETRIEVING STORE ITEMS...";

		var box = Add<UIMessageBox>("MessageBox");
		box.SoundController = sound.transform;
		Under(box.RootWidget, box.HeadingLabel, box.MessageLabel, box.DoneButton, box.OkButton, box.CancelButton);
		Under(box.DoneButton, box.DoneButtonLabel);
		Under(box.OkButton, box.OkButtonLabel);
		Under(box.CancelButton, box.CancelButtonLabel);
		var saveLoad = Add<UISaveLoad>("SaveLoad");
		saveLoad.SoundController = sound.transform;
		Under(saveLoad.RootWidget, saveLoad.SaveLoadDialog, saveLoad.ConfirmationDialog, saveLoad.CloseButton);
		Under(saveLoad.SaveLoadDialog, saveLoad.LocalDate, saveLoad.LocalCash, saveLoad.LocalGold, saveLoad.LocalCars, saveLoad.CloudDate,
			saveLoad.CloudCash, saveLoad.CloudGold, saveLoad.CloudCars, saveLoad.SaveButton, saveLoad.LoadButton, saveLoad.MessageLabel);
		Under(saveLoad.ConfirmationDialog, saveLoad.ConfirmationArrowSprite, saveLoad.LoadSaveWarning, saveLoad.ContinueButton, saveLoad.CancelButton);

		var driver = Add<MenuController>("MenuController");
		driver.Menu = menu;
		driver.Settings = settings;
		driver.Stats = stats;
		driver.Carrier = BuildCareer(menu);
		driver.MainCamera = mainCamera;
		foreach (var nitro in new[] { menu.OptionsNitroOnOff, menu.CarrierNitroOnOff })
			nitro.Button.onClick.Add(new EventDelegate(driver.OnNitroButtonClicked));
		driver.Garage = garage;
		driver.VehicleSpot = new GameObject("GarageVehicleSpot").transform;
		driver.Reflection = Add<ReflectionVehicleSetup>("Reflection");
		menu.GarageChangePrevButton.onClick.Add(new EventDelegate(driver.OnPrevVehicleButtonClicked));
		menu.GarageChangeNextButton.onClick.Add(new EventDelegate(driver.OnNextVehicleButtonClicked));
	}

	/// <summary>A popup of the main menu: its root widget holds its title.</summary>
	static T Popup<T>(string name, string title, SoundController sound) where T : Component
	{
		var popup = Add<T>(name);
		popup.GetType().GetField("SoundController").SetValue(popup, sound.transform);
		Text((Component)popup.GetType().GetField("MenuRoot").GetValue(popup), title);
		return popup;
	}

	static void BuildMainMenu(MenuManager menu)
	{
		Under(menu.MainDownMenu, menu.PlayerAvatarTexture, menu.PlayerNameLabel, menu.MainDownMenuButtons);
		Under(menu.MainRightMenu, menu.OneWayHighScore, menu.TwoWayHighScore, menu.RandomMultiplayerHighScore, menu.InviteMultiplayerHighScore);
		Also<UIButton>(menu.NextButton).onClick.Add(new EventDelegate(menu.OnNextButtonClicked));
		Text(menu.NextButton, "NEXT");
		Text(menu.BackButton, "BACK");
		Also<UIButton>(menu.BackButton).onClick.Add(new EventDelegate(menu.OnBackButtonClicked));
		Mark(menu.StarterKitWidget, "StarterKit");
		Also<UIButton>(menu.StarterKitWidget).onClick.Add(new EventDelegate(menu.OnStarterKitButtonCliced));

		menu.RaceModes = Toggles(menu.ModeSelectionMenu, ("CarrierMode", menu.OnCarrierModeClicked), ("Enless Mode", menu.OnInfiniteModeClicked),
			("Against Time", menu.OnAgainstTimeModeClicked), ("Free Ride", menu.OnFreeDriveModeClicked), ("Multiplayer Mode", menu.OnMultiplayerModeClicked));
		menu.Levels = Toggles(menu.TrackSelectionMenu, ("HighWay", menu.OnHighwayClicked), ("Desert", menu.OnDesertClicked), ("City", menu.OnCityClicked));
		Under(menu.Levels[1], menu.DesertPurchaseWidget);
		Under(menu.Levels[2], menu.CityPurchaseWidget);
		Under(menu.DesertPurchaseWidget, menu.DesertPriceLabel);
		Under(menu.CityPurchaseWidget, menu.CityPriceLabel);

		Under(menu.ScenerioOptionsMenu, menu.TimeOfDayWidget, menu.WayTypeWidget, menu.UseNitroWidget, menu.MultiplayerRaceTypeWidget, menu.TrafficDensityWidget);
		menu.TimeOfDays = Toggles(menu.TimeOfDayWidget, ("Morning", menu.OnMorningClicked), ("Evening", menu.OnEveningClicked), ("Midnight", menu.OnMidnightClicked));
		Under(menu.TimeOfDays[1], menu.EveningPurchaseWidget);
		Under(menu.TimeOfDays[2], menu.NightPurchaseWidget);
		Under(menu.EveningPurchaseWidget, menu.EveningPriceLabel);
		Under(menu.NightPurchaseWidget, menu.NightPriceLabel);
		// a purchase widget lies over its locked toggle (as its child) and takes its touch: its button buys it
		var purchase = menu.GetComponent<MenuPurchaseManager>();
		Also<UIButton>(menu.DesertPurchaseWidget).onClick.Add(new EventDelegate(purchase.OnPurchaseDesertClicked));
		Also<UIButton>(menu.CityPurchaseWidget).onClick.Add(new EventDelegate(purchase.OnPurchaseCityClicked));
		Also<UIButton>(menu.EveningPurchaseWidget).onClick.Add(new EventDelegate(purchase.OnPurchaseEvenningClicked));
		Also<UIButton>(menu.NightPurchaseWidget).onClick.Add(new EventDelegate(purchase.OnPurchaseNightClicked));
		menu.WayTypes = Toggles(menu.WayTypeWidget, ("OneWay", menu.OnOneWayClicked), ("TwoWay", menu.OnTwoWayClicked));
		menu.MultiplayerRaceTypes = Toggles(menu.MultiplayerRaceTypeWidget, ("RandomUser", menu.OnRandomMultiplayerRaceClicked), ("InviteUser", menu.OnInviteMultiplayerRaceClicked));
		menu.OptionsNitroOnOff = NitroOnOff(menu.UseNitroWidget);
		menu.CarrierNitroOnOff = NitroOnOff(menu.CarrierSelectionMenu);
		Under(menu.TrafficDensityWidget, menu.TrafficDensitySlider);

		Under(menu.ScenarioSelectionInfo, menu.SeletedModeSprite, menu.SeletedLevelSprite, menu.SeletedOptions1Sprite, menu.SeletedOptions2Sprite,
			menu.SeletedOptions3Sprite, menu.CarrierModeInfoMainWidget, menu.MultiplayerModeInfoMainWidget);
		Under(menu.CarrierModeInfoMainWidget, menu.CarrierModeMainLabel, menu.CarrierModePriceTextLabel, menu.CarrierModePriceLabel,
			menu.CarrierModeBonusTextLabel, menu.CarrierModeBonusLabel);
		Under(menu.MultiplayerSearchingMenu, menu.MultiplayerSearchingLabel);

		var loading = Add<UILoadingScene>("LoadingScene");
		Text(loading.RootWidget, "LOADING");
		menu.LoadingScene = loading;
	}

	/// <summary>
	/// The career list: a clipped, scrolling panel whose click-item manager holds one item per career stage, named after the
	/// stage, with its marks (done, locked, done with bonus); built inactive, so that their Awake finds them wired.
	/// </summary>
	static MenuCarrierManager BuildCareer(MenuManager menu)
	{
		var carrier = Add<MenuCarrierManager>("MenuCarrierManager", menu.CarrierSelectionMenu.transform);
		var panel = Add<UIPanel>("CarrierList", menu.CarrierSelectionMenu.transform);
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.width = 900f;
		panel.gameObject.SetActive(false);
		Also<UIScrollView>(panel);
		var selector = Add<UIScrollClickItemManager>("CarrierModeSelector", panel.transform);
		carrier.CarrierModeSelectorObject = selector.transform;
		for (int i = 1; i <= 80; i++)
		{
			var item = Add<MenuCarrierItem>("LEVEL " + i, selector.transform);
			item.transform.localPosition = new Vector3((i - 1) * 250f, 0f, 0f);
			item.mManager = carrier;
			item.ID = i;
			item.EnabledMarkList = new UIWidget[] { Mark(item, "Done") };
			item.DisabledMarkList = new UIWidget[] { Mark(item, "Locked") };
			item.Enabled2MarkList = new UIWidget[] { Mark(item, "Bonus") };
			var click = Also<UIScrolClickItem>(item);
			click.mManager = selector;
			click.ItemName = item.name;
			click.ID = i;
		}
		panel.gameObject.SetActive(true);
		return carrier;
	}

	static UISprite Mark(Component item, string sprite)
	{
		var mark = Add<UISprite>(sprite, item.transform);
		mark.spriteName = sprite;
		return mark;
	}

	static void BuildGarage(MenuManager menu, UIGarage garage)
	{
		UICameraOn();

		Under(menu.GarageChangeCarButtons, menu.GarageChangePrevButton, menu.GarageChangeNextButton);
		Under(menu.GarageUnlockMenu, garage.VehiclePriceLabel);
		Under(menu.GarageLeftMenu, garage.EngineCylinderLabel, garage.EngineSizeLabel, garage.EngineTypelabel, garage.PowerLabel, garage.PowerRPM,
			garage.TorqueLabel, garage.TorqueRPM, garage.DriveTerrainLabel, garage.MassLabel, garage.TransmissionLabel);
		garage.EngineLevelSlider = Add<UISliderMinMax>("EngineLevelSlider", menu.GarageLeftMenu.transform);
		garage.BrakeLevelSlider = Add<UISliderMinMax>("BrakeLevelSlider", menu.GarageLeftMenu.transform);
		garage.HandlingLevelSlider = Add<UISliderMinMax>("HandlingLevelSlider", menu.GarageLeftMenu.transform);
		garage.HandlingLevelSlider.LabelStringFormat = "0.00";
		Under(menu.GaragePerformanceRating, garage.PerformanceRatingValueLabel, garage.AccLabel, garage.PerfAccTimeLabel, garage.BrakingLabel,
			garage.PerfBrakeTimeLabel, garage.PerfHandlingLabel, garage.TopSpeedLabelPF, garage.PerfTopSpeedLabel);
		Under(menu.GarageTuningMainMenu, garage.EngineUpgradeButton, garage.BrakeUpgradeButton, garage.HandlingUpgradeButton,
			garage.BodyPaintPrice, garage.RimPaintPrice, garage.PlateLabel, garage.GearRatioTuneSlider, garage.RideHeightTuneLabel,
			garage.FrontCamberTuneLabel, garage.RearCamberTuneLabel, garage.BodyColorPicker, garage.RimColorPicker,
			garage.BodyColorChangeButtons, garage.RimColorChangeButtons);
		Under(garage.EngineUpgradeButton, garage.EngineUpgradeLevel, garage.EngineUpgradePrice, garage.EngineUpgratedSprite);
		Under(garage.BrakeUpgradeButton, garage.BrakeUpgradeLevel, garage.BrakeUpgradePrice, garage.BrakeUpgratedSprite);
		Under(garage.HandlingUpgradeButton, garage.HandlingUpgradeLevel, garage.HandlingUpgradePrice, garage.HandlingUpgratedSprite);
		garage.EngineUpgradeButton.onClick.Add(new EventDelegate(garage.OnEngineUpgradeButtonClicked));
		garage.BrakeUpgradeButton.onClick.Add(new EventDelegate(garage.OnBrakeUpgradeButtonClicked));
		garage.HandlingUpgradeButton.onClick.Add(new EventDelegate(garage.OnHandlingUpgradeButtonClicked));
		foreach (var upgraded in new[] { garage.EngineUpgratedSprite, garage.BrakeUpgratedSprite, garage.HandlingUpgratedSprite })
			upgraded.spriteName = "Upgraded";
		foreach (var picker in new[] { garage.BodyColorPicker, garage.RimColorPicker })
		{
			var area = picker.gameObject.AddComponent<UIWidget>();
			area.width = area.height = 256;
		}
		Text(garage.BodyColorChangeButtons, "ACCEPT BODY PAINT");
		Text(garage.RimColorChangeButtons, "ACCEPT RIM PAINT");
		Add<UIInput>("PlateInput", menu.GarageTuningMainMenu.transform).onChange.Add(new EventDelegate(garage.OnPlateButtonClicked));
	}

	/// <summary>The store: one item for each product, named after it; its button buys it.</summary>
	static void BuildStore(UIWidget store)
	{
		foreach (var id in new[] { DRAVATROPurchaseManager._25kItemProductId, DRAVATROPurchaseManager._75kItemProductId,
			DRAVATROPurchaseManager._250kItemProductId, DRAVATROPurchaseManager._750kItemProductId, DRAVATROPurchaseManager._2000kItemProductId,
			DRAVATROPurchaseManager._25GoldProductId, DRAVATROPurchaseManager._75GoldProductId, DRAVATROPurchaseManager._250GoldProductId,
			DRAVATROPurchaseManager._750GoldProductId, DRAVATROPurchaseManager._2000GoldProductId, DRAVATROPurchaseManager._keyItemPoductID,
			DRAVATROPurchaseManager._removeAdsItemProductId, DRAVATROPurchaseManager._cashDoublerItemProductId, DRAVATROPurchaseManager._extraLifeItemProductId })
		{
			var item = Add<InAppPurchaseItem>(id, store.transform);
			item.ProductId = id;
			Also<UIButton>(item).onClick.Add(new EventDelegate(item.OnBuyButtonClicked));
		}
	}

	/// <summary>The nitro on/off button: its sprite shows when nitro is on.</summary>
	static ToggleOnOff NitroOnOff(Component parent)
	{
		var toggle = Add<UIButton>("Nitro", parent.transform).gameObject.AddComponent<ToggleOnOff>();
		toggle.Button = toggle.GetComponent<UIButton>();
		Widgets.Fill(toggle);
		toggle.ToggleSprite.spriteName = "nitro_on";
		return toggle;
	}

	static void BuildSettings(SettingsMenuManager settings, SoundController sound)
	{
		settings.SoundController = sound.transform;
		settings.Units.items.AddRange(new[] { "KM", "MILE" });
		settings.ControllerMode.items.AddRange(new[] { "BUTTONS", "TILT", "STEERING WHEEL" });
		settings.Controllers = Objects(settings, "Controller", 6);
		settings.ManualGearButtons = Objects(settings, "GearButton", 2);
		OnChange(settings.MusicLevelSlider, settings.OnMusicLevelChanged);
		OnChange(settings.SoundFxLevelSlider, settings.OnSoundFXLevelChanged);
		OnChange(settings.ControllerSensitivity, settings.OnSensitivityChanged);
		OnChange(settings.AutomaticTransmission, settings.OnAutomaticGearClicked);
		OnChange(settings.AutomaticThrottle, settings.OnAutomaticThrottleClicked);
		OnChange(settings.ShowBlood, settings.OnShowBloodClicked);
		OnChange(settings.ShowFPS, settings.OnShowFPSCounterClicked);
		OnChange(settings.LeftSideTraffic, settings.OnLeftSideTrafficClicked);
		OnChange(settings.MirrorsEnabled, settings.OnMirrorsEnabledClicked);
		OnChange(settings.FloatingDashboardEnabled, settings.OnFloatingDahsboardClicked);
		OnChange(settings.Units, settings.OnUnitTypeChanged);
		OnChange(settings.ControllerMode, settings.OnControllerTypeChanged);
	}
}
