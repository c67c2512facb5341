/*
 * Drives the in-race HUD and overlay menus: gauges, pause, game over, continue, extra life, buy
 * nitro, the cracked and blood screen effects, and the shared dim background. Start picks up the
 * optional menu sound interface and hands it to the sub-menus. It then builds one animator helper
 * per animated widget and hides everything instantly, so every later Show or Hide call relies on
 * Start having run first. Most public methods come in pairs: a short form that fills in Conf
 * timings and a full form that takes a duration and a delay. Several menus chain onto the
 * background fade's completion callback, so the backdrop always appears before the panel.
 */
using System;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Shared animation timings. MenuDelayTime is never assigned, so it stays 0 and every default
    /// delay is zero; MenuTranstitionTime gives 0.18 seconds per transition.
    /// </summary>
    private static class Conf
    {
        public static float MenuDelayTime;
        public static float MenuTranstitionTime = 0.18f;
    }

    public Transform SoundControllerObject;

    public GameObject ExterriorGauges;
    public GameObject InterriorGauges;

    public RPMMeterCircular ExterriorRPMMeter;
    public RPMMeterCircular InterriorRPMMeter;

    public UIControllerManager ControllerManager;

    public UIWidget LeftGauges;
    public UIWidget RightGauges;
    public UIWidget DownButtonsWidget;
    public UIWidget SelectorButtonWidget;
    public UIWidget N2OButtonWidget;

    public UIWidget FPSMeterWidget;

    /// <summary>
    /// Objects that SetAcceleration moves and scales each call; AcceleratedUIs2 gets the same
    /// treatment from SetAcceleration2.
    /// </summary>
    public GameObject[] AcceleratedUIs1;
    public GameObject[] AcceleratedUIs2;

    public enum EOvertakeDisplayType
    {
        eSHOW_POINTS = 1,
        eSHOW_SECONDS = 2,
    }

    public UIWidget TimeWidget;
    public UIWidget DistanceWidget;
    public UIWidget ScoreWidget;

    public StartTimer StartTimer;

    public UIWidget PauseMenu;
    public UIWidget AbandonRaceButton;
    public UIWidget BGSprite;
    public UITexture CrackedTexture;
    public UITexture BloodScreenTexture;
    public UILoadingScene LoadingScene;

    public UIGameOverManager mGameOverManager;
    public UIGameOverContinue mGameOverContinue;

    public UIExtraLife mExtraLifeMenu;

    public UIBuyNitro mButNitroMenu;

    public UIOvertake mOvertake;
    public UIOvertakeCombo mOvertakeCombo;

    public UICarrierMultiplayerGauge CarrierMultiGauge;
    public UILabel TimeLabel;
    public UILabel TimeLabelPF;

    public UIMultiplayerStartMenu MultiplayerStartMenu;

    private PositionAnimatedEnable mPauseMenuAnimatedEnable;
    private FadeAnimatedEnable mBGSpriteFadeAnimatedEnable;
    private FadeAnimatedEnable mCrackedTextureFadeAnimatedEnable;
    private FadeAnimatedEnable mBloodScreenTextureFadeAnimatedEnable;
    private PositionAnimatedEnable mLeftGaugesAE;
    private PositionAnimatedEnable mRightGaugesAE;
    private PositionAnimatedEnable mDownButtonsWidgetAE;
    private PositionAnimatedEnable mSelectorButtonWidgetAE;
    private PositionAnimatedEnable mN2OButtonWidgetAE;

    private IMenuSoundInterface mSound;

    /// <summary>
    /// Remembers whether the last HandleLastSecond call was inside the final-seconds window, so
    /// label colours change only when that state flips.
    /// </summary>
    private bool mChangeTimeLabelColorFlag;

    void Awake()
    {
    }

    void Start()
    {
        if ( SoundControllerObject != null )
        {
            // The sound interface stays null when SoundControllerObject is unset or has no such
            // component; the Play* helpers below check for that.
            mSound = SoundControllerObject.gameObject.GetComponent<IMenuSoundInterface>();

            if ( mGameOverManager != null )
            {
                mGameOverManager.SetSoundInterface( mSound );
            }
            if ( mExtraLifeMenu != null )
            {
                mExtraLifeMenu.SetSoundInterface( mSound );
            }
            if ( mButNitroMenu != null )
            {
                mButNitroMenu.SetSoundInterface( mSound );
            }
            if ( mGameOverContinue != null )
            {
                mGameOverContinue.SetSoundInterface( mSound );
            }
            if (MultiplayerStartMenu!=null)
            {
                MultiplayerStartMenu.SetSoundInterface(mSound);
            }
        }

        // The background and the two screen effects only fade, so they need no slide offset; they
        // use the default transition time and zero delay.
        mBGSpriteFadeAnimatedEnable = new FadeAnimatedEnable(BGSprite,
                                                             UIManager.Conf.MenuTranstitionTime,
                                                             UIManager.Conf.MenuDelayTime,
                                                             0);

        mCrackedTextureFadeAnimatedEnable = new FadeAnimatedEnable(CrackedTexture,

                                                                   UIManager.Conf.MenuTranstitionTime,
                                                                   UIManager.Conf.MenuDelayTime,
                                                                   0);
        mBloodScreenTextureFadeAnimatedEnable = new FadeAnimatedEnable(BloodScreenTexture,
                                                                       UIManager.Conf.MenuTranstitionTime,
                                                                       UIManager.Conf.MenuDelayTime,
                                                                       0);
        // The vertical distance is half the root height, minus the menu's distance from the
        // centre, plus half its own height, plus a 100-unit margin. Example: height 720, centre y
        // 0 and menu height 400 give -(360 - 0 + 200 + 100) = -660, which puts the whole menu past
        // the bottom edge.
        mPauseMenuAnimatedEnable = new PositionAnimatedEnable(PauseMenu,
                                                              new Vector3(0f,
                                                              -(UIRootUtils.Height / 2f - Mathf.Abs(UIRootUtils.RootCoordinates(PauseMenu.transform.position).y) + PauseMenu.height / 2 + 100f),
                                                              0));

        // Same idea horizontally, with a 20-unit margin. Example: width 1280, x -500 and gauge
        // width 200 give -(640 - 500 + 100) - 20 = -260.
        mLeftGaugesAE = new PositionAnimatedEnable(LeftGauges,
                                                   new Vector3(-(UIRootUtils.Width / 2f - Mathf.Abs(UIRootUtils.RootCoordinates(LeftGauges.transform.position).x) + LeftGauges.width / 2) - 20f,
                                                   0, 0));

        mRightGaugesAE = new PositionAnimatedEnable(RightGauges,
                                                    new Vector3(UIRootUtils.Width / 2f - Mathf.Abs(UIRootUtils.RootCoordinates(RightGauges.transform.position).x) + RightGauges.width / 2 + 20f,
                                                    0, 0));

        // This uses the signed y rather than its absolute value. Example: y -300, height 720 and
        // widget height 100 give -(-300 + 360 + 50) - 20 = -130.
        mDownButtonsWidgetAE = new PositionAnimatedEnable(DownButtonsWidget,
                                                          new Vector3(0, -(UIRootUtils.RootCoordinates(DownButtonsWidget.transform.position).y + UIRootUtils.Height / 2f + DownButtonsWidget.height / 2) - 20f,
                                                          0));

        mSelectorButtonWidgetAE = new PositionAnimatedEnable(SelectorButtonWidget,
                                                             new Vector3(-(UIRootUtils.RootCoordinates(SelectorButtonWidget.transform.position).x + UIRootUtils.Width / 2f + SelectorButtonWidget.width / 2) - 20f,
                                                             0, 0));

        mN2OButtonWidgetAE = new PositionAnimatedEnable(N2OButtonWidget,
                                                        new Vector3(UIRootUtils.RootCoordinates(N2OButtonWidget.transform.position).x + UIRootUtils.Width / 2f + N2OButtonWidget.width / 2 - 20f,
                                                        0, 0));

        // Hiding everything with zero duration and delay puts each widget into its hidden state at
        // once, so the first Show animates in from that state. hideBG true also clears the
        // backdrop.
        HidePauseMenu(0, 0, null, true);
        HideGameOverMenu(0, 0, null);
        HideGamePlayMenu(false, 0, 0, null);
        HideGameOverContinueMenu(0, 0, null);
        HideExtraLifeMenu(0, 0, null);

        MultiplayerStartMenu.Hide(0,0);

    }
    
    //Button Sounds
    public void PlayButtonSound()
    {
        if (mSound != null)
        {
            mSound.PlayButtonSound();
        }
    }

    private void PlayCashSound(float time)
    {
        if (mSound != null)
        {
            mSound.PlayCashSound(time);
        }
    }

    private void PlayGoldSound(float time)
    {
        if (mSound != null)
        {
            mSound.PlayGoldSound(time);
        }
    }

    /// <summary>
    /// The final-seconds state is "current below threshold". Example: with aLastSecond 5, a current
    /// of 4.2 turns the labels red once, later frames under 5 change nothing, and a value back at
    /// or above 5 turns them green.
    /// </summary>
    public void HandleLastSecond(float aLastSecond, float aCurrentSecond)
    {
        bool lCurrentChangeTimeLabelColorFlag = aCurrentSecond < aLastSecond;

        if (mSound != null)
        {
            // This runs on every call, so the looped tick sound can follow the flag and the
            // environment's current smooth sound level each frame.
            mSound.PlayLoopedTikTakSound(lCurrentChangeTimeLabelColorFlag, DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel());
        }

        if (lCurrentChangeTimeLabelColorFlag == true && mChangeTimeLabelColorFlag == false)
        {
            TimeLabel.color = Config.Menu.RedColor;
            TimeLabel.effectColor = Config.Menu.RedColor;
            TimeLabelPF.color = Config.Menu.RedColor;
            TimeLabelPF.effectColor = Config.Menu.RedColor;
        }
        else if (lCurrentChangeTimeLabelColorFlag == false && mChangeTimeLabelColorFlag == true)
        {
            TimeLabel.color = Config.Menu.GreenColor;
            TimeLabel.effectColor = Config.Menu.GreenColor;
            TimeLabelPF.color = Config.Menu.GreenColor;
            TimeLabelPF.effectColor = Config.Menu.GreenColor;
        }

        // Stored after the comparison so that the next call compares against this call's state.
        mChangeTimeLabelColorFlag = lCurrentChangeTimeLabelColorFlag;
    }
    #region Buttons' Delegates
    public void OnPauseButtonClicked()
    {
        ShowPauseMenu();

        PlayButtonSound();
    }

    /// <summary>
    /// Resume, main menu and settings only slide the pause menu away; unlike the other buttons,
    /// they play no sound here.
    /// </summary>
    public void OnPauseResumeButtonCliced()
    {
        HidePauseMenu();
    }

    public void OnPauseMainMenuButtonClicked()
    {
        HidePauseMenu();
    }

    public void OnPauseSettingsButtonClicked()
    {
        HidePauseMenu();
    }

    public void OnGameOverMainMenuButtonClicked()
    {
        HideGameOverMenu();
        PlayButtonSound();
    }

    public void OnGameOverRestartButtonClicked()
    {
        HideGameOverMenu();
        PlayButtonSound();
    }

    public void OnGameOverWatchVideoButtonClicked()
    {
        HideGameOverMenu();
        PlayButtonSound();
    }
    #endregion

    /// <summary>
    /// Clears the overtake combo display and resets the on-screen controls.
    /// </summary>
    public void Reset()
    {
        mOvertakeCombo.Hide();

        ControllerManager.Reset();
    }

    /// <summary>
    /// Passes the position and text to the overtake popup, and the combo count and timer to the
    /// combo display.
    /// </summary>
    public void Overtake(int aPosition, string aText, int aCombo, DRAVATROTimer aTimer)
    {
        mOvertake.Overtake(aPosition, aText);
        mOvertakeCombo.SetCombo(aCombo, aTimer);
    }

    public void ShowGamePlayMenu(bool aIncludeDownButtons, System.Action onComplete = null)
    {
        ShowGamePlayMenu(aIncludeDownButtons, UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Direction 1 is passed to every slide-in. Down buttons are included only when asked for.
    /// onComplete is attached to the right gauges alone and wrapped, so a null callback is never
    /// invoked.
    /// </summary>
    public void ShowGamePlayMenu(bool aIncludeDownButtons, float aDuration, float aDelay, System.Action onComplete = null)
    {
        const int lDirection = 1;

        if (aIncludeDownButtons)
        {
            mDownButtonsWidgetAE.Show(aDuration, aDelay, null, null, lDirection, true);
            mSelectorButtonWidgetAE.Show(aDuration, aDelay, null, null, lDirection, true);
            mN2OButtonWidgetAE.Show(aDuration, aDelay, null, null, lDirection, true);
        }

        if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER ||
            DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
        {
            // Only carrier and multiplayer modes show this gauge. It runs 1.5 times the given
            // duration, and the two fixed arguments ignore aDelay.
            CarrierMultiGauge.Show(aDuration * 1.5f, 1.7f, 1.2f);
        }

        mLeftGaugesAE.Show(aDuration, aDelay, null, null, lDirection, true);

        mRightGaugesAE.Show(aDuration, aDelay, () =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            }, null, lDirection, true);

    }

    public void HideGamePlayMenu(bool aIncludeDownButtons, System.Action onComplete = null)
    {
        HideGamePlayMenu(aIncludeDownButtons, UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Hides with direction -1. onComplete is attached to exactly one animation: the right gauges
    /// when the down buttons stay up, otherwise the N2O button, so it fires once either way.
    /// </summary>
    public void HideGamePlayMenu(bool aIncludeDownButtons, float aDuration, float aDelay, System.Action onComplete = null)
    {
        const int lDirection = -1;

        mLeftGaugesAE.Hide(aDuration, aDelay, null, null, lDirection, true);
        mRightGaugesAE.Hide(aDuration, aDelay, aIncludeDownButtons ? null : onComplete, null, lDirection, true);
        // The carrier gauge is hidden whatever the mode, so hiding is the same for every scenario.
        CarrierMultiGauge.Hide(aDuration, aDelay);

        if (aIncludeDownButtons)
        {
            mDownButtonsWidgetAE.Hide(aDuration, aDelay, null, null, lDirection, true);
            mSelectorButtonWidgetAE.Hide(aDuration, aDelay, null, null, lDirection, true);
            mN2OButtonWidgetAE.Hide(aDuration, aDelay, onComplete, null, lDirection, true);
        }
    }

    public void ShowPauseMenu(System.Action onComplete = null)
    {
        ShowPauseMenu(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    public void ShowPauseMenu(float aDuration, float aDelay, System.Action onComplete = null)
    {
        // The abandon-race button shows only in multiplayer and is hidden in every other mode.
        AbandonRaceButton.gameObject.SetActive(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER);

        if (mBGSpriteFadeAnimatedEnable != null)
        {
            mBGSpriteFadeAnimatedEnable.Show(aDuration, aDelay);
        }

        if (mPauseMenuAnimatedEnable != null)
        {
            // The extra 0.35 seconds lets the backdrop fade in before the panel moves. Example:
            // with the defaults, the background fades over 0 to 0.18 seconds and the panel starts
            // at 0.35.
            mPauseMenuAnimatedEnable.Show(aDuration, aDelay + 0.35f, onComplete, null);
        }
    }

    public void HidePauseMenu(System.Action onComplete = null, bool hideBG = true)
    {
        HidePauseMenu(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete, hideBG);
    }

    /// <summary>
    /// Passing hideBG false keeps the backdrop up while the pause panel leaves; onComplete follows
    /// the panel animation only.
    /// </summary>
    public void HidePauseMenu(float aDuration, float aDelay, System.Action onComplete = null, bool hideBG = true)
    {
        if (hideBG)
        {
            mBGSpriteFadeAnimatedEnable.Hide(aDuration, aDelay);
        }

        mPauseMenuAnimatedEnable.Hide(aDuration, aDelay, onComplete, null);
    }

    public void ShowGameOverMenu(bool showWatchVideo = false, bool withEffect = false, System.Action onComplete = null)
    {
        // The short form passes the transition time as both the duration and the delay.
        ShowGameOverMenu(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuTranstitionTime, showWatchVideo, withEffect, onComplete);
    }

    public void ShowGameOverMenu(float aDuration, float aDelay, bool showWatchVideo, bool withEffect = false, System.Action onComplete = null)
    {
        if (mBGSpriteFadeAnimatedEnable != null)
        {
            // The background fades in with no delay, and the game-over panel starts only from its
            // completion callback, at 0.7 times the duration and delay. Example: 0.18 becomes
            // 0.126. If the background helper is null, nothing is shown.
            mBGSpriteFadeAnimatedEnable.Show(aDuration, 0, () =>
            {
                if (mGameOverManager != null)
                {
                    mGameOverManager.Show(aDuration * 0.7f, aDelay * 0.7f, showWatchVideo, withEffect, onComplete);
                }
            });
        }
    }

    public void DuplicateGameOverEarnings()
    {
        mGameOverManager.DuplicateEarning(UIManager.Conf.MenuTranstitionTime);
    }

    public void HideGameOverWatchVideoButton()
    {
        mGameOverManager.HideWatchVideoButton(UIManager.Conf.MenuTranstitionTime);
    }

    public void HideGameOverMenu(System.Action onComplete = null)
    {
        HideGameOverMenu(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Fades out the background and both damage overlays together; onComplete comes only from the
    /// game-over panel.
    /// </summary>
    public void HideGameOverMenu(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mBGSpriteFadeAnimatedEnable.Hide(aDuration, aDelay);
        mCrackedTextureFadeAnimatedEnable.Hide(aDuration, aDelay);
        mBloodScreenTextureFadeAnimatedEnable.Hide(aDuration, aDelay);

        mGameOverManager.Hide(aDuration, aDelay, onComplete);
    }

    public void ShowCarrierModeBonusMenu(string bonus, float duration, float delay)
    {
        mGameOverManager.ShowCarrierModeBonusMenu(bonus, duration, delay);
    }

    public void ShowExtraLifeMenu(float timeOut, System.Action onAccept, System.Action onReject, System.Action onTimeOut)
    {
        if (mBGSpriteFadeAnimatedEnable != null)
        {
            // The extra-life panel opens only after the background has faded in.
            mBGSpriteFadeAnimatedEnable.Show(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, () =>
                { 
                    if (mExtraLifeMenu != null)
                    {
                        // Only the accept path fades the background out here. Reject and time-out
                        // get the caller's callbacks unchanged, so the backdrop stays until
                        // HideExtraLifeMenu or HideBackGround runs.
                        mExtraLifeMenu.ShowExtraLifeMenu(timeOut, () =>
                            {
                                if (onAccept != null)
                                {
                                    onAccept();
                                }

                                mBGSpriteFadeAnimatedEnable.Hide(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime);
                            }
                            , onReject
                            , onTimeOut);
                    }
                });
        }
    }

    /// <summary>
    /// Hides the panel and the backdrop together; onComplete follows the panel.
    /// </summary>
    public void HideExtraLifeMenu(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mExtraLifeMenu.HideExtraLifeMenu(aDuration, aDelay, onComplete);
        mBGSpriteFadeAnimatedEnable.Hide(aDuration, aDelay);
    }

    /// <summary>
    /// Acts as if the player pressed reject, so the reject callback given to ShowExtraLifeMenu runs
    /// through the panel's own logic.
    /// </summary>
    public void RejectExtraLifeMenu()
    {
        mExtraLifeMenu.OnRejectButtonClicked();
    }
    
    public bool IsExtraLifeActive()
    {
        return mExtraLifeMenu.IsActive();
    }

    /// <summary>
    /// Unlike the other prompts, buy-nitro uses no background. onAccept is wrapped so a null
    /// callback is skipped.
    /// </summary>
    public void ShowBuyNitroMenu(float timeOut, System.Action onAccept, System.Action onTimeOut)
    {
        if (mButNitroMenu != null)
        {
            mButNitroMenu.ShowBuyNitroMenu(timeOut, () =>
                {
                    if (onAccept != null)
                    {
                        onAccept();
                    }
                }
                , onTimeOut);
        }
    }

    public void HideBuyNitroMenu(System.Action onComplete = null)
    {
        HideBuyNitroMenu(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    public void HideBuyNitroMenu(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mButNitroMenu.HideBuyNitroMenu(aDuration, aDelay, onComplete);
    }

    public bool IsBuyNitroActive()
    {
        return mButNitroMenu.IsActive();
    }

    /// <summary>
    /// Chains the same way as the extra-life menu: background first, then the panel. Only accept
    /// fades the backdrop out. Watch-video is wrapped to tolerate null but leaves the backdrop up,
    /// and reject and time-out are forwarded as given.
    /// </summary>
    public void ShowGameOverContinueMenu(float timeOut, int coinCount, bool showVideoContinue, bool dontShowCoin, System.Action onAccept, System.Action onReject, System.Action onWatchVideo, System.Action onTimeOut)
    {
        if (mBGSpriteFadeAnimatedEnable != null)
        {
            mBGSpriteFadeAnimatedEnable.Show(
                UIManager.Conf.MenuTranstitionTime,
                UIManager.Conf.MenuDelayTime,
                () =>
                {
                    if (mGameOverContinue != null)
                    {
                        mGameOverContinue.ShowGameOverContinueMenu(timeOut, coinCount, showVideoContinue, dontShowCoin,
                            () =>
                            {
                                if (onAccept != null)
                                {
                                    onAccept();
                                }

                                mBGSpriteFadeAnimatedEnable.Hide(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime);
                            }
                            , onReject
                            , () =>
                            {
                                if (onWatchVideo != null)
                                {
                                    onWatchVideo();
                                }
                            }
                            , onTimeOut);
                    }
                });
        }
    }

    /// <summary>
    /// Closes the continue panel and fades the shared background out with the same timing.
    /// </summary>
    public void HideGameOverContinueMenu(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mGameOverContinue.HideGameOverContinueMenu(aDuration, aDelay, onComplete);
        mBGSpriteFadeAnimatedEnable.Hide(aDuration, aDelay);
    }

    /// <summary>
    /// Triggers the continue panel's reject path as if its button had been pressed.
    /// </summary>
    public void RejectOverContinueMenu()
    {
        mGameOverContinue.OnRejectButtonClicked();
    }

    public bool IsGameOverContinueActive()
    {
        return mGameOverContinue.IsActive();
    }

    public void ShowCrackedScreen(bool aShowWithBlood, System.Action onComplete = null)
    {
        ShowCrackedScreen(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, aShowWithBlood, onComplete);
    }

    /// <summary>
    /// The cracked overlay always gets onComplete when it exists. The blood overlay is added only
    /// when PlayerData.ShowBlood is set, and it takes onComplete only when there is no cracked
    /// helper, so the callback never fires twice.
    /// </summary>
    public void ShowCrackedScreen(float aDuration, float aDelay, bool aShowWithBlood, System.Action onComplete = null)
    {
        if (mCrackedTextureFadeAnimatedEnable != null)
        {
            mCrackedTextureFadeAnimatedEnable.Show(aDuration, aDelay, onComplete);
        }
        if (DRAVATROSingletone<PlayerData>.Instance.ShowBlood && mBloodScreenTextureFadeAnimatedEnable != null)
        {
            mBloodScreenTextureFadeAnimatedEnable.Show(aDuration, aDelay, mCrackedTextureFadeAnimatedEnable != null ? null : onComplete);
        }
    }

    public void HideCrackedScreen(System.Action onComplete = null)
    {
        HideCrackedScreen(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Both overlays fade out together, but onComplete is tied to the cracked one.
    /// </summary>
    public void HideCrackedScreen(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mCrackedTextureFadeAnimatedEnable.Hide(aDuration, aDelay, onComplete);
        mBloodScreenTextureFadeAnimatedEnable.Hide(aDuration, aDelay);
    }

    public void ShowBackGround(System.Action onComplete = null)
    {
        ShowBackGround(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Fades in only the shared dim backdrop, with no panel on top.
    /// </summary>
    public void ShowBackGround(float aDuration, float aDelay, System.Action onComplete = null)
    {
        if (mBGSpriteFadeAnimatedEnable != null)
        {
            mBGSpriteFadeAnimatedEnable.Show(aDuration, aDelay, onComplete);
        }
    }

    public void HideBackGround(System.Action onComplete = null)
    {
        HideBackGround(UIManager.Conf.MenuTranstitionTime, UIManager.Conf.MenuDelayTime, onComplete);
    }

    /// <summary>
    /// Fades the shared backdrop out; onComplete follows that fade.
    /// </summary>
    public void HideBackGround(float aDuration, float aDelay, System.Action onComplete = null)
    {
        mBGSpriteFadeAnimatedEnable.Hide(aDuration, aDelay, onComplete);
    }

    /// <summary>
    /// The exterior and interior gauge sets are mutually exclusive: enabling one always disables
    /// the other.
    /// </summary>
    public void SetExterriorGaugesActive(bool aActive)
    {
        ExterriorGauges.SetActive(aActive);
        InterriorGauges.SetActive(!aActive);
    }

    /// <summary>
    /// Passes the flag to the carrier/multiplayer gauge's right-hand gauges.
    /// </summary>
    public void SetRightCarrierGaugesActive(bool aActive)
    {
        CarrierMultiGauge.SetRightGauges(aActive);
    }

    /// <summary>
    /// Turns the FPS meter on or off by setting its GameObject active.
    /// </summary>
    public void FPSCounterEnabled(bool aEnabled)
    {
        FPSMeterWidget.gameObject.SetActive(aEnabled);
    }

    /// <summary>
    /// The exterior meter gets its number scale from aGaugeMax, plus the limit and redline. The
    /// interior meter gets the limit with the same constant arguments, but its redline spans 0 to
    /// the meter's own maxValue with a final argument of 0.
    /// </summary>
    public void SetGaugeMaxRPM(float aMaxRPM, float aRedLine, float aGaugeMax)
    {
        ExterriorRPMMeter.SetRMPLimitNumber(aGaugeMax, 5000f, 10000f, 0.5f, 0.122f);
        ExterriorRPMMeter.SetRMPLimit(aMaxRPM, 5000f, 10000f, 0.5f, 0.122f);
        ExterriorRPMMeter.SetRedline(aRedLine, 5000f, 10000f, 1f, 0.265f);

        InterriorRPMMeter.SetRMPLimit(aMaxRPM, 5000f, 10000f, 0.5f, 0.122f);
        InterriorRPMMeter.SetRedline(aRedLine, 0, InterriorRPMMeter.maxValue, 1f, 0f);
    }

    /// <summary>
    /// Picks the HUD counters for the current scenario. Distance shows in every listed mode, time
    /// only in time mode, and score in all but free mode. A mode not listed leaves the widgets as
    /// they were.
    /// </summary>
    public void Init()
    {
        if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
        {
            TimeWidget.gameObject.SetActive(false);
            DistanceWidget.gameObject.SetActive(true);
            ScoreWidget.gameObject.SetActive(true);
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eFREE)
        {
            TimeWidget.gameObject.SetActive(false);
            DistanceWidget.gameObject.SetActive(true);
            ScoreWidget.gameObject.SetActive(false);
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eINFINITE)
        {
            TimeWidget.gameObject.SetActive(false);
            DistanceWidget.gameObject.SetActive(true);
            ScoreWidget.gameObject.SetActive(true);
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
        {
            TimeWidget.gameObject.SetActive(false);
            DistanceWidget.gameObject.SetActive(true);
            ScoreWidget.gameObject.SetActive(true);
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME)
        {
            TimeWidget.gameObject.SetActive(true);
            DistanceWidget.gameObject.SetActive(true);
            ScoreWidget.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Passes the control-mode value to the controller manager.
    /// </summary>
    public void SetControllerMode(int mode)
    {
        ControllerManager.SetControllerMode(mode);
    }

    /// <summary>
    /// Tells the controller manager whether the gearbox is automatic.
    /// </summary>
    public void SetGearboxUIController(bool aIsAutomaticGear)
    {
        ControllerManager.SetGearboxUIController(aIsAutomaticGear);
    }


    /// <summary>
    /// x and y become the local position, with z dropped to 0, and z becomes a uniform scale.
    /// Example: (3, -2, 1.05) moves each object to (3, -2, 0) and scales it to 1.05; a z of 0
    /// collapses the objects to nothing.
    /// </summary>
    public void SetAcceleration(Vector3 acc)
    {
        foreach (GameObject g in AcceleratedUIs1)
        {
            g.transform.localPosition = new Vector3(acc.x, acc.y, 0);
            g.transform.localScale = new Vector3(acc.z, acc.z, acc.z);
        }
    }

    /// <summary>
    /// Same mapping as SetAcceleration, applied to the second group so the two can be driven by
    /// separate vectors.
    /// </summary>
    public void SetAcceleration2(Vector3 acc)
    {
        foreach (GameObject g in AcceleratedUIs2)
        {
            g.transform.localPosition = new Vector3(acc.x, acc.y, 0);
            g.transform.localScale = new Vector3(acc.z, acc.z, acc.z);
        }
    }

}
