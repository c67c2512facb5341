using UnityEngine;

namespace Config
{
	public static class Menu
	{
		public static readonly Color RedColor = new Color(1f, 0.2f, 0.2f, 1f);
		public static readonly Color GreenColor = new Color(0.3f, 1f, 0.3f, 1f);
		public static readonly Color WhitColor = Color.white;
		public static readonly Color YellowColor = new Color(1f, 0.9f, 0.2f, 1f);
		public static readonly Color DarkYellowColor = new Color(0.75f, 0.6f, 0.1f, 1f);
		public static readonly Color DarkGreenColor = new Color(0.1f, 0.6f, 0.1f, 1f);

		public const string GreenColoredTextTag = "[4CFF4C]";
		public const string RedColoredTextTag = "[FF3333]";
		public const string YellowColoredTextTag = "[FFE633]";

		public static bool LoadCarrierMenu = false;
		/// <summary>The daily bonus's cash reward of each day (day 1 first); after the last day the days start again.</summary>
		public static readonly int[] DailyBonusCash = { 500, 1000, 1500, 2000, 3000, 4000, 5000 };
	}

	public static class Game
	{
		public const int SoftwareVersion = 105;
		public const long SoftwareVersionBuild = 1050;
		public static bool IsIosSimulation = false;

		public static class Prices
		{
			public const int DesertTrackPrice = 15000;
			public const int CityTrackPrice = 30000;
			public const int HighwayEveningPrice = 5000;
			public const int HighwayNightPrice = 10000;
			public const int DesertEveningPrice = 7500;
			public const int DesertNightPrice = 15000;
			public const int CityEveningPrice = 7500;
			public const int CityNightPrice = 15000;
		}

		public static float TimeScale = 1f;
		public static int TargetFrameRate = 60;
		/// <summary>Seconds an overtake keeps the combo going.</summary>
		public static float ComboOverakeInterval = 3f;
		public static float HighSpeedThrehsold = 100f;
		/// <summary>The x of each lane's middle, left to right; on two-way roads lanes 0 and 1 carry the oncoming traffic.</summary>
		public static readonly float[] Lines = { -5.4f, -1.8f, 1.8f, 5.4f };
		public static VehiclePerformanceData PlayerVehiclePerformancedata = new VehiclePerformanceData();

		/// <summary>What the last race did and earned, as GameManager fills it for the game over screen.</summary>
		public static class GameOverInfo
		{
			public static string GameOverType, MissionCompleted, Bonus1String, Bonus2String;
			public static float DistanceTraveled, SpeedingSeconds, OppositeLineSeconds, RaceTime;
			public static int CloseOvertakes, DistanceTravelledMoney, SpeedingMoney, CloseOvertakeMoney, OppositeLineMoney, MissionCompletedMoney;
			public static int TotalMoney, TotalMoneyBonus1, TotalMoneyBonus2, TotalMoneyEarned, TotalGoldEarned, Score, DriverScore, DriverScoreForRace;
			public static bool CashDoubler, isMultiplayerRace, MultiplayerWin, MultiplayerCancelled, QuitPenaltyMultiplayer;
			public static string PlayerName, OpponentName, PlayerVehicleName, OpponentVehicleName;
			public static Texture2D PlayerAvatar, OpponentAvatar;

			/// <summary>Clears the race's figures; how a multiplayer race was left stays until ResetMultiplayer.</summary>
			public static void Reset()
			{
				GameOverType = MissionCompleted = Bonus1String = Bonus2String = string.Empty;
				DistanceTraveled = SpeedingSeconds = OppositeLineSeconds = RaceTime = 0f;
				CloseOvertakes = DistanceTravelledMoney = SpeedingMoney = CloseOvertakeMoney = OppositeLineMoney = MissionCompletedMoney = 0;
				TotalMoney = TotalMoneyBonus1 = TotalMoneyBonus2 = TotalMoneyEarned = TotalGoldEarned = Score = DriverScore = DriverScoreForRace = 0;
				CashDoubler = isMultiplayerRace = MultiplayerWin = false;
				PlayerName = OpponentName = PlayerVehicleName = OpponentVehicleName = string.Empty;
				PlayerAvatar = OpponentAvatar = null;
			}

			public static void ResetMultiplayer()
			{
				Reset();
				MultiplayerCancelled = QuitPenaltyMultiplayer = false;
			}
		}

		/// <summary>What each upgrade level adds, as a share of the car's initial figure (CarController.HandleUpgrades).</summary>
		public static class Upgrades
		{
			public static float TurboUpgradeCoefficient = 0.1f;
			public static float ExhaustUpgradeCoefficient = 0.05f;
			public static float BrakeUpgradeCoefficient = 0.1f;
			public static float SuspensionUpgradeCoefficient = 0.1f;
		}

		public static class Graphics
		{
			public static bool MirrorsEnabled { get { return DRAVATROSingletone<PlayerData>.Instance.MirrorsEnabled; } }
		}

		public static class Ads
		{
			public static float LastInterstitialShownTime = -1f;
		}

