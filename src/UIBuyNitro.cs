/*
 * Runs a timed buy-nitro prompt. The widget is shown through PositionAnimatedEnable, a fill amount
 * drains during the countdown, and either the accept button or the timeout fires its callback
 * before the widget is hidden. Start must run first, since it builds the animation that every show
 * and hide uses.
 */
using UnityEngine;

public class UIBuyNitro : MonoBehaviour {

	/// <summary>
	/// Inside this class, this nested Config takes precedence over any outer Config. MenuDelayTime
	/// defaults to 0.
	/// </summary>
	static class Config
	{
		public static float MenuDelayTime;
		public static float MenuTranstitionTime = 0.18f;
	}
	
	public UIWidget BuyNitroWidget;
	public UISprite TimeOutAnimationSprite;
	
	PositionAnimatedEnable mBuyNitroWidgetAE;
	System.Action mOnAccept;
	System.Action mOnTimeOut;
	DelayedInvoke mTimeOutDelayedInvoke;
	CoroutineThread mTimeOutAnimation;
	IMenuSoundInterface mSound;
	bool mShowed = false;
	
	void PlayButtonSound()
	{
		if(mSound != null)
			mSound.PlayButtonSound();
	}
	
	public void SetSoundInterface(IMenuSoundInterface aSound)
	{
		mSound = aSound;
	}
	
	void Start () {
		mOnAccept = null;
		mOnTimeOut = null;
		mTimeOutDelayedInvoke = null;
		
		mBuyNitroWidgetAE = new PositionAnimatedEnable(BuyNitroWidget, new Vector3(0, UIRootUtils.Height / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(BuyNitroWidget.transform.position).y) + BuyNitroWidget.height / 2 + 100, 0 ));
		mShowed = false;
	}
	
	public void ShowBuyNitroMenu(float timeOut, System.Action onAccept, System.Action onTimeOut)
	{
		if(mShowed) return;
		mShowed = true;
		// The 0.33 s subtracted here is the wait before the countdown starts, so the timeout lands
		// at the original timeOut plus the transition and delay. For example, 5 becomes 4.85, and
		// the timeout fires 5.18 s after the call.
		timeOut += Config.MenuTranstitionTime + Config.MenuDelayTime - 0.33f;
		
		mOnAccept = onAccept;
		mOnTimeOut = onTimeOut;
		
		mBuyNitroWidgetAE.Show(Config.MenuTranstitionTime, Config.MenuDelayTime);
		
		
		TimeOutAnimationSprite.fillAmount = 1.0f;
		if(mTimeOutAnimation == null)
			mTimeOutAnimation = new CoroutineThread();
		
		new DelayedInvoke(this,0.33f, ()=>{
			float maxDelta = 0.032f / timeOut;
			float minDelta = 0.010f / timeOut;
			
			mTimeOutAnimation.Tick(this, timeOut + 2.3f, ()=>{
				// Each tick drains unscaled frame time divided by timeOut, clamped between
				// 0.010/timeOut and 0.032/timeOut. At 4.85 s and 0.016 s frames that is about
				// 0.0033, which empties the fill in roughly timeOut seconds.
				float delta = Mathf.Clamp(Time.unscaledDeltaTime / timeOut, minDelta, maxDelta);
				TimeOutAnimationSprite.fillAmount -= delta;
			});
			
			mTimeOutDelayedInvoke = new DelayedInvoke(this, timeOut, ()=>{
				if(mOnTimeOut != null)
				{
					mOnTimeOut();
				}
				
				HideBuyNitroMenu();
			});
		});
	}
	
	public void HideBuyNitroMenu(System.Action onComplete = null)
	{
		HideBuyNitroMenu(Config.MenuTranstitionTime, Config.MenuDelayTime, onComplete);
	}
	
	public void HideBuyNitroMenu(float duration, float delay, System.Action onComplete = null)
	{
		mOnAccept = null;
		mOnTimeOut = null;
		// Cancelling the pending timeout and clearing the callbacks keeps the timeout callback
		// from firing after an earlier hide.
		if(mTimeOutDelayedInvoke != null)
			mTimeOutDelayedInvoke.Cancel();
		mTimeOutDelayedInvoke = null;
		
		mBuyNitroWidgetAE.Hide(duration, delay, onComplete);
	}
	
	public void OnAcceptButtonClicked()
	{
		PlayButtonSound();
		
		if(mOnAccept != null)
		{
			mOnAccept();
		}
		
		// The hide starts 0.2 s after the accept callback has run.
		new DelayedInvoke(this, 0.2f, ()=>{
			HideBuyNitroMenu();
		});
	}
	
	public bool IsActive()
	{
		return BuyNitroWidget.isActiveAndEnabled;
	}
}
