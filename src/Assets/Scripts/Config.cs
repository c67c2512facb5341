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

	public static class GameUtils
	{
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
