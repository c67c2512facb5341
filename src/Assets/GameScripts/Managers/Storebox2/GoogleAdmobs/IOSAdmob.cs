/*
 * Fills the Admob base-class fields with app, banner, interstitial and rewarded-video IDs from the
 * AdmobIOS string keys, read during initialization.
 */
using UnityEngine;

public class IOSAdmob : DRAVATROAdmob
{
    #region DRAVATRO
    protected override void RetreiveAdUnitIDs()
    {
        mAppID = DRAVATROStringKeys.Instance.AdmobIOSAppID;
        mBannerID = DRAVATROStringKeys.Instance.AdmobIOSBannerID;
        mInterstitialID = DRAVATROStringKeys.Instance.AdmobIOSInterstitialID;
        mRewardedVidoeID = DRAVATROStringKeys.Instance.AdmobIOSRewardedVidoeID;
    }
    #endregion
}
