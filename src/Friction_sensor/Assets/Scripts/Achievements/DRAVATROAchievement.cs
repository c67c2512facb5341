/*
 * Tracks one achievement: it loads its saved percentage from PlayerData, tests gameplay stats
 * against a threshold chosen by type, and on first unlock reports to the Rtm game service and
 * saves the percentage. Init should run before Unlock so that a saved nonzero percentage blocks
 * repeat unlocks.
 */
using UnityEngine;

public class DRAVATROAchievement
{
    public EACHIEVEMENTTYPE AchievementType;

    public EACHIEVEMENTINDEX AchievementIndex;

    public string ID;

    private string mPlayerDataKey;
    
    public float AchieveThreshold;

    private float mPercentage;
   

    public DRAVATROAchievement(string aID, EACHIEVEMENTINDEX aAchievementIndex, EACHIEVEMENTTYPE aAchievementType, float aAchieveThreshold)
    {
        ID = aID;

        mPercentage = 0;

        AchievementType = aAchievementType;

        AchieveThreshold = aAchieveThreshold;

        AchievementIndex = aAchievementIndex;

        // Drops the first 12 characters of the ID to form the PlayerData key; an ID shorter than
        // 12 characters makes Remove throw ArgumentOutOfRangeException.
        mPlayerDataKey = aID.Remove(0, 12);
    }

    RtmInterface GameServiceInterface
    {
        get { return NetworkUtils.Rtm; }
    }

    /// <summary>
    /// Succeeds only while the stored percentage is 0; passing 0 saves it but skips the service
    /// call and leaves the achievement unlockable.
    /// </summary>
    public bool Unlock(float aPercentage)
    {
        if (CheckForUnlock())
        {
            if (aPercentage>0)
            {
                GameServiceInterface.UnlockAchievement(ID, null);
            }
            

            DRAVATROSingletone<PlayerData>.Instance.SetAchievementPercentage(mPlayerDataKey, aPercentage);

            // Once this value is nonzero, later CheckForUnlock calls return false.
            mPercentage = aPercentage;

            return true;
        }

        return false;
    }

    public void Init()
    {
        
        mPercentage = DRAVATROSingletone<PlayerData>.Instance.GetAchievementPercentage(mPlayerDataKey);
    }

    public bool CheckForUnlock()
    {
        if (mPercentage == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Comparisons are strict: with threshold 5, an overtake count of 5 fails and 6 passes; types
    /// other than the three listed return false.
    /// </summary>
    public bool CheckAchievement(int overtake, float instantSpeed, float meters, float numOfCheckPointPassedWithoutCollision)
    {
        if (AchievementType == EACHIEVEMENTTYPE.eOVERTAKE)
        {
            if (overtake > AchieveThreshold)
            {
                return true;
            }
        }
        else if (AchievementType == EACHIEVEMENTTYPE.eSPEED)
        {
            if (instantSpeed > AchieveThreshold)
            {
                return true;
            }
        }
        else if (AchievementType == EACHIEVEMENTTYPE.eMETERS)
        {
            if (meters > AchieveThreshold)
            {
                return true;
            }
        }
        
        return false;
    }
}
