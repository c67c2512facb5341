/*
 * Abstract MonoBehaviour base that each ad network implements with load, show and readiness checks
 * for interstitials and rewarded videos. Rewarded-video results are delivered through two events
 * rather than callbacks.
 */
using UnityEngine;
using System;

public abstract class DRAVATROAdsInterface : MonoBehaviour
{
    #region OverrideFunctions
    public abstract void LoadInterstitialAd(Action<bool> onLoad);
    public abstract void ShowInterstitialAd();
    public abstract bool IsInterstialAdReady();

    public abstract void LoadRewardedVideoAd();
    public abstract void ShowRewardedVideoAd();
    public abstract bool IsRewardedVideoAdReady();
    #endregion

    #region Events
    public event Action<bool> OnRewardedVideoLoadEvent;
    public event Action<bool> OnRewardedVideoWatchedEvent;
    #endregion

    #region ProtectedFunctions
    /// <summary>
    /// C# allows an event to be invoked only inside its declaring class, so subclasses raise both
    /// events through these helpers.
    /// </summary>
    protected void ThrowOnRewardedVideoLoadEvent(bool success)
    {
        if (OnRewardedVideoLoadEvent != null)
        {
            OnRewardedVideoLoadEvent(success);
        }
    }

    protected void ThrowOnRewardedVideoWatchedEvent(bool success)
    {
        if (OnRewardedVideoWatchedEvent != null)
        {
            OnRewardedVideoWatchedEvent(success);
        }
    }
    #endregion
}
