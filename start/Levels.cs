using System.Linq;
using UnityEngine;

/// <summary>
/// The levels: one race scene for all of them (the night variants too): the GameManager object with the traffic and
/// the roads, the race's UI, "PlayCamera", and the road segments RoadManager finds by name, which differ by level.
/// </summary>
public static partial class Scenes
{
	const float RoadLength = 800f;

	static void RegisterLevels()
	{
		var highway = Enumerable.Range(1, 12).Select(i => "Highway" + i).Append("HighwayTunnelTerrain").ToArray();
		var desert = Enumerable.Range(1, 10).Select(i => "Highway" + i).Append("HighwayTunnelTerrain").ToArray();
		var city = new[] { "City1A", "City1B", "City2A", "City2B", "City3A", "City3B", "CityPark", "CityHighwayEntrance", "CityHighway",
			"CityTunnelEntrance", "CityTunnel", "CityTunnelExit", "CityHighwayExit", "CityBridge" };
		foreach (var level in new[] { ("Highway", highway), ("Desert", desert), ("City", city) })
		{
			Engine.RegisterScene(level.Item1, () => BuildLevel(level.Item2));
			Engine.RegisterScene(level.Item1 + "Night", () => BuildLevel(level.Item2));
		}
	}

	static void BuildLevel(string[] roads)
	{
		var camera = new GameObject("PlayCamera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.AddComponent<CameraController>();

		// the popups and the game over screen start before the UIManager that hides them, which starts before GameManager
		var gameOver = BuildGameOver();
		var buyNitro = Add<UIBuyNitro>("BuyNitro");
		Text(buyNitro.BuyNitroWidget, "BUY NITRO?");
		Under(buyNitro.BuyNitroWidget, buyNitro.TimeOutAnimationSprite);
		var extraLife = Add<UIExtraLife>("ExtraLife");
		Text(extraLife.ExtraLifeWidget, "EXTRA LIFE?");
		Under(extraLife.ExtraLifeWidget, extraLife.TimeOutAnimationSprite);
		var goOn = Add<UIGameOverContinue>("GameOverContinue");
		Text(goOn.GameOverContinueWidget, "CONTINUE?");
		Under(goOn.GameOverContinueWidget, goOn.TimeOutAnimationSprite, goOn.CoinPriceLabel);
		Under(goOn.GameOverContinueVideoWidget, goOn.TimeOutAnimationSpriteWatchVideo);
		foreach (var w in new UIWidget[] { buyNitro.BuyNitroWidget, extraLife.ExtraLifeWidget, goOn.GameOverContinueWidget, goOn.GameOverContinueVideoWidget })
			w.gameObject.SetActive(false);

		var startTimer = Add<StartTimer>("StartTimer");
		Under(startTimer.TimerWidget, startTimer.TimerLabel);
		var loading = Add<UILoadingScene>("LoadingScene");
		Text(loading.RootWidget, "LOADING");
		var overtake = Add<UIOvertake>("Overtake");
		overtake.Containers = Enumerable.Range(0, 3).Select(i => Add<UIWidget>("Container" + i, overtake.transform)).ToArray();
		overtake.OvertakeLabels = overtake.Containers.Select(c => Add<UILabel>("OvertakeLabel", c.transform)).ToArray();
		var combo = Add<UIOvertakeCombo>("OvertakeCombo");
		Text(combo.ComboWidget, "COMBO");
		Under(combo.ComboWidget, combo.ComboLabel, combo.ComboSprite);
		var gauge = Add<UICarrierMultiplayerGauge>("CarrierMultiGauge");
		gauge.RightGauges = Add<UICarrierMultiplayerGauge2>("RightGauges", gauge.transform);
		Under(gauge.TimeAdded, gauge.TimeAddedLabel);
		Under(gauge.RightGauges.TimeAdded, gauge.RightGauges.TimeAddedLabel);
		var startMenu = Add<UIMultiplayerStartMenu>("MultiplayerStartMenu");
		foreach (var t in startMenu.transform.Cast<Transform>().Where(t => t != startMenu.MainWidget.transform).ToArray())
			t.SetParent(startMenu.MainWidget.transform, false);
		var controllers = Add<UIControllerManager>("Controllers");
		controllers.Controllers = Objects(controllers, "Controller", 6);
		controllers.ManualGearButtons = Objects(controllers, "GearButton", 2);
		// the steering wheel modes (4, 5) show a wheel, its centre at 200 200 on the 1280 x 720 screen the UI camera sees
		controllers.SteeringWheels = controllers.Controllers.Skip(4).Select(c => Add<UISteeringWheel>("SteeringWheel", c.transform)).ToArray();
		foreach (var wheel in controllers.SteeringWheels) wheel.transform.localPosition = new Vector3(-440f, -160f, 0f);
		UICameraOn();

		var ui = Add<UIManager>("UIManager");
		ui.mGameOverManager = gameOver;
		ui.mButNitroMenu = buyNitro;
		ui.mExtraLifeMenu = extraLife;
		ui.mGameOverContinue = goOn;
		ui.StartTimer = startTimer;
		ui.LoadingScene = loading;
		ui.mOvertake = overtake;
		ui.mOvertakeCombo = combo;
		ui.CarrierMultiGauge = gauge;
		ui.MultiplayerStartMenu = startMenu;
		ui.ControllerManager = controllers;
		Under(ui.DownButtonsWidget, controllers);
		Under(ui, gameOver, buyNitro, extraLife, goOn, startTimer, loading, overtake, combo, gauge, startMenu);
		ui.AcceleratedUIs1 = ui.AcceleratedUIs2 = new GameObject[0];
		ui.ExterriorGauges = Objects(ui.RightGauges, "ExterriorGauges", 1)[0];
		ui.InterriorGauges = Objects(ui.RightGauges, "InterriorGauges", 1)[0];
		ui.ExterriorRPMMeter = Meter(ui.ExterriorGauges);
		ui.InterriorRPMMeter = Meter(ui.InterriorGauges);
		Text(ui.PauseMenu, "PAUSED");
		Under(ui.PauseMenu, ui.AbandonRaceButton);

		var info = Add<UIRaceInfo>("RaceInfo", ui.LeftGauges.transform);
		info.TimeLabel = ui.TimeLabel;
		foreach (var row in new (UIWidget widget, string caption, UILabel label)[] {
			(ui.TimeWidget, "TIME", ui.TimeLabel), (ui.DistanceWidget, "DISTANCE", info.DistanceLabel), (ui.ScoreWidget, "SCORE", info.ScoreLabel) })
		{
			row.widget.transform.SetParent(ui.LeftGauges.transform, false);
			Text(row.widget, row.caption);
			Under(row.widget, row.label);
		}
		Under(ui.TimeWidget, ui.TimeLabelPF);
		// the score's multiplier: x2, then x4 beside it, each scaling in from nothing
		var multiplier = info.ScoreMultiplier = Add<ScoreMultipliedHandler>("ScoreMultiplier", ui.ScoreWidget.transform);
		Text(multiplier.MultiplierWidget1, "x2");
		Text(multiplier.MultiplierWidget2, "x4");
		multiplier.Widget1PositionTween = multiplier.MultiplierWidget1.gameObject.AddComponent<TweenPosition>();
		multiplier.Widget1ScaleTween = multiplier.MultiplierWidget1.gameObject.AddComponent<TweenScale>();
		multiplier.Widget2ScaleTween = multiplier.MultiplierWidget2.gameObject.AddComponent<TweenScale>();
		multiplier.Widget1ScaleTween.from = multiplier.Widget2ScaleTween.from = Vector3.zero;
		ui.TimeLabelPF.text = "S";
		Also<UIEventForwarder>(ui).UIManager = ui;

		var game = Add<GameManager>("GameManager");
		Also<CarrierModeManager>(game);
		Also<MultiplayerModeManager>(game);
		Also<VehicleManager>(game);
		var roadManager = Also<RoadManager>(game);
		roadManager.SceneObjects = new GameObject("SceneObjects").transform;
		roadManager.PoolObjects = new GameObject("PoolObjects").transform;
		Also<IOManager>(game);

		foreach (var name in roads) Road(name, RoadLength, 1f).transform.SetParent(roadManager.SceneObjects, false);
		Road("DummyMultiplayer", Config.Game.Multiplayer.RaceDistance * 2f, 1f / (Config.Game.Multiplayer.RaceDistance * 2f)).IsDummy = true;
	}

	/// <summary>A road segment: its base collider on the Road layer spans its four lanes and its length.</summary>
	static RoadInfo Road(string name, float length, float colliderScale)
	{
		var road = new GameObject(name).AddComponent<RoadInfo>();
		road.Length = length;
		road.OnsetPose.position = road.OffsetPose.position = new Vector3(0f, 0f, length / 2f);
		var ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("Road");
		ground.transform.SetParent(road.transform, false);
		var box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(16f, 1f, length * colliderScale);
		box.center = new Vector3(0f, -0.5f, 0f);
		road.BaseCollider = box;
		return road;
	}

	/// <summary>A rev counter with its speed (km/h) and gear labels.</summary>
	static RPMMeterCircular Meter(GameObject gauges)
	{
		var meter = Add<RPMMeterCircular>("RPMMeter", gauges.transform);
		Under(meter, meter.SpeedLabel);
		Text(meter, "KM/H");
		Under(meter, meter.GearLabel);
		return meter;
	}

	/// <summary>The game over screen: a caption before each figure.</summary>
	static UIGameOverManager BuildGameOver()
	{
		var g = Add<UIGameOverManager>("GameOver");
		Under(g.GameOverWidget, g.GameOverTypeLabel);
		foreach (var row in new (string caption, UILabel[] labels)[] {
			("DISTANCE", new[] { g.DistanceLabel, g.DistanceMoneyLabel }), ("SPEEDING", new[] { g.SpeedingLabel, g.SpeedingMoneyLabel }),
			("CLOSE OVERTAKES", new[] { g.OvertakesLabel, g.OvertakesMoneyLabel }), ("OPPOSITE LINE", new[] { g.OppositeLineLabel, g.OppositeLineMoneyLabel }),
			("MISSION", new[] { g.MissionLabel, g.MissionMoneyLabel }), ("BONUS", new[] { g.Bonus1Label, g.Bonus2Label }),
			("MONEY EARNED", new[] { g.TotalMoneyEarnedLabel }), ("SCORE", new[] { g.ScoreLabel }), ("DRIVER SCORE", new[] { g.DriverScoreLabel }) })
		{
			Text(g.GameOverWidget, row.caption);
			Under(g.GameOverWidget, row.labels);
		}
		Text(g.CashDoublerWidget, "CASH DOUBLER");
		Text(g.WatchVideoButton, "WATCH VIDEO: DOUBLE EARNINGS");
		Under(g.CarrierModeBonusWidget, g.CarrierModeBonusLabel);
		Under(g.MultiplayerWidget, g.PlayerNameLabel, g.PlayerStatusLabel, g.OpponentNameLabel, g.OpponentStatusLabel, g.RaceAgainButton);
		Text(g.RaceAgainButton, "RACE AGAIN");
		Under(g.GameOverWidget, g.CashDoublerWidget, g.WatchVideoButton, g.CarrierModeBonusWidget, g.MultiplayerWidget);
		g.CarrierModeBonusWidget.gameObject.SetActive(false);
		return g;
	}
}
