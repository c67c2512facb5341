using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts Value down from Interval on the frames of a host (unscaled or game time); at zero it stops and fires
/// OnTick and the tick callback once. With a sub tick, OnIntegerSubTick gets the whole seconds left every sub tick.
/// </summary>
public class DRAVATROTimer
{
	public event Action OnTick;
	public event Action<int> OnIntegerSubTick;

	private readonly float mSubTick;
	private readonly bool mUnscaledTime;
	private Action mTickCallback;
	private MonoBehaviour mHost;
	private Coroutine mRoutine;
	private float mElapsed;

	public float Interval { get; set; }
	public float Value { get; set; }
	public bool IsRunning { get; private set; }
	public bool IsPaused { get; private set; }

	public DRAVATROTimer(float aInterval, string aName, bool aUnscaledTime) : this(aInterval, aName, 0.0f, aUnscaledTime)
	{
	}

	public DRAVATROTimer(float aInterval, string aName, float aSubTick, bool aUnscaledTime)
	{
		Interval = aInterval;
		Value = aInterval;
		mSubTick = aSubTick;
		mUnscaledTime = aUnscaledTime;
	}

	/// <summary>Starts from Interval, or goes on from where Pause left it.</summary>
	public void Start(MonoBehaviour aHost)
	{
		if (mRoutine != null)
			mHost.StopCoroutine(mRoutine);
		if (!IsPaused)
		{
			Value = Interval;
			mElapsed = 0.0f;
		}
		IsPaused = false;
		IsRunning = true;
		mHost = aHost;
		mRoutine = aHost.StartCoroutine(Run());
	}

	public void Pause()
	{
		if (mRoutine != null)
			mHost.StopCoroutine(mRoutine);
		mRoutine = null;
		IsRunning = false;
		IsPaused = true;
	}

	public void Reset()
	{
		Value = Interval;
	}

	public void SetTickCallback(Action aCallback)
	{
		mTickCallback = aCallback;
	}

	private IEnumerator Run()
	{
		while (Value > 0.0f)
		{
			yield return null;
			float dt = mUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
			Value -= dt;
			if (mSubTick > 0.0f && Mathf.FloorToInt((mElapsed + dt) / mSubTick) > Mathf.FloorToInt(mElapsed / mSubTick) && OnIntegerSubTick != null)
				OnIntegerSubTick(Mathf.CeilToInt(Value));
			mElapsed += dt;
		}
		Value = 0.0f;
		IsRunning = false;
		mRoutine = null;
		if (OnTick != null)
			OnTick();
		if (mTickCallback != null)
			mTickCallback();
	}
}
