/*
 * Picks a weighted random order of three ad networks each time rewarded video is (re)loaded, loads
 * them as a timed waterfall, and relays their load and watch results to game code. Start
 * subscribes to all three networks and then waits for RemoteConfig, whose weights drive the order.
 * Until that callback runs, every public method is a no-op. ShowVideo keeps one caller callback.
 * OnVideoWatched starts the next load and then invokes that callback once and clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DRAVATRORewardedVideoManager : DRAVATROSingleManager<DRAVATRORewardedVideoManager>
{

    public event Action OnVideoReadyEvent;
    public event Action OnVideoWatchedEvent;

    void Start()
    {
        AdsServiceList = new List<DRAVATROAdsInterface>();

        
        DRAVATROAdmob.Instance.OnRewardedVideoLoadEvent += OnVideoLoaded;
        DRAVATROChartboost.Instance.OnRewardedVideoLoadEvent += OnVideoLoaded;
        DRAVATROUnityAds.Instance.OnRewardedVideoLoadEvent += OnVideoLoaded;
        
        DRAVATROAdmob.Instance.OnRewardedVideoWatchedEvent += OnVideoWatched;
        DRAVATROChartboost.Instance.OnRewardedVideoWatchedEvent +=OnVideoWatched;
        DRAVATROUnityAds.Instance.OnRewardedVideoWatchedEvent += OnVideoWatched;
        
        // The callback sets mInitiated and starts the first load whether or not retrieval
        // succeeded, since ok is never read.
        DRAVATROSingleManager<RemoteConfig>.Instance.Retreive((ok) =>
        {
            mInitiated = true;
            LoadVideo();
        }, 15f);
    }

    void OnDestroy()
    {
        if (!mInitiated)
            return;
        DRAVATROAdmob.Instance.OnRewardedVideoLoadEvent -= OnVideoLoaded;
        DRAVATROChartboost.Instance.OnRewardedVideoLoadEvent -= OnVideoLoaded;
        DRAVATROUnityAds.Instance.OnRewardedVideoLoadEvent -= OnVideoLoaded;
        
        DRAVATROAdmob.Instance.OnRewardedVideoWatchedEvent -= OnVideoWatched;
        DRAVATROChartboost.Instance.OnRewardedVideoWatchedEvent -= OnVideoWatched;
        DRAVATROUnityAds.Instance.OnRewardedVideoWatchedEvent -= OnVideoWatched;
    }

    /// <summary>
    /// Caller callback from the latest ShowVideo. Each call replaces it, and it is cleared after
    /// one watch result.
    /// </summary>
    Action<bool> mVideoWathced;

    /// <summary>
    /// Network order for the current load cycle. Every LoadVideo rebuilds it, and after the first
    /// LoadVideo it always holds three entries.
    /// </summary>
    List<DRAVATROAdsInterface> AdsServiceList;

    bool mInitiated;

    public void LoadVideo()
    {
        if (!mInitiated)
            return;

        if(AdsServiceList.Count > 0)
        {
            AdsServiceList.Clear();
        }
        // Random.Range with ints excludes 100, so rnd is 0–99 and the config values act as
        // percentages. With AdmobRewarded 50 and ChartboostRewarded 30, 0–49 puts Admob first,
        // 50–79 puts Chartboost first, and 80–99 puts UnityAds first.
        int rnd = UnityEngine.Random.Range(0, 100);
        if (rnd < DRAVATROSingleManager<RemoteConfig>.Instance.AdmobRewarded)
        {
            AdsServiceList.Add(DRAVATROAdmob.Instance);
            AdsServiceList.Add(DRAVATROUnityAds.Instance);
            AdsServiceList.Add(DRAVATROChartboost.Instance);
        }
        else if (rnd < (DRAVATROSingleManager<RemoteConfig>.Instance.AdmobRewarded + DRAVATROSingleManager<RemoteConfig>.Instance.ChartboostRewarded))
        {
            AdsServiceList.Add(DRAVATROChartboost.Instance);
            AdsServiceList.Add(DRAVATROUnityAds.Instance);
            AdsServiceList.Add(DRAVATROAdmob.Instance);
        }
        else
        {
            AdsServiceList.Add(DRAVATROUnityAds.Instance);
            AdsServiceList.Add(DRAVATROChartboost.Instance);
            AdsServiceList.Add(DRAVATROAdmob.Instance);
        }

        // Only the first network loads now. After a DelayedInvoke delay of 5 the second is loaded
        // only if the first is not ready, and after another 5 the third is loaded only if the
        // second is not.
        AdsServiceList[0].LoadRewardedVideoAd();
        new DelayedInvoke(this, 5, () =>
        {
            if (!AdsServiceList[0].IsRewardedVideoAdReady())
            {
                AdsServiceList[1].LoadRewardedVideoAd();
                new DelayedInvoke(this, 5, () =>
                {
                    if (!AdsServiceList[1].IsRewardedVideoAdReady())
                    {
                        AdsServiceList[2].LoadRewardedVideoAd();
                    }
                });
            }
        });
        
    }
    /// <summary>
    /// Shows the first ready network in list order. If none is ready, nothing is shown and the
    /// callback stays stored until the next watch result.
    /// </summary>
    public void ShowVideo(Action<bool> watched = null)
    {
        if (!mInitiated)
            return;
        mVideoWathced = watched;
        for (int i = 0; i < AdsServiceList.Count; i++)
        {
            if (AdsServiceList[i].IsRewardedVideoAdReady())
            {
                AdsServiceList[i].ShowRewardedVideoAd();
                i = AdsServiceList.Count;
                break;
            }
        }
    }
    public bool IsVideoAvaliable()
    {
        if (!mInitiated)
            return false;
        // Checks all three networks directly, so it can return true even when the ready network is
        // last in AdsServiceList.
        return DRAVATROUnityAds.Instance.IsRewardedVideoAdReady() || DRAVATROChartboost.Instance.IsRewardedVideoAdReady() || DRAVATROAdmob.Instance.IsRewardedVideoAdReady();
    }

    /// <summary>
    /// Only successful loads are forwarded; a false result is dropped.
    /// </summary>
    void OnVideoLoaded(bool loaded)
    {
        if (loaded)
        {
            if (OnVideoReadyEvent != null)
            {
                OnVideoReadyEvent();
            }
        }
    }
    void OnVideoWatched(bool wathced)
    {
        // Reloading first reshuffles the order and starts the next waterfall before any listener
        // runs. The caller callback then gets the same flag, so a skipped video still reaches it
        // as false.
        LoadVideo();

        if (wathced)
        {
            if (OnVideoWatchedEvent != null)
            {
                OnVideoWatchedEvent();
            }
        }
        if(mVideoWathced != null)
        {
            mVideoWathced(wathced);
        }
        mVideoWathced = null;
    }

}
