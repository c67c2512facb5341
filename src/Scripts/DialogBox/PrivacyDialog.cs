using UnityEngine;

public class PrivacyDialog : MonoBehaviour {
	
	public UIWidget MenuRoot;
	public UIWidget FilterSprite;
	public Transform SoundController;

	private PositionAnimatedEnable mRootWidgetAnimEn;
	private FadeAnimatedEnable mFilterSpriteAnimEn;
	private IMenuSoundInterface mSound;
	private System.Action mAcceptAction;
	private System.Action mReadPrivacy;
	private bool mOpened;
	private float mTransititionTime = 0.1f;
	
	private void Start() {
		if (SoundController != null) {
			mSound = SoundController.GetComponent<IMenuSoundInterface>();
		}

		mRootWidgetAnimEn = new PositionAnimatedEnable(MenuRoot,
			new Vector3(
				0, 
				UIRootUtils.RootCoordinates(MenuRoot.transform.position).y + UIRootUtils.Height / 2 + (MenuRoot.height / 2) + 20,
				0));
		mFilterSpriteAnimEn = new FadeAnimatedEnable(FilterSprite, 0);
		// Hides instantly so the dialog starts closed. FadeInUI before Start would meet unset
		// animators.
		HideWidget(0, 0);
	}
	
	public void OnQuitButtonClicked() {
		PlayButtonSound();

		// Quits half a second later, leaving time for the button sound.
		new DelayedInvoke (this, 0.5f, () => {
			Application.Quit ();
		});
	}
	
	public void OnAcceptButtonClicked() {
		PlayButtonSound();

		HideWidget(mTransititionTime, 0, () => {
			if(mAcceptAction != null) {
				mAcceptAction.Invoke();
			}
		});
	}
	
	public void OnPrivacyPolicyButtonClicked() {
		PlayButtonSound();

		if(mReadPrivacy != null) {
			mReadPrivacy.Invoke();
		}
	}
	
	public bool IsOpen() {
		return mOpened;
	}

	public void FadeInUI(float time, float delay, System.Action onComplete, System.Action onAccept, System.Action onReadPrivacy) {

		mAcceptAction = onAccept;
		mReadPrivacy = onReadPrivacy;
		// OnAcceptButtonClicked reuses this duration for its hide.
		mTransititionTime = time;

		ShowWidget (time, delay, () => {
			if(onComplete != null) {
				onComplete.Invoke();
			}
		});
	}

	public void FadeOutUI(float time, float delay, System.Action onComplete) {
		HideWidget(time, delay, () => {
			if(onComplete != null) {
				onComplete.Invoke();
			}
		});
	}
	
	private void HideWidget(float duration, float delay, System.Action onComplete = null) {
		mFilterSpriteAnimEn.Hide(duration, delay);
		mRootWidgetAnimEn.Hide(duration, delay, () => {
			mOpened = false;
			if(onComplete != null) {
				onComplete.Invoke();
			}
		});
	}
	
	private void ShowWidget(float duration, float delay, System.Action onComplete = null) {
		mRootWidgetAnimEn.Show(duration, delay, () => {
			if(onComplete != null) {
				onComplete.Invoke();
			}
		});
		mFilterSpriteAnimEn.Show(duration, delay);
		// Set as soon as showing starts, but cleared only when the hide animation finishes, so
		// IsOpen stays true through both fades.
		mOpened = true;
	}
	
	private void PlayButtonSound() {
		if(mSound != null) {
			mSound.PlayButtonSound();
		}
	}
}
