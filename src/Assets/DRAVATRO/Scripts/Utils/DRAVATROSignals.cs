using UnityEngine;

/// <summary>
/// Mathf.SmoothDamp that keeps its own velocity between calls.
/// </summary>
public class DRAVATROSmoothDamp
{
	private float mVelocity;

	public float SmoothDamp(float current, float target, float smoothTime)
	{
		return SmoothDamp(current, target, smoothTime, Mathf.Infinity, Time.deltaTime);
	}

	public float SmoothDamp(float current, float target, float smoothTime, float maxSpeed, float deltaTime)
	{
		return Mathf.SmoothDamp(current, target, ref mVelocity, smoothTime, maxSpeed, deltaTime);
	}
}

/// <summary>
/// Mathf.SmoothDampAngle that keeps its own velocity between calls.
/// </summary>
public class DRAVATROSmoothDampAngle
{
	private float mVelocity;

	public float SmoothDampAngle(float current, float target, float smoothTime, float maxSpeed, float deltaTime)
	{
		return Mathf.SmoothDampAngle(current, target, ref mVelocity, smoothTime, maxSpeed, deltaTime);
	}
}

/// <summary>
/// Goes from From to To in the given time, a step each call; Reset starts over.
/// </summary>
public class DRAVATROLerp
{
	public float From;
	public float To;
	private float mTime;

	public void Reset()
	{
		mTime = 0f;
	}

	public float Lerp(float dt, float duration)
	{
		mTime += dt;
		return Mathf.Lerp(From, To, duration > 0f ? mTime / duration : 1f);
	}
}

/// <summary>
/// True once the input has stayed true for the delay.
/// </summary>
public class DRAVATROOnDelayTimer
{
	private float mDelay;
	private float mElapsed;

	public DRAVATROOnDelayTimer(float delay)
	{
		mDelay = delay;
	}

	public bool Run(bool input, float dt)
	{
		mElapsed = input ? mElapsed + dt : 0f;
		return input && mElapsed >= mDelay;
	}
}

/// <summary>
/// True while the input is true and for the delay after it goes false.
/// </summary>
public class DRAVATROOffDelayTimer
{
	private float mDelay;
	private float mElapsed;

	public DRAVATROOffDelayTimer(float delay)
	{
		mDelay = delay;
		mElapsed = delay;
	}

	public bool Run(bool input, float dt)
	{
		mElapsed = input ? 0f : mElapsed + dt;
		return input || mElapsed < mDelay;
	}
}

/// <summary>
/// Rising edge: true on the call where the value turns true.
/// </summary>
public class SBKREdge
{
	private bool mLast;

	public bool IsRised(bool value)
	{
		bool rised = value && !mLast;
		mLast = value;
		return rised;
	}
}
