using UnityEngine;

/// <summary>
/// Settings the game can change without an update; these are the defaults.
/// </summary>
public class RemoteConfig : DRAVATROSingleManager<RemoteConfig>
{
	public bool ToyotaGT86EnabledInMultiplayer = false;
}
