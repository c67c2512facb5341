/*
 * Shows a timed extra-life prompt that slides in and drains a radial timer sprite.
 * ShowExtraLifeMenu stores the three callbacks, starts the drain coroutine and schedules a
 * timeout. Each button handler clears the other callbacks before calling its own, then hides the
 * prompt 0.2 s later. HideExtraLifeMenu clears every callback and cancels the pending timeout, so
 * a hidden prompt can no longer fire it.
 */
using System;
using UnityEngine;

public class UIExtraLife : MonoBehaviour
{

	public UIWidget ExtraLifeWidget;
	public UISprite TimeOutAnimationSprite;

	private PositionAnimatedEnable mExtraLifeWidgetAE;

	/// <summary>
	/// This nested Config hides any outer Config within this class; MenuDelayTime is left at its
	/// default of 0.
	/// </summary>
	private static class Config
	{
		public static float MenuTranstitionTime = 0.18f;
		public static float MenuDelayTime;
	}
	
	private Action mOnAccept;
	private Action mOnReject;
	private Action mOnTimeOut;

	private DelayedInvoke mTimeOutDelayedInvoke;

	private CoroutineThread mTimeOutAnimation;

	IMenuSoundInterface mSound;
	
	private void Start()
	{	
		mOnAccept = null;
		mOnReject = null;
		mOnTimeOut = null;
		mTimeOutDelayedInvoke = null;
		
		mExtraLifeWidgetAE = new PositionAnimatedEnable(ExtraLifeWidget, new Vector3(0f, (UIRootUtils.Height/2 - Mathf.Abs(UIRootUtils.RootCoordinates(ExtraLifeWidget.transform.position).y)) + (ExtraLifeWidget.height/2) + 100, 0f));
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
	
	public void ShowExtraLifeMenu(float timeOut, Action onAccept, Action onReject, Action onTimeOut)
	{	
		// Adds the slide-in time so the countdown covers only the visible period; for example, 5
		// becomes 5.18.
		timeOut += Config.MenuTranstitionTime + Config.MenuDelayTime;
		
		mOnAccept = onAccept;
		mOnReject = onReject;
		mOnTimeOut = onTimeOut;
		
		mExtraLifeWidgetAE.Show(Config.MenuTranstitionTime, Config.MenuDelayTime, null, null);
		
		TimeOutAnimationSprite.fillAmount = 1f;

		if (mTimeOutAnimation == null)
		{
			mTimeOutAnimation = new CoroutineThread();
		}
		
		// Caps each tick's drain at the share of a 32 ms frame. For timeOut 5.18 the cap is about
		// 0.0062, so one long frame cannot empty the sprite.
		float maxDelta = 0.032f / timeOut;
		
		mTimeOutAnimation.Tick(this, timeOut + 0.3f, () => 
        {
            // Unscaled time keeps the timer draining even when Time.timeScale is 0.
            float delta = Mathf.Clamp(Time.unscaledDeltaTime / timeOut, 0, maxDelta);
			TimeOutAnimationSprite.fillAmount -= delta;
		});
		
		mTimeOutDelayedInvoke = new DelayedInvoke(this, timeOut, () =>
        {
            // Calls the timeout only if no button has cleared it first, and clears accept and
            // reject before the call.
            if (mOnTimeOut != null)
			{
                mOnAccept = null;
                mOnReject = null;
                mOnTimeOut();
			}
			HideExtraLifeMenu();
		});
	}
	
	public void HideExtraLifeMenu(Action onComplete = null)
	{
		HideExtraLifeMenu(Config.MenuTranstitionTime, Config.MenuDelayTime, onComplete);
	}
	
	public void HideExtraLifeMenu(float duration, float delay, Action onComplete = null)
	{
		mOnAccept = null;
		mOnReject = null;
		mOnTimeOut = null;
		
		if (mTimeOutDelayedInvoke != null)
		{
			mTimeOutDelayedInvoke.Cancel();
		}
		mTimeOutDelayedInvoke = null;
		
		mExtraLifeWidgetAE.Hide(duration, delay, onComplete, null);

	}

	public void OnAcceptButtonClicked ()
	{
		PlayButtonSound();

		mOnReject = null;
		mOnTimeOut = null;
		
		if (mOnAccept != null)
		{
			// Copies and clears the callback before calling it, so a second click finds it null.
			Action onAccept = mOnAccept;
			mOnAccept = null;
			onAccept();
		}
		// Waits 0.2 s before hiding the prompt.
		new DelayedInvoke(this, 0.2f, () => {HideExtraLifeMenu();});
	}

	public void OnRejectButtonClicked ()
	{
		PlayButtonSound();

		mOnAccept = null;
		mOnTimeOut = null;
		
		if (mOnReject != null)
		{
			mOnReject();
		}
		new DelayedInvoke(this, 0.2f, () => {HideExtraLifeMenu();});
	}
	
	public bool IsActive()
	{
		return ExtraLifeWidget.isActiveAndEnabled;
	}
}
