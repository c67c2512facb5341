using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's prefabs (Resources), built in their plainest form. The player's cars, under the names of
/// GameScenario's vehicle list: one shared build with each car's inspector values (engine, gearbox, wheels, mass);
/// the traffic's vehicles.
/// </summary>
public static class Prefabs
{
	/// <summary>Gear ratios by gear: reverse, neutral, then the forward gears.</summary>
	static readonly float[] G5 = { -3.4f, 0f, 3.5f, 2.0f, 1.35f, 1.0f, 0.8f };
	static readonly float[] G6 = { -3.4f, 0f, 3.6f, 2.1f, 1.5f, 1.15f, 0.92f, 0.76f };

	public static void Register()
	{
		// name, mass kg, max rpm, torque Nm at 0, 1000, 2000... rpm, gears, final drive, wheel radius m, friction, brake, handling,
		// engine size, cylinders, cylinder type, turbo, torque rpm, power rpm, drive, upgrade cost
		Car("smart_fortwo", 880f, 6200f, new float[] { 68, 94, 122, 135, 135, 128, 96, 55 }, G5, 4.75f, 0.28f, 0.818f, 180f, 0.8f, "0.9 L", 3, 0, true, "2500", "5500", "RWD", 50);
		Car("FordFiesta", 1100f, 6500f, new float[] { 85, 142, 170, 170, 170, 170, 148, 89 }, G6, 4.82f, 0.3f, 0.71f, 190f, 0.82f, "1.0 L", 3, 0, true, "1500", "6000", "FWD", 60);
		Car("VWScirocco", 1350f, 6500f, new float[] { 140, 222, 280, 280, 280, 280, 228, 151 }, G6, 3.67f, 0.31f, 0.695f, 200f, 0.85f, "2.0 L", 4, 0, true, "1700", "5300", "FWD", 200);
		Car("MiniCooper", 1250f, 6500f, new float[] { 140, 233, 280, 280, 280, 273, 208, 142 }, G6, 3.42f, 0.3f, 0.708f, 200f, 0.9f, "2.0 L", 4, 0, true, "1500", "5000", "FWD", 300);
		Car("SeatLeonFR", 1300f, 6500f, new float[] { 175, 292, 350, 350, 350, 313, 242, 157 }, G6, 3.73f, 0.31f, 0.692f, 205f, 0.9f, "2.0 L", 4, 0, true, "1500", "5500", "FWD", 600);
		Car("ToyotaGT86", 1240f, 7500f, new float[] { 102, 119, 135, 151, 167, 183, 199, 203, 122 }, G6, 4.84f, 0.3f, 0.76f, 210f, 0.95f, "2.0 L", 4, 2, false, "6400", "7000", "RWD", 800);
		Car("bmw_1", 1450f, 7000f, new float[] { 225, 375, 450, 450, 450, 450, 371, 264 }, G6, 3.98f, 0.32f, 0.959f, 215f, 0.95f, "3.0 L", 6, 0, true, "1500", "5800", "RWD", 1000);
		Car("RenaultMeganeCoupe", 1380f, 6800f, new float[] { 180, 240, 300, 360, 360, 360, 298, 209 }, G6, 3.7f, 0.32f, 0.758f, 220f, 1.0f, "2.0 L", 4, 0, true, "3000", "5500", "FWD", 2000);
		Car("ChevroletCamaro", 1700f, 6600f, new float[] { 308, 379, 449, 519, 589, 617, 540, 337 }, G6, 3.75f, 0.34f, 0.853f, 225f, 0.95f, "6.2 L", 8, 1, false, "4400", "6000", "RWD", 2500);
		Car("MitsubishiLancerEvoX", 1560f, 7000f, new float[] { 204, 262, 320, 378, 407, 407, 350, 259 }, G5, 4.13f, 0.32f, 0.835f, 225f, 1.1f, "2.0 L", 4, 0, true, "3500", "6500", "4WD", 3000);
		Car("FordFocusRS", 1530f, 6800f, new float[] { 220, 330, 440, 440, 440, 440, 415, 277 }, G6, 3.87f, 0.32f, 0.848f, 230f, 1.1f, "2.3 L", 4, 0, true, "2000", "6000", "4WD", 3500);
		Car("AudiTTRS", 1450f, 7000f, new float[] { 240, 381, 480, 480, 480, 480, 469, 331 }, G6, 3.61f, 0.32f, 0.866f, 235f, 1.15f, "2.5 L", 5, 0, true, "1700", "5900", "4WD", 4000);
		Car("BMW_M4", 1500f, 7300f, new float[] { 275, 424, 550, 550, 550, 550, 498, 379, 259 }, G6, 3.58f, 0.34f, 0.969f, 240f, 1.15f, "3.0 L", 6, 0, true, "1850", "5500", "RWD", 6000);
		Car("Porche911", 1440f, 7500f, new float[] { 250, 397, 500, 500, 500, 500, 498, 391, 253 }, G6, 3.84f, 0.34f, 0.679f, 250f, 1.2f, "3.0 L", 6, 2, true, "1700", "6500", "RWD", 8000);
		Car("Giulia", 1580f, 7000f, new float[] { 300, 420, 540, 600, 600, 600, 600, 447 }, G6, 3.76f, 0.34f, 0.809f, 250f, 1.2f, "2.9 L", 6, 1, true, "2500", "6500", "RWD", 10000);

		// The traffic, VehicleManager's models: body width, height and length.
		Traffic("TrafficCar", new Vector3(1.9f, 1.5f, 4.5f), false);
		Traffic("TrafficVan", new Vector3(2.1f, 2.4f, 5.4f), false);
		Traffic("TrafficTruck", new Vector3(2.5f, 3.4f, 10f), true);

		// the race's markers: the checkpoints and the opponent's arrow
		foreach (var name in new[] { "CheckPoint", "FinishCheckPoint", "MultiplayerVehicleArrow" })
			Engine.RegisterPrefab(name, () => new GameObject(name));
	}

