using System;
using UnityEngine;
using GoogleMobileAds.Api;

public abstract class DRAVATROAdmob : DRAVATROAdsInterface
{
  
    #region DRAVATROAdsInterface
    public override void LoadInterstitialAd(Action<bool> onLoad)
    {
        mOnInterstitialLoadAction = onLoad;

        if (mInterstisialsAdRequested)
        {
            return;
        }

        if (mInterstitialAD != null && mInterstitialAD.IsLoaded())
        {
            return;
        }

        mInterstitialAD = new InterstitialAd(mInterstitialID);
        mInterstitialAD.OnAdLoaded += OnInterstisialsLoaded;
        mInterstitialAD.OnAdOpening += OnInterstisialsOpened;
        mInterstitialAD.OnAdFailedToLoad += OnInterstisialsLoadFailed;
        mInterstitialAD.OnAdClosed += OnResetInterstitial;

        AdRequest request = new AdRequest.Builder()
           .AddKeyword("game")
           .SetGender(Gender.Male)
           .SetBirthday(new DateTime(1989, 4, 18))
           .TagForChildDirectedTreatment(false)
           .AddExtra("color_bg", "9B30FF")
           .Build();

        mInterstitialAD.LoadAd(request);
        mInterstisialsAdRequested = true;
    }

    public override void ShowInterstitialAd()
    {
        if (mInterstitialAD != null && mInterstitialAD.IsLoaded())
        {
            mInterstitialAD.Show();
        }
    }

    public override bool IsInterstialAdReady()
    {
        if (mInterstitialAD == null)
        {
            return false;
        }

        return mInterstitialAD.IsLoaded();
    }

    public override void LoadRewardedVideoAd()
    {
        DRAVATROUtils.Instance.Log("DRAVATROAdmob Try To Load Video");
        if (mRewardedVideoAdRequested)
        {
            DRAVATROUtils.Instance.Log("DRAVATROAdmob Try To Load Video Already Requested");
            return;
        }

        AdRequest request = new AdRequest.Builder()
        .AddKeyword("game")
        .SetGender(Gender.Male)
        .SetBirthday(new DateTime(1989, 4, 18))
        .TagForChildDirectedTreatment(false)
        .AddExtra("color_bg", "9B30FF")
        .Build();


        mRewardBasedVideoAd.LoadAd(request, mRewardedVidoeID);
        mRewardedVideoAdRequested = true;
    }

    public override void ShowRewardedVideoAd()
    {
        if (mRewardBasedVideoAd != null)
        {
            DRAVATROUtils.Instance.Log("DRAVATROAdmob Try To Show Video");
            if (mRewardBasedVideoAd.IsLoaded())
            {
                DRAVATROUtils.Instance.Log("DRAVATROAdmob Try To Show Video Video Loaded");
                mRewardedVideoWatched = false;
                mRewardedVideoClosed = false;
                mRewardBasedVideoAd.Show();
            }
        }
    }

    public override bool IsRewardedVideoAdReady()
    {
        return mRewardBasedVideoAd.IsLoaded();
    }
    #endregion
  
