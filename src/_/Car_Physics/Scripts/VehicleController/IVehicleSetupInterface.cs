using UnityEngine;

/// <summary>
/// The player vehicle's setup as the garage and the game see it: upgrades, tunings, paint and the figures shown.
/// </summary>
public interface IVehicleSetupInterface
{
	int EngineUpgradeCount_ { get; }
	int EngineUpgradeGain_ { get; }
	int EngineUpgradeCost_ { get; }
	int BrakeUpgradeCount_ { get; }
	int BrakeUpgradeGain_ { get; }
	int BrakeUpgradeCost_ { get; }
	int PaintUpgradeCost_ { get; }
	int HandlingUpgradeCount_ { get; }
	float HandlingUpgradeGain_ { get; }
	int HandlingUpgradeCost_ { get; }

	float VehicleMass { get; }
	float StandartTorque { get; }
	float StandartPower { get; }
	float Power { get; }
	float StandartBrake { get; }
	float BrakeWithUpgrade { get; }
	float StandartHandling { get; }
	float HandlingWithUpgrade { get; }
	float Handling { get; }
	int TransmissionSpeedCount { get; }
	string DriveTerrain { get; }
	string PowerRPM { get; }
	string TorqueRPM { get; }
	string EngineSize { get; }
	int EngineCylinderType { get; }
	int EngineCylinderCount { get; }
	bool IsTurbo { get; }

	int EngineUpgrade { get; set; }
	float HandlingUpgrade { get; set; }
	int BrakeUpgrade { get; set; }
	int FinalDriveAdjustment { get; set; }
	int RideHeightAdjusment { get; set; }
	float FrontCamberAdjustment { get; set; }
	float RearCamberAdjustment { get; set; }
	Color RimColor { set; }
	Color BodyColor { set; }
	Vector2 BodyColorThumbPosition_ { get; set; }
	Vector2 RimColorThumbPosition_ { get; set; }
	string Plate { set; }

	void Load(PlayerData.VehicleInfo aVehicleInfo, bool withColor = false);
}
