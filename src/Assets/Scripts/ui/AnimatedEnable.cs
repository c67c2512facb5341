using System;
using UnityEngine;

/// <summary>
/// Shows and hides a widget over frames: from where it is to its shown state (the one it had when this was made)
/// or its hidden state, then calls back. A hidden widget is deactivated unless told otherwise.
/// Callers pass iterations 0, 1 or -1: each means one run, after which both callbacks fire once.
/// </summary>
public abstract class AnimatedEnable
{
	protected readonly UIWidget mWidget;
	protected Vector3 mShown, mHidden;
	private int mRun;
	private Action mOnComplete;

	public bool IsShowing { get; private set; }
	public bool IsHiding { get; private set; }
	public bool IsRunning { get { return IsShowing || IsHiding; } }

	protected AnimatedEnable(UIWidget aWidget)
	{
		mWidget = aWidget;
		mShown = Value;
	}

	protected abstract Vector3 Value { get; set; }

	public void Show(float duration = 0.0f, float delay = 0.0f, Action onComplete = null, Action onEachIterationComplete = null, int iterations = 1, bool deactivateAfterAnimation = true, bool mInvokeOnlyOnce = false, int mEaseType = 0)
	{
		mWidget.gameObject.SetActive(true);
		Animate(true, duration, delay, onComplete, onEachIterationComplete, false, mEaseType);
	}

	public void Hide(float duration = 0.0f, float delay = 0.0f, Action onComplete = null, Action onEachIterationComplete = null, int iterations = 1, bool deactivateAfterAnimation = true, bool mInvokeOnlyOnce = false, int mEaseType = 0)
	{
		Animate(false, duration, delay, onComplete, onEachIterationComplete, deactivateAfterAnimation, mEaseType);
	}

	/// <summary>Stops the running animation where it is; its onComplete fires when dispatchCanceledEvent.</summary>
	public void Cancel(bool dispatchCanceledEvent = false)
	{
		++mRun;
		Action onComplete = mOnComplete;
		bool running = IsRunning;
		IsShowing = IsHiding = false;
		mOnComplete = null;
		if (running && dispatchCanceledEvent && onComplete != null)
			onComplete();
	}

	private void Animate(bool show, float duration, float delay, Action onComplete, Action onEachIterationComplete, bool deactivate, int easeType)
	{
		Cancel();
		int run = mRun;
		IsShowing = show;
		IsHiding = !show;
		mOnComplete = onComplete;
		Vector3 target = show ? mShown : mHidden;
		UITools.Animate(() => run == mRun && mWidget, duration, delay, easeType, () =>
		{
			Vector3 from = Value;
			return t => Value = Vector3.Lerp(from, target, t);
		}, () =>
		{
			IsShowing = IsHiding = false;
			mOnComplete = null;
			if (deactivate)
				mWidget.gameObject.SetActive(false);
			if (onEachIterationComplete != null)
				onEachIterationComplete();
			if (onComplete != null)
				onComplete();
		});
	}
}
