/*
 * A pre-race lobby panel for a two-player race, showing each side's nitro and ready state. Show
 * stores the callbacks and animates the panel in. After 0.33 s it starts draining two countdown
 * sprites: the ready timeout readies the player automatically, and the quit timeout switches
 * quitting from penalty to free. SetStartingRaceState runs a separate start timer whose integer
 * sub-ticks update StartingLabel; its final tick fires the start-race callback and hides the
 * panel. Start must run before Show or SetStartingRaceState, since it creates the scale animator
 * and the start timer.
 */
using System;
using UnityEngine;

public class UIMultiplayerStartMenu : MonoBehaviour
{
	private static class Conf
	{
		public static float MenuDelayTime;
		public static float MenuTranstitionTime = 0.18f;
		/// <summary>
		/// Seconds until the player is readied automatically.
		/// </summary>
		public static float ReadyTimeOut = 6.0f;
		/// <summary>
		/// Seconds until quitting stops carrying a penalty.
		/// </summary>
		public static float QuitTimeOut = 16.0f;
	}
	
	//Unity properties
	public UIWidget MainWidget;
	public UISprite ReadyTimeOutSprite;
	public UISprite QuitTimeOutSprite;
	public UIWidget FreeToQuitWidget;
	public UIWidget PenaltyQuitWidget;
	public UIWidget ReadyButton;
	public UIWidget BuyNitroButton;
	public UILabel PlayerReadyLabel;
	public UILabel OpponentReadyLabel;

	public UISprite PlayerNitroSprite;
	public UISprite OpponentNitroSprite;

	public UILabel PlayerLabel;
	public UILabel OpponentLabel;

	public UITexture PlayerAvatar;
	public UITexture OpponentAvatar;

	public UILabel PlayerPerformanceRating;
	public UILabel OpponentPerformanceRating;

	public UILabel PlayerMultiplayerRaceWins;
	public UILabel OpponentMultiplayerRaceWins;

	public UILabel PlayerDriverScore;
	public UILabel OpponentDriverScore;

	public UISprite PlayerVehicleSprite;
	public UISprite OpponentVehicleSprite;

	public UILabel StartingLabel;
	
	//Private properties
	ScaleAnimatedEnable mMainWidgetAE;
	Action mOnBuyNitro;
	Action mOnReady;
	Action<bool> mOnQuit;
	Action mOnStartRace;

	CoroutineThread mReadyTimeOutAnimation;
	CoroutineThread mQuitTimeOutAnimation;
	CoroutineThread mTickWhileOpen;
	
	DelayedInvoke mReadyTimeOutDelayedInvoke;
	DelayedInvoke mQuitTimeOutDelayedInvoke;

    DRAVATROTimer mStartTimer;

	IMenuSoundInterface mSound;

	bool mShowed;
	/// <summary>
	/// False while quitting carries a penalty, true once free. OnQuitButtonClicked passes it to the
	/// quit callback.
	/// </summary>
	bool mQuitTimeOut;

	public void SetSoundInterface(IMenuSoundInterface aSound) 
	{
		mSound = aSound;
	}

	public void SetPlayerNitro(bool enabled, bool enoughGold) 
	{
		if (enabled) {
			PlayerNitroSprite.color = new Color32(0, 255, 255, 255);
		} else {
			PlayerNitroSprite.color = new Color32(84, 84, 84, 255);
		}
		// Buying nitro is offered only while the player has none and enough gold.
		BuyNitroButton.gameObject.SetActive(!enabled && enoughGold);
	}

	public void SetOpponentNitro(bool enabled) 
	{
		if (enabled) {
			OpponentNitroSprite.color = new Color32(0, 255, 255, 255);
		} else {
			OpponentNitroSprite.color = new Color32(84, 84, 84, 255);
		}
	}

	public void SetPlayerState(bool ready) 
	{
		if (ready) {
			PlayerReadyLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Ready();
		} else {
			PlayerReadyLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Waiting();
		}
	}

	public void SetOpponentState(bool ready) 
	{
		if (ready) {
			OpponentReadyLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Ready();
		} else {
			OpponentReadyLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Waiting();
		}
	}

