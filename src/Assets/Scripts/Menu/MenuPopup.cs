using System;
using UnityEngine;

/// <summary>
/// A menu popup that slides in over a faded filter and slides out when closed (as RateUsMenuManager does).
/// </summary>
public class MenuPopup : MonoBehaviour
{
	public UIWidget MenuRoot;
	public UIWidget FilterSprite;
	public Transform SoundController;

	private PositionAnimatedEnable mRootWidgetAnimEn;
	private FadeAnimatedEnable mFilterSpriteAnimEn;
	private IMenuSoundInterface mSound;

	private bool mOpened;
	protected float mTransititionTime = 0.1f;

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
		PlayButtonSound();
		HideWidget(mTransititionTime, 0);
	}

	public virtual void FadeInUI(float time, float delay)
	{
		mTransititionTime = time;
		mRootWidgetAnimEn.Show(time, delay, null, mEaseType: UITools.AnimateShowEaseType, mInvokeOnlyOnce: true);
		mFilterSpriteAnimEn.Show(time, delay);
		mOpened = true;
	}

	public bool IsOpen()
	{
		return mOpened;
	}

	protected void HideWidget(float duration, float delay, Action onComplete = null)
	{
		mFilterSpriteAnimEn.Hide(duration, delay);
		mRootWidgetAnimEn.Hide(duration, delay, () =>
		{
			mOpened = false;
			if (onComplete != null)
			{
				onComplete();
			}
		}, mEaseType: UITools.AnimateHideEaseType, mInvokeOnlyOnce: true);
	}

	protected void PlayButtonSound()
	{
		if (mSound != null)
		{
			mSound.PlayButtonSound();
		}
	}
}
