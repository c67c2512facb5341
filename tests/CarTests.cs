using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the garage's figures and upgrades rest on: the cars the start registers, run by the game's own simulation.</summary>
public class CarTests : IDisposable
{
	readonly GameData mData = new GameData();

	public CarTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	/// <summary>Loads the car as GameManager does and sets it up from its VehicleInfo as the garage does.</summary>
	static IVehicleControlInterface LoadCar(string name, PlayerData.VehicleInfo info)
	{
		var car = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem(name, Vector3.zero, Vector3.zero);
		Engine.Run(0.1f);
		IVehicleControlInterface vehicle = car.GetComponent<PlayerVehicleController>();
		vehicle.VehicleSetup.Load(info, true);
		return vehicle;
	}

	[Fact]
	public void EngineAndBrakeUpgradesImproveTheFigures()
	{
		var info = PlayerData.VehicleInfo.GetVehicleInfoByName("smart_fortwo");
		var vehicle = LoadCar("smart_fortwo", info);
		var before = vehicle.PerformanceSimulation(0.01f, 250f);
		var setup = vehicle.VehicleSetup;
		float standardPower = setup.StandartPower, standardBrake = setup.StandartBrake;

		info.EngineUpgrade = setup.EngineUpgradeCount_ * setup.EngineUpgradeGain_;
		info.BrakeUpgrade = setup.BrakeUpgradeCount_ * setup.BrakeUpgradeGain_;
		vehicle = LoadCar("smart_fortwo", info);
		var after = vehicle.PerformanceSimulation(0.01f, 250f);

		Assert.Equal(standardPower + 30f, vehicle.VehicleSetup.Power);
		Assert.Equal(standardBrake + 30f, vehicle.VehicleSetup.BrakeWithUpgrade);
		Assert.True(after.AccTime < before.AccTime - 1f, before.AccTime + " -> " + after.AccTime);
		Assert.True(after.BrakingTime < before.BrakingTime, before.BrakingTime + " -> " + after.BrakingTime);
	}
}
