/*
 * Adapts the Chartboost SDK to the shared ads interface, using the default location for both
 * interstitials and rewarded videos. The load methods ask the SDK to cache an ad and set a
 * requested flag that stops repeated cache calls. The SDK callbacks subscribed in Start clear that
 * flag and report the result: interstitials go to the single stored callback, and rewarded videos
 * go to the base-class load event. A rewarded video is reported as watched or not when it is
 * dismissed. Whether it counts as watched depends on a completion callback and on a displayed flag
 * that is set shortly after the video is shown.
 */
using UnityEngine;
using System;
using ChartboostSDK;

public class DRAVATROChartboost : DRAVATROAdsInterface
{
    #region AdsInterface
    public override void LoadInterstitialAd(Action<bool> onLoad)
    {
        // The callback is replaced before the early returns, so a later call takes over a pending
        // request's result. If an ad is already cached, the callback is not invoked at all.
        mOnInterstitialLoadAction = onLoad;

        // The flag is set below and cleared in didCacheInterstitial, didFailToLoadInterstitial and
        // didDismissInterstitial.
        if (mInterstisialsAdRequested)
        {
            return;
        }

        if (IsInterstialAdReady())
        {
            return;
        }

        // Auto-caching is turned off in Start, so this call is the only way an interstitial gets
        // cached.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        mInterstisialsAdRequested = true;
    }

    public override void ShowInterstitialAd()
    {
        if (IsInterstialAdReady())
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }

    public override bool IsInterstialAdReady()
    {
        return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default);
    }

    /// <summary>
    /// A second call while a request is pending only logs and returns. The result arrives through
    /// OnRewardedVideoLoadEvent from didCacheRewardedVideo or didFailToLoadRewardedVideo.
    /// </summary>
    public override void LoadRewardedVideoAd()
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts Try To Load Video");
        if (mRewardedVideoAdRequested)
        {
            DRAVATROUtils.Instance.Log("DRAVATROChartboosts Try To Load Video Already Requested");
            return;
        }

        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
        mRewardedVideoAdRequested = true;
    }

    public override void ShowRewardedVideoAd()
    {
        if (IsRewardedVideoAdReady())
        {
            DRAVATROUtils.Instance.Log("DRAVATROChartboosts Showing Video");
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
            // The displayed flag is set 0.5 after the show call rather than at once. A dismissal
            // that arrives before then raises no watched event, and didDismissRewardedVideo clears
            // the flag either way.
            new DelayedInvoke(this,  0.5f, () =>
            {
                mReardedVideoDisplayed = true;
            });
        }
    }

    public override bool IsRewardedVideoAdReady()
    {
        return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default);
    }
    #endregion

    #region Public Functions

    /// <summary>
    /// Returns an existing component from the scene if there is one. Otherwise it creates a new
    /// GameObject named after the type, whose Start then subscribes the SDK callbacks.
    /// </summary>
    public static DRAVATROChartboost Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DRAVATROChartboost)) as DRAVATROChartboost;
                if (mInstance == null)
                {
                    mInstance = new GameObject().AddComponent<DRAVATROChartboost>();
                    mInstance.gameObject.name = mInstance.GetType().Name;
                }
            }
            return mInstance;
        }
    }
    #endregion

    #region IOSNativeSKProducts

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        // With auto-caching off, the SDK caches only through the cacheInterstitial and
        // cacheRewardedVideo calls in the load methods.
        ChartboostSDK.Chartboost.setAutoCacheAds(false);

        SubscribeEvents();
    }

    void SubscribeEvents()
    {
        ChartboostSDK.Chartboost.didInitialize += didInitialize;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    void ClearEvents()
    {
        ChartboostSDK.Chartboost.didInitialize -= didInitialize;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    void didInitialize(bool status)
    {
        DRAVATROUtils.Instance.Log(string.Format("DRAVATROChartboosts.didInitialize: {0}", status));
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        DRAVATROUtils.Instance.Log(string.Format("DRAVATROChartboosts.didFailToLoadInterstitial: {0} at location {1}", error, location));
        // Clearing the flag lets the next LoadInterstitialAd issue a new cache request.
        mInterstisialsAdRequested = false;
        if (mOnInterstitialLoadAction != null)
        {
            mOnInterstitialLoadAction.Invoke(false);
        }
    }

    void didCacheInterstitial(CBLocation location)
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didCacheInterstitial: " + location);
        mInterstisialsAdRequested = false;
        if (mOnInterstitialLoadAction != null)
        {
            mOnInterstitialLoadAction.Invoke(true);
        }
        
    }

    void didDismissInterstitial(CBLocation location)
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didDismissInterstitial: " + location);
        // Dismissal also clears the requested flag, so a load after a shown ad is not blocked.
        mInterstisialsAdRequested = false;
    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        DRAVATROUtils.Instance.Log(string.Format("DRAVATROChartboosts.didFailToLoadRewardedVideo: {0} at location {1}", error, location));
        // The load failure is passed to subscribers as false through the base-class event.
        mRewardedVideoAdRequested = false;
        ThrowOnRewardedVideoLoadEvent(false);
    }

    void didCacheRewardedVideo(CBLocation location)
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didCacheRewardedVideo: " + location);
        mRewardedVideoAdRequested = false;
        ThrowOnRewardedVideoLoadEvent(true);
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didDisplayRewardedVideo: " + location);
        mReardedVideoDisplayed = true;
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didDismissRewardedVideo: " + location);
        
        // Only a dismissal after the delayed flag from ShowRewardedVideoAd reports a result. The
        // result is true if didCompleteRewardedVideo fired since the last true report, and false
        // otherwise.
        if (mReardedVideoDisplayed)
        { 
            DRAVATROUtils.Instance.Log("DRAVATROChartboosts.didDismissRewardedVideo after displayerd: " + location);
            if (mRewardedVideoWatched)
            {
                // The watched flag is cleared only in this branch, so a completed video is
                // reported as watched once.
                mRewardedVideoWatched = false;
                ThrowOnRewardedVideoWatchedEvent(true);
            }
            else
            {
                ThrowOnRewardedVideoWatchedEvent(false);
            }
        }
        
        mReardedVideoDisplayed = false;
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        DRAVATROUtils.Instance.Log(string.Format("DRAVATROChartboosts.didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
        // The reward amount is only logged, and the result is raised later, on dismissal.
        mRewardedVideoWatched = true;
    }

    #endregion

    #region Members
    static private DRAVATROChartboost mInstance = null;
    /// <summary>
    /// Holds the callback from the most recent LoadInterstitialAd, including null, and it is
    /// invoked on each later cache or failure callback.
    /// </summary>
    Action<bool> mOnInterstitialLoadAction;
    private bool mInterstisialsAdRequested;
    private bool mRewardedVideoAdRequested;
    /// <summary>
    /// Set by the completion callback and read and cleared in didDismissRewardedVideo.
    /// </summary>
    private bool mRewardedVideoWatched;
    private bool mReardedVideoDisplayed;
    #endregion
} 