		public static class Multiplayer
		{
			public static bool MultiplayerEnabled = true;
			public static bool SimulationEnabled = false;
			public static bool IsFriendRace = false;
			public static int RaceDistance = 2000;
			public static uint GameVariant { get; private set; }

			/// <summary>Only players asking for the same variant are matched: the map in the high bits.</summary>
			public static void SetGameVariant(EMapType aMapType, uint aVariant)
			{
				GameVariant = ((uint)aMapType << 8) | aVariant;
			}

			public static void SetGameVariatRaw(uint aVariant)
			{
				GameVariant = aVariant;
			}
		}
	}

	public enum EMapType
	{
		eONE
	}

	public static class Layers
	{
		public static int AIVehicleLayer { get { return LayerMask.NameToLayer("AIVehicle"); } }
		public static int OpponentVehicleLayer { get { return LayerMask.NameToLayer("OpponentVehicle"); } }
		public static int OvertakeColliderLayer { get { return LayerMask.NameToLayer("OvertakeCollider"); } }
		public static int AIVehicleLayerMask { get { return 1 << AIVehicleLayer; } }
		public static int OpponentVehicleLayerMask { get { return 1 << OpponentVehicleLayer; } }
		public static int PlayerVehicleLayerMask { get { return 1 << LayerMask.NameToLayer("PlayerVehicle"); } }
		public static int OvertakeColliderLayerMask { get { return 1 << OvertakeColliderLayer; } }
		public static int RoadLayerMask { get { return 1 << LayerMask.NameToLayer("Road"); } }
		public static int RoadBarrierLayerMask { get { return 1 << LayerMask.NameToLayer("RoadBarrier"); } }
		public static int TunnelLayerMask { get { return 1 << LayerMask.NameToLayer("Tunnel"); } }
	}

	/// <summary>What the player vehicle's sensors found: Type 0 ahead, -1 left, 1 right; Type2 how much of the side is in touch.</summary>
	public class CollisionInfo
	{
		public Vector3 Impact;
		public float Speed;
		public float Mass;
		public int Type;
		public int Type2;
		public Collider Collider;
		public float Distance;

		public CollisionInfo(Vector3 impact, float speed, float mass, int type, int type2, Collider collider, float distance)
		{
			Impact = impact;
			Speed = speed;
			Mass = mass;
			Type = type;
			Type2 = type2;
			Collider = collider;
			Distance = distance;
		}
	}

	public static class GameUtils
	{
		/// <summary>The garage is part of the Menu scene.</summary>
		public static bool IsGarageScene()
		{
			return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Menu";
		}

		/// <summary>A career level's texts: its mission (progress), what counts and the goal, in the player's units.</summary>
		public static void GetCarrierModeStrings(PlayerData.CarrierInfo aInfo, out string progress, out string progressName, out string goal,
			out string distanceUnit, out string goalName)
		{
			LocalizedStringBuilder text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance;
			bool miles = DRAVATROSingletone<PlayerData>.Instance.Units == 1;
			string time = aInfo.Time.ToString();
			distanceUnit = miles ? "MI" : "KM";
			goal = aInfo.Count.ToString();
			goalName = progressName = string.Empty;
			if (aInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
			{
				progress = text.ReachCheckpointsInTime();
			}
			else if (aInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
			{
				goal = (aInfo.Distance / (miles ? 1600f : 1000f)).ToString("0.#");
				progress = text.DriveDistanceInTime(goal, distanceUnit, time);
			}
			else if (aInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
			{
				progress = text.OvertakeVehiclesInTime(goal, time);
			}
			else
			{
				progress = text.MakePointsInTime(goal, time);
			}
		}

		public static class DrivePoint
		{
			public struct DriverPointComponents
			{
				public int TotalDistance, TotalOvertake, MaxCombo, ReverseDirTime, CarrierLevel, MultiplayerRaceWins, MoneyEarned, GoldEarned, Total;
			}

			/// <summary>The driver's points: each statistic weighted, and their sum.</summary>
			public static DriverPointComponents CalculateDriverPoint(float aTotalDistanceMeters, int aTotalOvertakes, int aMaxCombo, float aReverseDirTime,
				int aMultiplayerRaceWins, int aMoneyEarned, int aGoldEarned, int aCarrierLevel)
			{
				var points = new DriverPointComponents();
				points.TotalDistance = (int)(aTotalDistanceMeters / 100.0f);
				points.TotalOvertake = aTotalOvertakes;
				points.MaxCombo = aMaxCombo * 10;
				points.ReverseDirTime = (int)aReverseDirTime;
				points.CarrierLevel = aCarrierLevel * 100;
				points.MultiplayerRaceWins = aMultiplayerRaceWins * 50;
				points.MoneyEarned = aMoneyEarned / 100;
				points.GoldEarned = aGoldEarned * 10;
				points.Total = points.TotalDistance + points.TotalOvertake + points.MaxCombo + points.ReverseDirTime + points.CarrierLevel +
					points.MultiplayerRaceWins + points.MoneyEarned + points.GoldEarned;
				return points;
			}
		}
	}
}