    #region Public Static Functions
    public static DRAVATROAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DRAVATROAdmob)) as DRAVATROAdmob;
                if (mInstance == null)
                {
#if UNITY_IOS
                    mInstance = new GameObject().AddComponent<IOSAdmob>();
#else
                    mInstance = new GameObject().AddComponent<AndroidAdmob>();
#endif
                    mInstance.gameObject.name = mInstance.GetType().Name;
                }
                mInstance.Initialize();
                mInitialized = true;
            }
            return mInstance;
        }
    }
    #endregion
  
    #region DRAVATROSingletone
    void Initialize()
    {
        if (mInitialized)
        {
            return;
        }

        DontDestroyOnLoad(gameObject);
        RetreiveAdUnitIDs();
        OnPostInitialize();
    }

    protected abstract void RetreiveAdUnitIDs();

    protected void OnPostInitialize()
    {
        MobileAds.Initialize(mAppID);
        mBannerView = new BannerView(mBannerID, AdSize.Banner, AdPosition.Top);
        mRewardBasedVideoAd = RewardBasedVideoAd.Instance;
        mRewardBasedVideoAd.OnAdLoaded += OnRewardVideoLoaded;
        mRewardBasedVideoAd.OnAdRewarded += OnRewardVideoWathced;
        mRewardBasedVideoAd.OnAdClosed += OnRewardVideoClosed;
        mRewardBasedVideoAd.OnAdFailedToLoad += OnRewardVideoFailedToLoaded;
    }
    #endregion
  
    #region Public Functions
    public void ShowBanner()
    {
        if (mBannerView == null)
        {
            mBannerView = new BannerView(mBannerID, AdSize.Banner, AdPosition.Top);
        }

        mBannerView.OnAdLoaded += OnBannerAdLoaded;

        AdRequest request = new AdRequest.Builder()
           .AddKeyword("game")
           .SetGender(Gender.Male)
           .SetBirthday(new DateTime(1989, 1, 1))
           .TagForChildDirectedTreatment(false)
           .AddExtra("color_bg", "9B30FF")
           .Build();

        mBannerView.LoadAd(request);
    }

    public void HideBanner()
    {
        if (mBannerView != null)
        {
            mBannerView.OnAdLoaded -= OnBannerAdLoaded;
            mBannerView.Hide();
        }
    }

    public void DestroyBanner()
    {
        HideBanner();

        if (mBannerView != null)
        {
            mBannerView.Destroy();
            mBannerView = null;
        }
    }
    #endregion
  
    #region Admob CallBack
    //Banner
    protected void OnBannerAdLoaded(object sender, EventArgs args)
    {
        mBannerView.OnAdLoaded -= OnBannerAdLoaded;
        mBannerView.Show();
    }

    //Interstitial
    protected void OnInterstisialsLoaded(object sender, EventArgs args)
    {
        mInterstisialsAdRequested = false;

        if (mOnInterstitialLoadAction != null)
        {
            mOnInterstitialLoadAction(true);
        }

        mOnInterstitialLoadAction = null;
    }

    protected void OnInterstisialsLoadFailed(object sender, EventArgs args)
    {
        Action<bool> onLoad = mOnInterstitialLoadAction;
        OnResetInterstitial(sender, args);

        if (onLoad != null)
        {
            onLoad(false);
        }

        mOnInterstitialLoadAction = null;
    }

    protected void OnInterstisialsOpened(object sender, EventArgs args)
    {
        mInterstisialsAdRequested = false;
        mOnInterstitialLoadAction = null;
    }

    protected void OnResetInterstitial(object sender, EventArgs args)
    {
        mInterstisialsAdRequested = false;
        mInterstitialAD.OnAdLoaded -= OnInterstisialsLoaded;
        mInterstitialAD.OnAdOpening -= OnInterstisialsOpened;
        mInterstitialAD.OnAdFailedToLoad -= OnInterstisialsLoadFailed;
        mInterstitialAD.OnAdClosed -= OnResetInterstitial;
        mInterstitialAD.Destroy();
        mInterstitialAD = null;
        mOnInterstitialLoadAction = null;
    }
    //RewardedVideo
    protected void OnRewardVideoLoaded(object sender, EventArgs args)
    {
        DRAVATROUtils.Instance.Log("DRAVATROAdmob OnRewardVideoLoaded");

        mRewardedVideoAdRequested = false;
        mRewardedVideoWatched = false;

        ThrowOnRewardedVideoLoadEvent(true);
    }
    protected void OnRewardVideoFailedToLoaded(object sender, EventArgs args)
    {
        DRAVATROUtils.Instance.Log("DRAVATROAdmob OnRewardVideoFailedToLoaded");

        mRewardedVideoAdRequested = false;
        mRewardedVideoWatched = false;

        ThrowOnRewardedVideoLoadEvent(false);
    }

    protected void OnRewardVideoWathced(object sender, EventArgs args)
    {
        DRAVATROUtils.Instance.Log("DRAVATROAdmob OnRewardVideoWathced");

        mRewardedVideoAdRequested = false;
        mRewardedVideoWatched = true;
    }

    protected void OnRewardVideoClosed(object sender, EventArgs args)
    {
        DRAVATROUtils.Instance.Log("DRAVATROAdmob OnRewardVideoClosed");

        mRewardedVideoAdRequested = false;

        lock (threadLock)
        {
            mRewardedVideoClosed = true;
        }
    }
    private void Update()
    {
        lock (threadLock)
        {
            if (mRewardedVideoClosed)
            {
                mRewardedVideoClosed = false;

                if (mRewardedVideoWatched)
                {
                    mRewardedVideoWatched = false;
                    ThrowOnRewardedVideoWatchedEvent(true);
                }
                else
                {
                    ThrowOnRewardedVideoWatchedEvent(false);
                }
            }
        }
    }
    #endregion

    #region Members
    static private DRAVATROAdmob mInstance = null;
    private Action<bool> mOnInterstitialLoadAction;
    protected BannerView mBannerView;
    protected InterstitialAd mInterstitialAD;
    protected RewardBasedVideoAd mRewardBasedVideoAd;
    protected String mBannerID;
    protected String mAppID;
    protected String mInterstitialID;
    protected String mRewardedVidoeID;
    static private bool mInitialized = false;
    private bool mInterstisialsAdRequested;
    private bool mRewardedVideoAdRequested;
    private bool mRewardedVideoWatched;
    private bool mRewardedVideoClosed;
    private object threadLock = new object();
    #endregion
}
