using System;

/// <summary>
/// What the menu's parts (garage, purchases, game services, message box, save/load) call on the main menu.
/// </summary>
public interface IMenuManager
{
	void SetCash(int aCash, bool withEffect, bool withSound, float animationTime = 1.0f);
	void SetTrackEnabled(bool aDesertEnabled, bool aCityEnabled, bool aHighwayEveningEnabled, bool aHighwayNightEnabled, bool aDesertEveningEnabled, bool aDesertNightEnabled, bool aCityEveningEnabled, bool aCityNightEnabled);
	void OnNotEnoughCashDialog(string text, bool inventoryloaded = false, bool isGold = false);
	void SetLoadedVehicleInfo(string aName, bool aOwned, Action onHide = null);
}
