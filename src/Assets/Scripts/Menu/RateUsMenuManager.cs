using System;
using UnityEngine;
using Config;

public class RateUsMenuManager : MonoBehaviour
{
    public event Action OnClosedEvent;

    public UIWidget MenuRoot;
    public UIWidget FilterSprite;
    public Transform SoundController;
    
    private PositionAnimatedEnable mRootWidgetAnimEn;
    private FadeAnimatedEnable mFilterSpriteAnimEn;
    private IMenuSoundInterface mSound;

    private bool mOpened;
    private float mTransititionTime = 0.1f;

    private void Start()
    {
        if (SoundController != null)
        {
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
        }

        mRootWidgetAnimEn = new PositionAnimatedEnable(MenuRoot, new Vector3(0, UIRootUtils.RootCoordinates(MenuRoot.transform.position).y + UIRootUtils.Height / 2f + MenuRoot.height / 2 + 20, 0));
        mFilterSpriteAnimEn = new FadeAnimatedEnable(FilterSprite, 0);

        HideWidget(0, 0);
    }

    public void OnCloseButtonClicked()
    {
        DRAVATROSingletone<PlayerData>.Instance.RateUsStatus = 1;
        
        FadeOutUI(mTransititionTime, 0, null);
        PlayButtonSound();
    }

    public void OnNeverButtonClicked()
    {
        PlayButtonSound();

        HideWidget(mTransititionTime, 0.0f, () =>
        {
            DRAVATROSingletone<PlayerData>.Instance.RateUsStatus = -1;
        });
    }

    public void OnRateButtonClicked()
    {
        PlayButtonSound();

        HideWidget(mTransititionTime, 0.0f, () =>
        {
#if UNITY_ANDROID
            Application.OpenURL(DRAVATROSingleManager<DRAVATROStringKeys>.Instance.RacingLimitsAndroidLink);
#elif UNITY_IPHONE
            Application.OpenURL(DRAVATROSingleManager<DRAVATROStringKeys>.Instance.RacingLimitsIOSLink);
#endif
            DRAVATROSingletone<PlayerData>.Instance.RateUsStatus = -1;
        });
    }
    public void OnLaterButtonClicked()
    {
        PlayButtonSound();

        HideWidget(mTransititionTime, 0, () =>
        {
            DRAVATROSingletone<PlayerData>.Instance.RateUsStatus = 1;
        });
    }
    public void FadeInUI(float time, float delay, Action onComplete)
    {
        mTransititionTime = time;
        ShowWidget(time, delay, () =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }
    public void FadeOutUI(float time, float delay, Action onComplete)
    {
        HideWidget(time, delay, () =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    public bool IsOpen()
    {
        return this.mOpened;
    }

    public bool IsRateUsEnabled()
    {
        return DRAVATROSingletone<PlayerData>.Instance.RateUsStatus >= 0 &&
            DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfGamesPlayed > 10 &&
            DRAVATROSingleManager<RemoteConfig>.Instance.RateUsEnabled;
    }

    public void WarnForRateUs()
    {
        if (DRAVATROSingletone<PlayerData>.Instance.RateUsStatus == 0)
        {
            if (this.IsRateUsEnabled())
            {
                this.FadeInUI(MenuManager.Config.MenuTranstitionTime, 1, null);
            }
        }
        else if (DRAVATROSingletone<PlayerData>.Instance.RateUsStatus == 1)
        {
            if (this.IsRateUsEnabled())
            {
                if (DRAVATROSingletone<PlayerData>.Instance.LastRateUsWarnNumGamePlayed + 10 < DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfGamesPlayed)
                {
                    this.FadeInUI(MenuManager.Config.MenuTranstitionTime, 1, null);
                }
            }
        }
    }
    private void HideWidget(float duration, float delay, Action onComplete = null)
    {
        mFilterSpriteAnimEn.Hide(duration, delay);

        mRootWidgetAnimEn.Hide(duration, delay, () => 
        {
            this.mOpened = false;
            if (onComplete != null)
            {
                onComplete();
            }
            if (this.OnClosedEvent != null)
            {
                this.OnClosedEvent();
            }
        }, mEaseType: UITools.AnimateHideEaseType, mInvokeOnlyOnce: true);
    }
    
    private void ShowWidget(float duration, float delay, Action onComplete = null)
    {
        mRootWidgetAnimEn.Show(duration, delay, () =>
        {
            DRAVATROSingletone<PlayerData>.Instance.LastRateUsWarnNumGamePlayed = DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfGamesPlayed;
            if (onComplete != null)
            {
                onComplete();
            }
        }, mEaseType: UITools.AnimateShowEaseType, mInvokeOnlyOnce: true);
        mFilterSpriteAnimEn.Show(duration, delay);
        this.mOpened = true;
    }


    
    private void PlayButtonSound()
    {
        if (mSound != null)
        {
            mSound.PlayButtonSound();
        }
    }
}
