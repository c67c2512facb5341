namespace Config
{
	public static partial class Game
	{
		/// <summary>What each upgrade level adds, as a share of the car's initial figure (CarController.HandleUpgrades).</summary>
		public static class Upgrades
		{
			public static float TurboUpgradeCoefficient = 0.1f;
			public static float ExhaustUpgradeCoefficient = 0.05f;
			public static float BrakeUpgradeCoefficient = 0.1f;
			public static float SuspensionUpgradeCoefficient = 0.1f;
		}
	}
}
