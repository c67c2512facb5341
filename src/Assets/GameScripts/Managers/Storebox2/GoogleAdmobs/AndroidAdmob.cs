/*
 * Fills the Admob base-class fields with app, banner, interstitial and rewarded-video IDs from the
 * AdmobGoogle string keys, read during base initialization.
 */
using UnityEngine;

public class AndroidAdmob : DRAVATROAdmob
{
    #region DRAVATRO
    protected override void RetreiveAdUnitIDs()
    {
        mAppID = DRAVATROStringKeys.Instance.AdmobGoogleAppID;
        mBannerID = DRAVATROStringKeys.Instance.AdmobGoogleBannerID;
        mInterstitialID = DRAVATROStringKeys.Instance.AdmobGoogleInterstitialID;
        mRewardedVidoeID = DRAVATROStringKeys.Instance.AdmobGoogleRewardedVidoeID;
    }
    #endregion
}
