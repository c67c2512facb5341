using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The garage's jobs, through the start as its own process.</summary>
public class GarageTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static PlayerData.VehicleInfo Car(string name, int index)
	{
		return PlayerData.VehicleInfo.CreateVehicleInfoInstance(name, index);
	}

	[Fact]
	public void TheGarageShowsEachCarWithItsPriceOrOwnedStateSpecsAndFigures()
	{
		var screens = mData.Start("tap MenuManager.OnGarageButtonClicked", "show", "tap GarageChangeNextButton", "show",
			"tap GarageChangePrevButton", "show").Split("[Menu]");
		foreach (var shown in new[] { "sprite: smart_fortwo", "label: 90 HP", "label: 880 KG", "label: 5 - SPEED", "label: +5 HP", "label: 11.6", "label: 165" })
			Assert.Contains(shown, screens[1]);
		foreach (var shown in new[] { "sprite: FordFiesta", "label: 5000", "label: 125 HP", "label: 1100 KG", "label: 8.0", "label: 196" })
			Assert.Contains(shown, screens[2]);
		Assert.DoesNotContain("+5 HP", screens[2]);
		Assert.Equal(screens[1], screens[3]);
	}

	[Fact]
	public void BuyingACarTakesItsPriceAndLetsItBeSelected()
	{
		string tooLittle = mData.Start("tap MenuManager.OnGarageButtonClicked", "tap GarageChangeNextButton", "tap UIGarage.OnPurchaseVehicleButtonClicked", "show");
		Assert.Contains("YOU NEED [4CFF4C]4000 CASH[-] FOR THIS CAR", tooLittle);
		Assert.False(Car("FordFiesta", 1).Owned);

		PlayerData.Instance.Cash = 5000;
		PlayerPrefs.Save();
		string bought = mData.Start("tap MenuManager.OnGarageButtonClicked", "tap GarageChangeNextButton", "tap UIGarage.OnPurchaseVehicleButtonClicked",
			"show", "tap NextButton", "show");
		Assert.True(Car("FordFiesta", 1).Owned);
		Assert.Equal(0, PlayerData.Instance.Cash);
		Assert.Equal("FordFiesta", PlayerData.Instance.SelectedVehicleName);
		Assert.Contains("sprite: Enless Mode", bought.Split("[Menu]")[2]);
	}

	[Fact]
	public void ACarThatIsNotOwnedCannotBeTakenIntoARace()
	{
		string screens = mData.Start("tap MenuManager.OnGarageButtonClicked", "tap GarageChangeNextButton", "tap NextButton", "show",
			"tap MenuManager.OnBackButtonClicked", "show");
		Assert.Contains("label: 125 HP", screens.Split("[Menu]")[1]);
		Assert.Equal("smart_fortwo", PlayerData.Instance.SelectedVehicleName);
		Assert.Contains("sprite: smart_fortwo", screens.Split("[Menu]")[2]);
	}

	[Fact]
	public void UpgradesCostMoreEachLevelUpToTheLimit()
	{
		PlayerData.Instance.Cash = 10000;
		PlayerPrefs.Save();
		var upgrades = Enumerable.Repeat("tap EngineUpgradeButton", 7);
		string screen = mData.Start(new[] { "tap MenuManager.OnGarageButtonClicked" }.Concat(upgrades).Concat(new[] { "show" }).ToArray());
		Assert.Equal(10000 - 50 * (1 + 2 + 3 + 4 + 5 + 6), PlayerData.Instance.Cash);
		Assert.Equal(30, Car("smart_fortwo", 0).EngineUpgrade);
		Assert.Contains("sprite: Upgraded", screen);
		Assert.Contains("label: 120\nlabel: / 120", screen);
	}

	[Fact]
	public void TuningPaintAndPlateAreStoredAndReadBackOnReEntry()
	{
		PlayerData.Instance.Cash = 1000;
		PlayerPrefs.Save();
		var before = Car("smart_fortwo", 0).BodyColorThumbPos;
		mData.Start("tap MenuManager.OnGarageButtonClicked", "tap BrakeUpgradeButton", "tap HandlingUpgradeButton",
			"tap UIGarage.OnIncreaseGearRatioButtonClicked", "tap UIGarage.OnDecreaseRideHeightButtonClicked", "tap UIGarage.OnIncreaseFrontCamberButtonClicked",
			"tap UIGarage.OnDecreaseRearCamberButtonClicked", "set PlateInput RL-2026", "tap BodyColorPicker 700 400", "tap UIGarage.OnAcceptBodyColorButtonClicked",
			"tap RimColorPicker 600 300", "tap UIGarage.OnRejectRimColorButtonClicked");
		var car = Car("smart_fortwo", 0);
		Assert.Equal((5, 0.05f, 6, -5), (car.BrakeUpgrade, car.HandlingUpgrade, car.GearRatios, car.RideHeight));
		Assert.Equal((1.0f, 2.0f, "RL-2026"), (car.FrontCamber, car.RearCamber, car.Plate));
		Assert.NotEqual(before, car.BodyColorThumbPos);
		Assert.Equal(1000 - 3 * 50, PlayerData.Instance.Cash);

		string screen = mData.Start("tap MenuManager.OnGarageButtonClicked", "show");
		foreach (var shown in new[] { "label: RL-2026", "label: -5 MM", "label: 1.0 °", "label: 2.0 °", "slider GearRatioTuneSlider: 0.6", "label: 0.85\nlabel: / 1.10", "label: +5 HP\nlabel: 50\nlabel: +5 KN\nlabel: 100" })
			Assert.Contains(shown, screen);
		Assert.DoesNotContain("ACCEPT", screen);
	}
}
