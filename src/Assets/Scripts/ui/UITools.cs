using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// What the UI animations share: their ease types and the frames they run on (unscaled time, on a host kept across scenes).
/// Ease types: 0 linear, 1 ease in, 2 ease out.
/// </summary>
public static class UITools
{
	public const int AnimateShowEaseType = 2;
	public const int AnimateHideEaseType = 1;

	private class Host : MonoBehaviour { }

	private static Host mHost;

	/// <summary>
	/// After delay, calls begin for the per-frame step, steps it with the eased blend from 0 to 1 over duration and then calls done.
	/// Stops without done once alive is false. With no duration and no delay it all happens at once.
	/// </summary>
	public static void Animate(Func<bool> alive, float duration, float delay, int easeType, Func<Action<float>> begin, Action done)
	{
		if (mHost == null)
		{
			GameObject host = new GameObject("UITools");
			UnityEngine.Object.DontDestroyOnLoad(host);
			mHost = host.AddComponent<Host>();
		}
		mHost.StartCoroutine(Run(alive, duration, delay, easeType, begin, done));
	}

	private static IEnumerator Run(Func<bool> alive, float duration, float delay, int easeType, Func<Action<float>> begin, Action done)
	{
		float start = Time.unscaledTime + delay;
		while (Time.unscaledTime < start)
		{
			yield return null;
			if (!alive()) yield break;
		}
		Action<float> step = begin();
		while (Time.unscaledTime < start + duration)
		{
			float t = (Time.unscaledTime - start) / duration;
			step(easeType == 1 ? t * t : easeType == 2 ? t * (2f - t) : t);
			yield return null;
			if (!alive()) yield break;
		}
		step(1f);
		if (done != null) done();
	}
}
