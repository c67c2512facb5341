using System;
using System.Collections;
using UnityEngine;

/// <summary>Calls onTick every frame of the host for the duration (unscaled time), then onComplete; a new Tick replaces the running one.</summary>
public class CoroutineThread
{
	private MonoBehaviour mHost;
	private Coroutine mRoutine;

	public void Tick(MonoBehaviour aHost, float aDuration, Action onTick, Action onComplete = null)
	{
		Cancel();
		mHost = aHost;
		mRoutine = aHost.StartCoroutine(Run(aDuration, onTick, onComplete));
	}

	public void Cancel()
	{
		if (mRoutine != null)
			mHost.StopCoroutine(mRoutine);
		mRoutine = null;
	}

	private IEnumerator Run(float aDuration, Action onTick, Action onComplete)
	{
		float end = Time.unscaledTime + aDuration;
		do
		{
			if (onTick != null)
				onTick();
			yield return null;
		}
		while (Time.unscaledTime < end);
		mRoutine = null;
		if (onComplete != null)
			onComplete();
	}
}
