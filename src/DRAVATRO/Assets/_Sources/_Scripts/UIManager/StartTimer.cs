using System;
using System.Collections;
using UnityEngine;

/// <summary>The countdown before a race: shows the seconds left, then GO, and fires OnComplete (unscaled time).</summary>
public class StartTimer : MonoBehaviour
{
	public event Action OnComplete;

	public UIWidget TimerWidget;
	public UILabel TimerLabel;
	public float Interval = 3f;

	private Coroutine mCountdown;
	private FadeAnimatedEnable mTimerWidgetAE;

	public void Run()
	{
		Stop();
		TimerWidgetAE.Show();
		mCountdown = StartCoroutine(Countdown());
	}

	public void Stop()
	{
		if (mCountdown != null)
		{
			StopCoroutine(mCountdown);
			mCountdown = null;
		}
		TimerWidget.gameObject.SetActive(false);
	}

	public void Hide(float aDuration, float aDelay)
	{
		TimerWidgetAE.Hide(aDuration, aDelay);
	}

	private FadeAnimatedEnable TimerWidgetAE
	{
		get
		{
			if (mTimerWidgetAE == null)
			{
				mTimerWidgetAE = new FadeAnimatedEnable(TimerWidget);
			}
			return mTimerWidgetAE;
		}
	}

	private IEnumerator Countdown()
	{
		for (float left = Interval; left > 0f; left -= 1f)
		{
			TimerLabel.text = Mathf.CeilToInt(left).ToString();
			yield return new WaitForSecondsRealtime(Mathf.Min(1f, left));
		}

		TimerLabel.text = "GO";
		mCountdown = null;
		if (OnComplete != null)
		{
			OnComplete();
		}
		Hide(0.3f, 0.5f);
	}
}