    public void SetStartingRaceState(bool enabled, Action onStartRace) 
	{
		if (enabled) {
			StartingLabel.gameObject.SetActive(true);
			mOnStartRace = onStartRace;

            // Shows the timer's whole-second interval at first (e.g. 4 for the 4 s timer made in
            // Start), before any sub-tick arrives.
            this.SetStartinLabelValue((int)this.mStartTimer.Interval);

            if (!this.mStartTimer.IsRunning) 
            {
                // A paused timer still has its handlers attached. Subscribing only when it is
                // neither running nor paused keeps repeat calls from adding duplicate handlers.
                if (!this.mStartTimer.IsPaused) 
                {
                    this.mStartTimer.OnTick += new System.Action(this.OnStartRaceTimerTick);
                    this.mStartTimer.OnIntegerSubTick += new System.Action<int>(this.OnStartRaceTimerIntegerSubTick);
                }

                this.mStartTimer.Start(this);
            }
		}
	}

	public void Show(Action onBuyNitro, Action onReady, Action<bool> onQuit, Action tick) 
	{
		// A second Show before Hide is ignored, so callbacks and countdowns are not restarted.
		if (mShowed)
			return;
		
		mShowed = true;
		// Resets to the penalty state for this session.
		SetFreeQuitState(false);

		mOnBuyNitro = onBuyNitro;
		mOnReady = onReady;
		mOnQuit = onQuit;

		StartingLabel.gameObject.SetActive(false);
		
		mMainWidgetAE.Show(duration: Conf.MenuTranstitionTime, delay: Conf.MenuDelayTime);
		
		ReadyTimeOutSprite.fillAmount = 1.0f;
		
		// SetFreeQuitState(true) nulls the quit animation, and the ready one may never have been
		// created, so each is made on demand.
		if (mReadyTimeOutAnimation == null)
			mReadyTimeOutAnimation = new CoroutineThread();
		
		new DelayedInvoke(this, 0.33f, () => {

			// Each tick drains fill in proportion to unscaled frame time, clamped per tick. At 60
			// fps, 0.0167 / 6 ≈ 0.0028 lies between 0.01 / 6 ≈ 0.0017 and 0.032 / 6 ≈ 0.0053. The
			// sprite then empties in roughly 6 s whatever Time.timeScale is.
			float maxDelta = 0.032f/Conf.ReadyTimeOut;
			float minDelta = 0.01f/Conf.ReadyTimeOut;
			
			// The tick period is 2.3 s longer than the timeout, so the drain is not cut short
			// before the timeout invoke fires.
			mReadyTimeOutAnimation.Tick(this, Conf.ReadyTimeOut + 2.3f, () => {
				
				float delta =  Mathf.Clamp(Time.unscaledDeltaTime/Conf.ReadyTimeOut, minDelta, maxDelta);
				ReadyTimeOutSprite.fillAmount -= delta;
			});
			
			mReadyTimeOutDelayedInvoke = new DelayedInvoke(this, Conf.ReadyTimeOut, () => {
				
				ReadyTimeOutSprite.fillAmount = ReadyTimeOutSprite.fillAmount;
				// When time runs out the player is readied automatically and the button is
				// removed, just as a manual press would do.
				ReadyButton.gameObject.SetActive(false);
				
				if (mOnReady != null)
					mOnReady();
			});
		});
		
		QuitTimeOutSprite.fillAmount = 1.0f;
		
		if (mQuitTimeOutAnimation == null)
			mQuitTimeOutAnimation = new CoroutineThread();
		
		new DelayedInvoke(this, 0.33f, () => {

			float maxDelta = 0.032f/Conf.QuitTimeOut;
			float minDelta = 0.01f/Conf.QuitTimeOut;
			
			mQuitTimeOutAnimation.Tick(this, Conf.QuitTimeOut + 2.3f, () => {
				
				float delta =  Mathf.Clamp(Time.unscaledDeltaTime/Conf.QuitTimeOut, minDelta, maxDelta);
				QuitTimeOutSprite.fillAmount -= delta;
			});
			
			mQuitTimeOutDelayedInvoke = new DelayedInvoke(this, Conf.QuitTimeOut, () => {
				
				// Forces the quit sprite empty in case the clamped drain has not reached zero.
				QuitTimeOutSprite.fillAmount = 0.0f;
				SetFreeQuitState(true);
			});
		});
		
		if (mTickWhileOpen == null) 
			mTickWhileOpen = new CoroutineThread();

		// Starts right away, not after the 0.33 s delay, and forwards the caller's tick for
		// QuitTimeOut + 2.3 = 18.3 s or until Hide cancels it.
		mTickWhileOpen.Tick(this, Conf.QuitTimeOut + 2.3f, () => {
			
			if (tick != null)
				tick();
		});
	}
	
