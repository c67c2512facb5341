/*
 * A singleton modal dialog with either one Done button or an Ok/Cancel pair. The Show methods fill
 * in the labels, store the callbacks, toggle which buttons are visible and animate the box and its
 * filter in. A Show request made while a box is up is not dropped: it is queued on
 * onInternalClosedEvent and replayed once the current box finishes hiding. Button handlers play a
 * sound and hide the box, then run the matching callback when the hide animation ends. After that,
 * all stored callbacks are cleared.
 */
using UnityEngine;
using System;

public class UIMessageBox : DRAVATROSingleManager<UIMessageBox>
{
	public static class Config
	{
		/// <summary>
		/// Duration passed to every animated show and hide of the box and filter.
		/// </summary>
		public static float MenuTranstitionTime = 0.18f;
		public static float ScenerioInfoShift = 150.0f;
		/// <summary>
		/// Delay before each animated show or hide starts.
		/// </summary>
		public static float MenuDelayTime = 0.03f;
		public static float ModeAndLevelDirectSelectionDelay = 0.15f;
	}
	
	//Unity properties
	public Transform SoundController;
	public UIWidget RootWidget;
	public UIWidget FilterSprite;
	public UIWidget DoneButton;
	public UIWidget OkButton, CancelButton;
	public UILabel HeadingLabel, MessageLabel;
	public UILabel OkButtonLabel, CancelButtonLabel, DoneButtonLabel;
	
	//Private properties
	PositionAnimatedEnable mRootWidgetAnimEn;
	FadeAnimatedEnable mFilterSpriteAnimEn;
	
	/// <summary>
	/// Holds deferred Show calls. It is invoked at the end of HideWidget, after mShowing is
	/// cleared, so each queued request opens the next box.
	/// </summary>
	event Action onInternalClosedEvent;
	
	Action mOnCloseAction;
	Action mOnAcceptAction;
	Action mOnCancelAction;
	Action mOnDoneAction;
	MessageBoxType mMessageBoxType;
	
	IMenuSoundInterface mSound;
	IMenuManager mMenuManagerInterface;
	
	/// <summary>
	/// When set, the Done, Ok and Cancel buttons only run their callback and leave the box open, so
	/// only the close button hides it. In the two-button case it also keeps CloseWidget from
	/// running the cancel callback.
	/// </summary>
	bool mCloseOnlyCloseButton = false;
	/// <summary>
	/// True from the start of ShowWidget until the hide animation completes, so any Show call made
	/// during either animation gets queued.
	/// </summary>
	bool mShowing = false;
	
	MenuManager.EMenuState mLastMenuState;
	
	float maxRecursiveCall = 2.0f;
	
	enum MessageBoxType
	{
		ONE_BUTTON,
		TWO_BUTTON
	}
	
	void Start()
	{
		Instance.mMessageBoxType = MessageBoxType.ONE_BUTTON;
		
		// The hidden position's y adds, to the widget's y in root coordinates, half the root
		// height, half the widget height and a 20-unit margin. For example, y 0, root height 768
		// and widget height 200 give 0 + 384 + 100 + 20 = 504.
		mRootWidgetAnimEn = new PositionAnimatedEnable(RootWidget, new Vector3(0, UIRootUtils.RootCoordinates(RootWidget.transform.position).y + (UIRootUtils.Height/2f) + (RootWidget.height/2) + 20, 0));
		mFilterSpriteAnimEn = new FadeAnimatedEnable(FilterSprite, 0);
		
		if (this.SoundController != null) {
			mSound = this.SoundController.GetComponent<IMenuSoundInterface>();
		}
		
		// Zero duration and delay hide the box at once, so it starts closed without a visible
		// animation.
		HideWidget(duration: 0, delay: 0);
	}
	
	void PlayButtonSound() 
	{
		if (mSound != null) {
			mSound.PlayButtonSound();
		}
	}
	
	public void SetMenuManager(IMenuManager menuManager) 
	{
		mMenuManagerInterface = menuManager;
	}
		
	public bool IsOpen()
	{
		return mShowing;
	}
	
