using System.Collections.Generic;
using UnityEngine;

public enum EACHIEVEMENTTYPE
{
	eOVERTAKE,
	eSPEED,
	eMETERS
}

public enum EACHIEVEMENTINDEX
{
	eOVERTAKE_100,
	eSPEED_200,
	eMETERS_10000
}

/// <summary>
/// The race's achievements: while a race runs, each one not yet unlocked is checked against the player's
/// overtakes, speed (km/h) and distance (metres) and unlocked once passed.
/// </summary>
public class DRAVATROAchievementManager : DRAVATROSingleManager<DRAVATROAchievementManager>
{
	private List<DRAVATROAchievement> mAchievements;
	private IVehicleControlInterface mVehicle;

	public void Run(GameManager aGameManager, IVehicleControlInterface aVehicle)
	{
		mVehicle = aVehicle;
		mAchievements = new List<DRAVATROAchievement>
		{
			new DRAVATROAchievement("CgkIqKaBsJoLEAIQAQ", EACHIEVEMENTINDEX.eOVERTAKE_100, EACHIEVEMENTTYPE.eOVERTAKE, 100),
			new DRAVATROAchievement("CgkIqKaBsJoLEAIQAg", EACHIEVEMENTINDEX.eSPEED_200, EACHIEVEMENTTYPE.eSPEED, 200),
			new DRAVATROAchievement("CgkIqKaBsJoLEAIQAw", EACHIEVEMENTINDEX.eMETERS_10000, EACHIEVEMENTTYPE.eMETERS, 10000),
		};

		foreach (DRAVATROAchievement achievement in mAchievements)
		{
			achievement.Init();
		}
	}

	private void Update()
	{
		foreach (DRAVATROAchievement achievement in mAchievements)
		{
			if (achievement.CheckAchievement(mVehicle.GetTotalOvertake(), mVehicle.GetSpeed(), mVehicle.GetDistanceMeters(), 0))
			{
				achievement.Unlock(100f);
			}
		}
	}
}
