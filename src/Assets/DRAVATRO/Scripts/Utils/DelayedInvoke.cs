using System;
using UnityEngine;

/// <summary>Calls an action once after a delay (unscaled time, at least a frame), on the frames of the host; Cancel stops it.</summary>
public class DelayedInvoke
{
	private readonly CoroutineThread mThread = new CoroutineThread();

	private DelayedInvoke()
	{
	}

	public DelayedInvoke(MonoBehaviour aHost, float aDelay, Action aAction)
	{
		mThread.Tick(aHost, aDelay, null, aAction);
	}

	public static DelayedInvoke GetNewInstance()
	{
		return new DelayedInvoke();
	}

	public void InvokeLater<T>(MonoBehaviour aHost, float aDelay, Action<T> aAction, T aValue)
	{
		mThread.Tick(aHost, aDelay, null, () => aAction(aValue));
	}

	public void Cancel()
	{
		mThread.Cancel();
	}
}
