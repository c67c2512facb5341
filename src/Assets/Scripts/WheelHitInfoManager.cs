using UnityEngine;

/// <summary>
/// How a wheel grips a kind of ground: the ground's layer, its friction multipliers and whether it takes skid marks.
/// </summary>
[System.Serializable]
public class WheelHitInfo
{
	public int ID;
	public bool SkidEnabled = true;
	public float LonFrictionMultiplier = 1f;
	public float LatFrictionMultiplier = 1f;
}

/// <summary>
/// The grounds the wheels know, by layer; a ground not set up grips as standard.
/// </summary>
public class WheelHitInfoManager : DRAVATROSingleManager<WheelHitInfoManager>
{
	public WheelHitInfo[] WheelHitInfos = new WheelHitInfo[0];

	public WheelHitInfo getWheelHitInfo(int aLayer)
	{
		foreach (WheelHitInfo info in WheelHitInfos)
		{
			if (info.ID == aLayer)
			{
				return info;
			}
		}
		WheelHitInfo standard = new WheelHitInfo();
		standard.ID = aLayer;
		return standard;
	}
}
