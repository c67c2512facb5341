/*
 * Chooses which ad network to try first for interstitials, preloads from it, and shows an
 * interstitial when enough time has passed since the last one. LoadInterstitial rebuilds a
 * two-entry priority list, Admob and Chartboost, and ShowInterstitial walks it. Both methods do
 * nothing until Awake has created the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DRAVATROInterstitialAdManager : DRAVATROSingleManager<DRAVATROInterstitialAdManager>
{
    #region Init
    private void Awake()
    {
        AdsServiceList = new List<DRAVATROAdsInterface>();
        // mInitiated guards the public methods, because AdsServiceList is null before Awake runs.
        mInitiated = true;
    }
    #endregion

    #region Public
    public void LoadInterstitial()
    {
        if (!mInitiated)
        {
            return;
        }

        // The list is rebuilt on every call, so the order is drawn again each time.
        if (AdsServiceList.Count > 0)
        {
            AdsServiceList.Clear();
        }

        DRAVATROUtils.Instance.Log("RewardedVideos : " + RemoteConfig.Instance.AdmobInterstitial);
        DRAVATROUtils.Instance.Log("RewardedVideos : " + RemoteConfig.Instance.ChartboostInterstitial);

        // Range(0, 100) returns an integer from 0 to 99, so the value acts as a percentage. For
        // example, 70 puts Admob first for rolls 0–69, which is 70 of 100. A value of 0 never puts
        // Admob first, and 100 or more always does.
        if (UnityEngine.Random.Range(0, 100) < RemoteConfig.Instance.AdmobInterstitial)
        {
            AdsServiceList.Add(DRAVATROAdmob.Instance);
            AdsServiceList.Add(DRAVATROChartboost.Instance);
        }
        else
        {
            AdsServiceList.Add(DRAVATROChartboost.Instance);
            AdsServiceList.Add(DRAVATROAdmob.Instance);
        }

        AdsServiceList[0].LoadInterstitialAd(null);
        // The second network is asked to load only if the first still has no ready interstitial
        // when the delay of 5 ends.
        new DelayedInvoke( this, 5, () =>
        {
            if (!AdsServiceList[0].IsInterstialAdReady())
            {
                AdsServiceList[1].LoadInterstitialAd(null);
            }
        });
    }

    public void ShowInterstitial()
    {
        if (!mInitiated)
        {
            return;
        }

        // A value of -1 means no interstitial has been shown yet, so the elapsed time since
        // startup is compared instead. For example, with a period of 60 and a last show at 100,
        // nothing is shown at 150 (50 elapsed), but an ad is shown at 161.
        if (Config.Game.Ads.LastInterstitialShownTime == -1.0f && Time.realtimeSinceStartup > RemoteConfig.Instance.ShowAdsTimePeriod ||
           Config.Game.Ads.LastInterstitialShownTime != -1.0f && Time.realtimeSinceStartup - Config.Game.Ads.LastInterstitialShownTime > RemoteConfig.Instance.ShowAdsTimePeriod)
        {
            bool found = false;
            for (int i = 0; i < AdsServiceList.Count; ++i)
            {
                if (AdsServiceList[ i ].IsInterstialAdReady())
                {
                    Config.Game.Ads.LastInterstitialShownTime = Time.realtimeSinceStartup;
                    AdsServiceList[ i ].ShowInterstitialAd();
                    found = true;
                    i = AdsServiceList.Count;
                    break;
                }
            }

            // If no network had an ad ready, every network is asked to load one. The captured
            // found flag is shared by all the callbacks, so only the first successful load is
            // shown.
            if (!found)
            {

                for (int i = 0; i < AdsServiceList.Count; ++i)
                {
                    DRAVATROAdsInterface service = AdsServiceList[i];
                    service.LoadInterstitialAd((ok) =>
                    {
                        if (ok && !found)
                        {
                            found = true;
                            Config.Game.Ads.LastInterstitialShownTime = Time.realtimeSinceStartup;
                            service.ShowInterstitialAd();
                            i = AdsServiceList.Count;
                        }
                    });
                }
                
            }
        }
    }
    #endregion

    #region Members
    List<DRAVATROAdsInterface> AdsServiceList;
    bool mInitiated = false;
    #endregion
}