	public void ShowWithOneButton(string aHeading, string aText, string aButtonText, Action onDone = null, Action onClose = null, bool closeOnlyCloseButton = false)
	{
		if (mShowing) {
			// Several calls made while showing each add a handler. The first handler to run
			// reopens the box and resets the event, but the invocation list is already captured,
			// so later handlers still run. They find mShowing true again and re-queue, which shows
			// the requests one after another.
			onInternalClosedEvent += () => {
				ShowWithOneButton(aHeading, aText, aButtonText, onDone, onClose, closeOnlyCloseButton);
			};
		}
		else {
			// Drops any handlers still queued, because this box is the one that now opens.
			this.onInternalClosedEvent = null;
			this.mCloseOnlyCloseButton = closeOnlyCloseButton;
			DoneButtonLabel.text = aButtonText;
			MessageLabel.text = aText;
			HeadingLabel.text = aHeading;
			mOnCloseAction = onClose;
			mOnDoneAction = onDone;
			mMessageBoxType = MessageBoxType.ONE_BUTTON;
			
			OkButton.gameObject.SetActive(false);
			CancelButton.gameObject.SetActive(false);
			DoneButton.gameObject.SetActive(true);
			
			ShowWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime);
		}
	}
	
	public void ShowWithTwoButton(string aHeading, string aText, string aAcceptButtonText, string aCancelButtonText, Action onAccept = null, Action onCancel = null, Action onClose = null, bool closeOnlyCloseButton = false)
	{
		if (mShowing) {
			onInternalClosedEvent += () => {
				ShowWithTwoButton(aHeading, aText, aAcceptButtonText, aCancelButtonText, onAccept, onCancel, onClose, closeOnlyCloseButton);
			};
		}
		else {
			this.onInternalClosedEvent = null;
			mCloseOnlyCloseButton = closeOnlyCloseButton;
			OkButtonLabel.text = aAcceptButtonText;
			CancelButtonLabel.text = aCancelButtonText;
			MessageLabel.text = aText;
			HeadingLabel.text = aHeading;
			mOnAcceptAction = onAccept;
			mOnCancelAction = onCancel;
			mOnCloseAction = onClose;
			mMessageBoxType = MessageBoxType.TWO_BUTTON;
			
			OkButton.gameObject.SetActive(true);
			CancelButton.gameObject.SetActive(true);
			DoneButton.gameObject.SetActive(false);
			
			ShowWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime);
		}
	}
	
	public void SetText(string aText){
		MessageLabel.text = aText;
	}
	
	public void SetHeading(string aText){
		HeadingLabel.text = aText;
	}
	
	void Update()
	{
	}
	
	public void OnCloseButtonClicked()
	{
		PlayButtonSound();
		CloseWidget();
	}
	
	public void CloseWidget()
	{
		// The callbacks and the nulling run inside the hide completion, before
		// onInternalClosedEvent fires. A queued box therefore opens with its own callbacks intact.
		HideWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime, onComplete: () => {
			
			if (mMessageBoxType == MessageBoxType.ONE_BUTTON) {
				
				if (mOnCloseAction != null) {
					mOnCloseAction();
				}
			}
			else if (mMessageBoxType == MessageBoxType.TWO_BUTTON) {
				
				// Closing a two-button box counts as a cancel unless the close-only flag is set.
				// The close callback runs in both cases.
				if (!this.mCloseOnlyCloseButton) {
					if (mOnCancelAction != null) {
						mOnCancelAction();
					}
				}
				
				if (mOnCloseAction != null) {
					mOnCloseAction();
				}
			}
			
			mOnAcceptAction = null;
			mOnCancelAction = null;
			mOnCloseAction = null;
			mOnDoneAction = null;
		});
	}
	
	public void OnDoneButtonClicked()
	{
		PlayButtonSound();
		
		// With the close-only flag, the box stays open and its callbacks are kept, so the button
		// can fire again.
		if (mCloseOnlyCloseButton) {
			
			if (mOnDoneAction != null) {
				mOnDoneAction();
			}
			return;
		}
		
		HideWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime, onComplete: () => {
			
			if (mOnDoneAction != null) {
				mOnDoneAction();
			}
			
			mOnAcceptAction = null;
			mOnCancelAction = null;
			mOnCloseAction = null;
			mOnDoneAction = null;
		});
	}
	
	public void OnOkButtonClicked()
	{
		PlayButtonSound();
		
		if (mCloseOnlyCloseButton) {
			
			if (mOnAcceptAction != null) {
				mOnAcceptAction();
			}
			return;
		}
		
		HideWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime, onComplete: () => {
			
			if (mOnAcceptAction != null) {
				mOnAcceptAction();
			}
			
			mOnAcceptAction = null;
			mOnCancelAction = null;
			mOnCloseAction = null;
			mOnDoneAction = null;
		});
	}
	
	public void OnCancelButtonClicked()
	{
		PlayButtonSound();
		
		if (mCloseOnlyCloseButton) {
			
			if (mOnCancelAction != null) {
				mOnCancelAction();
			}
			return;
		}
		
		HideWidget(duration: Config.MenuTranstitionTime, delay: Config.MenuDelayTime, onComplete: () => {
			
			if (mOnCancelAction != null) {
				mOnCancelAction();
			}
			
			mOnAcceptAction = null;
			mOnCancelAction = null;
			mOnCloseAction = null;
			mOnDoneAction = null;
		});
	}
	
	void HideWidget(float duration = 0.0f, float delay = 0.0f, Action onComplete = null)
	{
		// The filter fades with the same timing but has no completion of its own. All follow-up
		// work hangs off the root widget's hide.
		mFilterSpriteAnimEn.Hide(duration: duration, delay: delay, onComplete: null);
		mRootWidgetAnimEn.Hide(duration: duration, delay: delay, onComplete: () => {
			
			// The caller's completion runs while mShowing is still true, so a callback that opens
			// another box is queued and shown just below.
			if (onComplete != null)
				onComplete();
			
			mShowing = false;
			
			if (this.onInternalClosedEvent != null) {
				this.onInternalClosedEvent();
			}
		} , 
			onEachIterationComplete: null,
			iterations: -1,
			deactivateAfterAnimation: true);
	}
	
	void ShowWidget(float duration = 0.0f, float delay = 0.0f, Action onComplete = null)
	{
		// Resets a counter that no other code in this class reads.
		maxRecursiveCall = 2.0f;
		
		// Set before the animation starts, not on completion, so calls that arrive while it plays
		// are queued.
		mShowing = true;
		mRootWidgetAnimEn.Show(duration: duration, delay: delay, onComplete: () => {
			if (onComplete != null)
				onComplete();
		}, 
			onEachIterationComplete: null,
			iterations: 1,
			deactivateAfterAnimation: true);
		
		mFilterSpriteAnimEn.Show(duration: duration, delay: delay, onComplete: null);
	}
}
