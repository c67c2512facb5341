/*
 * Shows the game-over continue prompt. It has a coin-price panel that slides in from the top and,
 * optionally, a watch-video panel that slides in from the bottom. The caller's four callbacks are
 * stored, and one radial sprite drains while a DelayedInvoke waits for the timeout. Each button
 * handler clears the other callbacks before calling its own and hides both panels 0.2 s later.
 * HideGameOverContinueMenu clears all callbacks and cancels the timeout, so it is the one way to
 * close the prompt early.
 */
using System;
using UnityEngine;

public class UIGameOverContinue : MonoBehaviour
{
	private static class Config
	{
		public static float MenuTranstitionTime = 0.18f;
		public static float MenuDelayTime;
	}
	
	public UIWidget GameOverContinueWidget;
	public UIWidget GameOverContinueVideoWidget;
	public UISprite TimeOutAnimationSprite;
	public UISprite TimeOutAnimationSpriteWatchVideo;
	public UILabel CoinPriceLabel;
	
	private PositionAnimatedEnable mGameOverContinueWidgetAE;
	private PositionAnimatedEnable mGameOverContinueVideoWidgetAE;
	
	private Action mOnAccept;
	private Action mOnReject;
	private Action mOnTimeOut;
	private Action mOnWatchVideo;
	
	private DelayedInvoke mTimeOutDelayedInvoke;
	
	private CoroutineThread mTimeOutAnimation;
	
	IMenuSoundInterface mSound;

	private void Start()
	{	
		mOnAccept = null;
		mOnReject = null;
		mOnTimeOut = null;
		mOnWatchVideo = null;
		mTimeOutDelayedInvoke = null;
		
		mGameOverContinueWidgetAE = new PositionAnimatedEnable(GameOverContinueWidget, new Vector3(0f, (UIRootUtils.Height/2 - Mathf.Abs(UIRootUtils.RootCoordinates(GameOverContinueWidget.transform.position).y)) + (GameOverContinueWidget.height/2) + 100, 0f));
		// Mirrors the coin panel's offset with negative signs, so the video panel moves below its
		// placed position.
		mGameOverContinueVideoWidgetAE = new PositionAnimatedEnable(GameOverContinueVideoWidget, new Vector3(0f, -(UIRootUtils.Height/2 - Mathf.Abs(UIRootUtils.RootCoordinates(GameOverContinueVideoWidget.transform.position).y)) - (GameOverContinueVideoWidget.height/2) - 100, 0f));
	}

	private void PlayButtonSound()
	{
		if (mSound != null)
		{
			mSound.PlayButtonSound();
		}
	}
	
	public void SetSoundInterface (IMenuSoundInterface aSound)
	{
		mSound = aSound;
	}
	
	public void ShowGameOverContinueMenu(float timeOut, int coinCount, bool showVideoContinue, bool dontShowCoin, Action onAccept, Action onReject, Action onWatchVideo, Action onTimeOut)
	{	
		timeOut += Config.MenuTranstitionTime + Config.MenuDelayTime;
		
		mOnAccept = onAccept;
		mOnReject = onReject;
		mOnTimeOut = onTimeOut;
		mOnWatchVideo = onWatchVideo;
		
		CoinPriceLabel.text = coinCount.ToString();

		// With dontShowCoin set, the coin panel stays hidden but the price label is still set.
		if (!dontShowCoin)
			mGameOverContinueWidgetAE.Show(Config.MenuTranstitionTime, Config.MenuDelayTime, null, null);

		// The video panel appears only when coinCount is 1 and video is allowed, 0.3 s after the
		// coin panel.
		if (coinCount == 1 && showVideoContinue)
			mGameOverContinueVideoWidgetAE.Show(Config.MenuTranstitionTime, Config.MenuDelayTime+0.3f, null, null);
		
		TimeOutAnimationSpriteWatchVideo.fillAmount = 1f;
		TimeOutAnimationSprite.fillAmount = 1f;

		if (mTimeOutAnimation == null)
		{
			mTimeOutAnimation = new CoroutineThread();
		}
		
		// Caps each tick's drain as in the extra-life prompt: 0.032 divided by the extended
		// timeout.
		float maxDelta = 0.032f / timeOut;
		
		mTimeOutAnimation.Tick(this, timeOut + 0.3f, () => 
        {
            float delta = Mathf.Clamp(Time.unscaledDeltaTime / timeOut, 0, maxDelta);
			// Drains the coin sprite when the coin panel is shown. Otherwise it drains the video
			// sprite only when coinCount is 1; in any other case nothing drains.
			if (!dontShowCoin)
			{
				TimeOutAnimationSprite.fillAmount -= delta;
			}
			else if (coinCount == 1)
			{
				TimeOutAnimationSpriteWatchVideo.fillAmount -= delta;
			}
		});
		
		mTimeOutDelayedInvoke = new DelayedInvoke(this, timeOut, () =>
        {
            // Clears the other callbacks before the timeout fires, whether or not a timeout
            // callback was given.
            mOnAccept = null;
            mOnReject = null;
            mOnWatchVideo = null;
            
            if (mOnTimeOut != null)
			{
                mOnTimeOut();
			}
			HideGameOverContinueMenu();
		});
	}
	
	public void HideGameOverContinueMenu(Action onComplete = null)
	{
		HideGameOverContinueMenu(Config.MenuTranstitionTime, Config.MenuDelayTime, onComplete);
	}
	
	public void HideGameOverContinueMenu(float duration, float delay, Action onComplete = null)
	{
		mOnAccept = null;
		mOnReject = null;
		mOnTimeOut = null;
		mOnWatchVideo = null;
		
		if (mTimeOutDelayedInvoke != null)
		{
			mTimeOutDelayedInvoke.Cancel();
		}
		mTimeOutDelayedInvoke = null;
		
		// Only the coin panel's hide gets onComplete; the video panel hides with no callback.
		mGameOverContinueWidgetAE.Hide(duration, delay, onComplete, null);
		mGameOverContinueVideoWidgetAE.Hide(duration, delay, null, null);

	}

	public void OnAcceptButtonClicked ()
	{
		PlayButtonSound();

		mOnReject = null;
		mOnTimeOut = null;
		mOnWatchVideo = null;
		
		if (mOnAccept != null)
		{
			Action onAccept = mOnAccept;
			mOnAccept = null;
			onAccept();
		}
		// Waits 0.2 s before hiding both panels.
		new DelayedInvoke(this, 0.2f, () => {HideGameOverContinueMenu();});
	}

	public void OnRejectButtonClicked ()
	{
		PlayButtonSound();

		mOnAccept = null;
		mOnTimeOut = null;
		mOnWatchVideo = null;
		
		if (mOnReject != null)
		{
			mOnReject();
		}
		new DelayedInvoke(this, 0.2f, () => {HideGameOverContinueMenu();});
	}
	
	public void OnWatchVideoButtonClicked ()
	{
		PlayButtonSound();

		mOnAccept = null;
		mOnReject = null;
		mOnTimeOut = null;
		
		if (mOnWatchVideo != null)
		{
			mOnWatchVideo();
		}
		new DelayedInvoke(this, 0.2f, () => {HideGameOverContinueMenu();});
	}
	
	public bool IsActive()
	{
		// Counts the prompt as open while either panel is active.
		return GameOverContinueWidget.isActiveAndEnabled || GameOverContinueVideoWidget.isActiveAndEnabled;
	}
	
}