	static void Traffic(string name, Vector3 size, bool truck)
	{
		Engine.RegisterPrefab(name, () =>
		{
			var go = new GameObject(name);
			var vehicle = go.AddComponent<AIVehicle>();
			var body = vehicle.RotationTransform = Child(go.transform, "Body");
			vehicle.mMinSpeed = 18f;
			vehicle.mMaxSpeed = 26f;
			vehicle.TruckHorn = truck;
			vehicle.ColliderTransform = Box(body, "Collider", size, "AIVehicle");
			// wider than the lane: the player's side sensors find it as they pass (front one for vehicles going the player's way)
			vehicle.FrontOvertakeColliderTransform = Box(body, "FrontOvertake", new Vector3(6f, 1f, 1f), "OvertakeCollider");
			vehicle.BackOvertakeColliderTransform = Box(body, "BackOvertake", new Vector3(6f, 1f, 1f), "OvertakeCollider");
			vehicle.ForwardWheels = Place(body, "ForwardWheels", new Vector3(0f, 0.35f, size.z * 0.3f));
			vehicle.BackwardWheels = Place(body, "BackwardWheels", new Vector3(0f, 0.35f, -size.z * 0.3f));
			vehicle.ShadowPlane = Child(go.transform, "Shadow").gameObject;
			vehicle.HornaSound = body.gameObject.AddComponent<AudioSource>();

			var lights = vehicle.mBackLightController = go.AddComponent<AIVehicleBackLights>();
			lights.AIVehicle = vehicle;
			lights.BackLights = new[] { Child(body, "BackLights").gameObject.AddComponent<LensFlare>() };
			lights.LeftSignals = new[] { Child(body, "LeftSignal").gameObject.AddComponent<LensFlare>() };
			lights.RightSignals = new[] { Child(body, "RightSignal").gameObject.AddComponent<LensFlare>() };
			lights.HeadLamps = new[] { Child(body, "HeadLamps").gameObject.AddComponent<LensFlare>() };
			return go;
		});
	}

	/// <summary>A box collider of that size on that layer, its bottom on the road.</summary>
	static Transform Box(Transform parent, string name, Vector3 size, string layer)
	{
		var t = Place(parent, name, new Vector3(0f, size.y / 2f, 0f));
		t.gameObject.AddComponent<BoxCollider>().size = size;
		t.gameObject.layer = LayerMask.NameToLayer(layer);
		return t;
	}

