/*
 * Wraps the Unity Ads SDK as a rewarded-video-only network behind DRAVATROAdsInterface.
 * Interstitials always report unavailable, loading only logs, and readiness comes straight from
 * Advertisement.IsReady. With no load callback used here, Update polls readiness and raises the
 * load event periodically, and HandleShowResult turns each show result into a watched event.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class DRAVATROUnityAds : DRAVATROAdsInterface
{
    static DRAVATROUnityAds mInstance = null;

    int mPollingFrameCnt = 0;

    public override void LoadInterstitialAd(Action<bool> onLoad)
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss LoadInterstitialAd");
        // Interstitials are unsupported, so the caller is told at once that loading failed.
        if (onLoad != null)
            onLoad(false);
    }
    public override void ShowInterstitialAd()
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss ShowInterstitialAd");
    }
    public override bool IsInterstialAdReady()
    {
        return false;
    }

    /// <summary>
    /// Lazily finds an existing component in the scene, or else creates a GameObject named after
    /// the type. Start then keeps that object across scene loads.
    /// </summary>
    public static DRAVATROUnityAds Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType(typeof(DRAVATROUnityAds)) as DRAVATROUnityAds;
                if (mInstance == null)
                {
                    mInstance = new GameObject().AddComponent<DRAVATROUnityAds>();
                    mInstance.gameObject.name = mInstance.GetType().Name;
                }
            }
            return mInstance;
        }
    }
    void Start()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
    void Update()
    {
        mPollingFrameCnt++;
        // Fires on the 201st frame and then every 201 frames, reporting current readiness even
        // when it has not changed.
        if(mPollingFrameCnt > 200)
        {
            mPollingFrameCnt = 0;
            ThrowOnRewardedVideoLoadEvent(IsRewardedVideoAdReady());
        }
    }
    public override void LoadRewardedVideoAd()
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss LoadRewardedVideoAd");
    }
    public override void ShowRewardedVideoAd()
    {
        // Does nothing when no ad is ready, so no watched event is raised for that call.
        if (IsRewardedVideoAdReady())
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss Showing Video");
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady();
    }
    void HandleShowResult(ShowResult result)
    {
        // Only Finished reports true; Skipped and Failed both report false.
        if (result == ShowResult.Finished)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss Video completed - Offer a reward to the player");

            ThrowOnRewardedVideoWatchedEvent(true);
        }
        else if (result == ShowResult.Skipped)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss Video was skipped - Do NOT reward the player");
            ThrowOnRewardedVideoWatchedEvent(false);
        }
        else if (result == ShowResult.Failed)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("UnityAdss Video failed to show");
            ThrowOnRewardedVideoWatchedEvent(false);

        }
    }
}