	public void Hide(float duration, float delay)
	{
		// Clearing the callbacks first means that a countdown still running cannot report into a
		// closed session.
		mOnBuyNitro = null;
		mOnReady = null;
		mOnQuit = null;
		mOnStartRace = null;
		
		if (mQuitTimeOutDelayedInvoke != null)
			mQuitTimeOutDelayedInvoke.Cancel();
		mQuitTimeOutDelayedInvoke = null;
		
		if (mReadyTimeOutDelayedInvoke != null)
			mReadyTimeOutDelayedInvoke.Cancel();
		mReadyTimeOutDelayedInvoke = null;
		
		if (mTickWhileOpen != null)
			mTickWhileOpen.Cancel();
		mTickWhileOpen = null;

		mMainWidgetAE.Hide(duration: duration, delay: delay);
		mShowed = false;
	}
	
	public void Hide()
	{
		Hide(duration: Conf.MenuTranstitionTime, delay: Conf.MenuDelayTime);
	}

	void Start()
	{
		mOnBuyNitro = null;
		mOnReady = null;
		mOnQuit = null;
		
		mMainWidgetAE = new ScaleAnimatedEnable(MainWidget, new Vector3(1, 0, 1));
	
		mShowed = false;
		mQuitTimeOut = false;
        mStartTimer = new DRAVATROTimer(4f, "StartMultiplayerRaceTimer", 1.1f, true);
	}
	
	public void OnBuyNitroButtonClicked()
	{
		PlayButtonSound();
	
		if (mOnBuyNitro != null)
			mOnBuyNitro();
	}
	
	public void OnReadyButtonClicked()
	{
		// Cancels the pending auto-ready so mOnReady is not called a second time when the timeout
		// expires.
		if (mReadyTimeOutDelayedInvoke != null)
			mReadyTimeOutDelayedInvoke.Cancel();

		mReadyTimeOutDelayedInvoke = null;
		
		PlayButtonSound();
		
		if (mOnReady != null)
			mOnReady();
		
		ReadyButton.gameObject.SetActive(false);
		SetPlayerState(true);
	}
	
	public void OnQuitButtonClicked()
	{
		PlayButtonSound();
		
		if (mOnQuit != null)
			mOnQuit(mQuitTimeOut);
	}
	
	public void SetFreeQuitState(bool freeQuit)
	{
		if (freeQuit) 
		{
			// Once quitting is free, the quit countdown and its pending invoke have nothing left
			// to do and are stopped.
			if (mQuitTimeOutDelayedInvoke != null) {
				mQuitTimeOutDelayedInvoke.Cancel();
				mQuitTimeOutDelayedInvoke = null;
			}
			
			if (mQuitTimeOutAnimation != null) {
				mQuitTimeOutAnimation.Cancel();
				mQuitTimeOutAnimation = null;
			}
		}
		
		mQuitTimeOut = freeQuit;
		
		PenaltyQuitWidget.gameObject.SetActive(!(freeQuit));
		FreeToQuitWidget.gameObject.SetActive(freeQuit);   
	}
	
    private void SetStartinLabelValue(int val)
    {
        this.StartingLabel.text = val.ToString();
    }
    
    private void OnStartRaceTimerTick()
    {
        if (this.mOnStartRace != null)
        {
            this.mOnStartRace();
        }

        // Unsubscribes from the timer before hiding, so a later SetStartingRaceState can subscribe
        // again without doubled handlers.
        this.ClearAllEvents();
        this.Hide();
    }
    
    private void OnStartRaceTimerIntegerSubTick(int val)
    {
        this.SetStartinLabelValue(val);
    }

    private void ClearAllEvents()
    {
        this.ClearTimerEvents();
        this.mOnBuyNitro = null;
        this.mOnReady = null;
        this.mOnQuit = null;
        this.mOnStartRace = null;
    }

    private void ClearTimerEvents()
    {
        // A new delegate for the same method and target is equal to the one added, so -= removes
        // the earlier subscription.
        this.mStartTimer.OnTick       -= new System.Action(this.OnStartRaceTimerTick);
        this.mStartTimer.OnIntegerSubTick -= new System.Action<int>(this.OnStartRaceTimerIntegerSubTick);
    }

	void PlayButtonSound() 
	{
		if (this.mSound != null) 
		{
			this.mSound.PlayButtonSound();
		}
	}
}