	static void Car(string name, float mass, float maxRpm, float[] torqueCurve, float[] gears, float finalRatio, float wheelRadius,
		float friction, float brake, float handling, string engineSize, int cylinders, int cylinderType, bool turbo,
		string torqueRpm, string powerRpm, string drive, int upgradeCost)
	{
		Engine.RegisterPrefab(name, () =>
		{
			var car = new GameObject(name);
			var engine = car.AddComponent<EngineSimulator>();
			engine.GearRatio = gears;
			engine.FinalGearRatio = finalRatio;
			engine.MaxEngineRPM = maxRpm;
			engine.RedLineRPM = maxRpm - 500f;
			engine.MaxGaugeRPM = Mathf.CeilToInt(maxRpm / 1000f) * 1000f + 1000f;
			engine.EngineTorqueCurve = torqueCurve;
			engine.EngineSize = engineSize;
			engine.EngineCylinderCount = cylinders;
			engine.EngineCylinderType = cylinderType;
			engine.IsTurbo = turbo;
			engine.TorqueRPM = torqueRpm;
			engine.PowerRPM = powerRpm;

			var wheels = car.AddComponent<WheelController>();
			wheels.rwd = drive != "FWD";
			wheels.fwd = drive != "RWD";

			Transform body = Child(car.transform, "Vehicle/Body"), lateral = Child(body, "SteeringRotationPoint/LongitudalRotationPoint/LateralRotationPoint");
			var setup = car.AddComponent<PlayerVehicleSetup>();
			setup.Mass = mass;
			setup.WheelRadius = wheelRadius;
			setup.StandartFrictionCefficient = friction;
			setup.StandartBrakeForce = brake;
			setup.StandartHandlingAcc = handling;
			setup.HandlingUpgradeGain = 0.05f;
			setup.EngineUpgradeCost = setup.BrakeUpgradeCost = setup.HandlingUpgradeCost = setup.PaintUpgradeCost = upgradeCost;
			setup.RideHeightAdjustPosition = body;
			var rims = Child(car.transform, "Vehicle/Wheels");
			setup.RimRenderers = new[] { Renderer(rims, "FL"), Renderer(rims, "FR"), Renderer(rims, "RL"), Renderer(rims, "RR") };
			setup.FLCamberTransform = setup.RimRenderers[0].transform;
			setup.FRCamberTransform = setup.RimRenderers[1].transform;
			setup.RLCamberTransform = setup.RimRenderers[2].transform;
			setup.RRCamberTransform = setup.RimRenderers[3].transform;
			setup.BodyRenderers = new[] { Renderer(body, "Exterior") };
			setup.Plates = new[] { Child(body, "Plate").gameObject.AddComponent<UILabel>() };

			var lights = car.AddComponent<PlayerVehicleLightController>();
			lights.FrontLightsRenderer = Renderer(body, "FrontLights");
			lights.BackLightsRenderer = Renderer(body, "BackLights");
			lights.FrontLightsLensFlare = new[] { lights.FrontLightsRenderer.gameObject.AddComponent<LensFlare>() };
			lights.BackLightsLensFlare = new[] { lights.BackLightsRenderer.gameObject.AddComponent<LensFlare>() };
			lights.HeadLightSource = Child(body, "HeadLight").gameObject.AddComponent<Light>();

			var parts = car.AddComponent<PlayerVehiclePartEnabler>();
			GameObject interior = Child(body, "Interior").gameObject, exterior = body.Find("Exterior").gameObject;
			parts.AllList = new List<GameObject> { interior, exterior };
			parts.InterriorList = new List<GameObject> { interior };
			parts.ExterriorList = parts.HoodList = new List<GameObject> { exterior };
			parts.GarageDisableList = parts.MultiplayerList = new List<GameObject>();

			var sounds = Child(body, "GenericSounds").gameObject;
			engine.GearChangeSound = sounds.AddComponent<AudioSource>();
			engine.NitrousStartSound = sounds.AddComponent<AudioSource>();
			engine.NitrousMiddleSound = sounds.AddComponent<AudioSource>();
			engine.NitrousEndSound = sounds.AddComponent<AudioSource>();
			var engineSounds = Child(body, "EngineSounds").gameObject;
			var engineSound = car.AddComponent<EngineSound>();
			engineSound.EngineThrottleSource = engineSounds.AddComponent<AudioSource>();
			engineSound.EngineLowRPMSource = engineSounds.AddComponent<AudioSource>();
			engineSound.EngineHighRPMSource = engineSounds.AddComponent<AudioSource>();
			engineSound.EngineThrottleMinPitch = engineSound.EngineLowRPMMinPitch = engineSound.EngineHighRPMMinPitch = 0.6f;
			engineSound.EngineThrottleMaxPitch = engineSound.EngineLowRPMMaxPitch = engineSound.EngineHighRPMMaxPitch = 1.8f;
			engineSound.EngineThrottleMaxVol = engineSound.EngineLowRPMMaxVol = engineSound.EngineHighRPMMaxVol = 1f;
			engineSound.EngineThrottleMinVol = engineSound.EngineLowRPMMinVol = engineSound.EngineHighRPMMinVol = 0.3f;

			var exhaust = Child(body, "Exhaust").gameObject.AddComponent<ExhaustFireParticleAdjuster>();
			exhaust.PlayerVehicle = car.transform;
			exhaust.GearShiftEffect = Child(exhaust.transform, "GearShiftEffect");
			exhaust.GearShiftEffectParticles = new[] { exhaust.GearShiftEffect.gameObject.AddComponent<ParticleSystem>() };
			exhaust.NitrousEffect = Child(exhaust.transform, "NitrousEffect");
			exhaust.NitrousEffectParticles = new[] { exhaust.NitrousEffect.gameObject.AddComponent<ParticleSystem>() };

			var controller = car.AddComponent<PlayerVehicleController>();
			controller.SteeringRotationPoint = body.Find("SteeringRotationPoint");
			controller.LongitudalRotationPoint = lateral.parent;
			controller.LateralRotationPoint = lateral;
			controller.MainCollider = Child(lateral, "Colliders/Main").gameObject.AddComponent<BoxCollider>();
			controller.MainCollider.size = new Vector3(1.8f, 1.4f, 4.2f);
			controller.MainCollider.gameObject.layer = LayerMask.NameToLayer("PlayerVehicle");
			controller.DriverPos = Place(lateral, "Driver", new Vector3(-0.35f, 1.1f, -0.1f));
			controller.HoodPos = Place(lateral, "Hood", new Vector3(0f, 1.2f, 1.2f));
			controller.BackPos = Place(lateral, "Back", new Vector3(0f, 1.8f, -5.5f));
			controller.TopCamRefPos = Place(lateral, "TopCam", new Vector3(0f, 7f, -8f));
			controller.InterriorSound = sounds.AddComponent<AudioSource>();
			controller.SmallCrashSound = sounds.AddComponent<AudioSource>();
			controller.BigCrashSound = sounds.AddComponent<AudioSource>();
			controller.ScrapeSound = sounds.AddComponent<AudioSource>();
			controller.OvertakeSound = sounds.AddComponent<AudioSource>();
			controller.HornaSound = sounds.AddComponent<AudioSource>();

			// what the multiplayer race syncs: GameManager marks the player's car local, the opponent's not
			var entity = car.AddComponent<CarEntity>();
			entity.MainTransform = car.transform;
			entity.SteeringRotationPoint = controller.SteeringRotationPoint;
			entity.LongitudalRotationPoint = controller.LongitudalRotationPoint;
			entity.LateralRotationPoint = lateral;

			var dashboard = car.AddComponent<CarInteriorController>();
			dashboard.CarControl = controller;
			dashboard.SteeringWheel = Child(interior.transform, "SteeringWheel").gameObject;
			return car;
		});
	}

	/// <summary>The transform at path under parent, made with its missing objects.</summary>
	static Transform Child(Transform parent, string path)
	{
		foreach (var part in path.Split('/'))
		{
			var next = parent.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.SetParent(parent, false);
			}
			parent = next;
		}
		return parent;
	}

	static Transform Place(Transform parent, string name, Vector3 localPosition)
	{
		var t = Child(parent, name);
		t.localPosition = localPosition;
		return t;
	}

	static MeshRenderer Renderer(Transform parent, string name)
	{
		var r = Child(parent, name).gameObject.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material { name = name };
		return r;
	}
}
