/*
 * Watches the Rigidbody on the behaviour's GameObject once per frame, using a coroutine started on
 * that behaviour. It calls OnComplete once the body has stayed below a speed threshold for longer
 * than a set time. Cancel or running past maxTime ends the watch without calling it.
 */
using UnityEngine;
using System;
using System.Collections;

public class StopSensor
{
	private GameObject		mObject;
	private float			mStopVelocityThreshold;
	private float			mStopTimeThreshold;
	private bool			mStopped;
	private float			mStoppedTimer;
	private float			mMaxTime;
	private bool			mCancel;
	private bool			mIsRunning;


	public StopSensor(MonoBehaviour behaviour, float stopVelocityThreshold, float stopTimeThreshold, float maxTime, Action onComplete)
	{
		mObject = behaviour.gameObject;

		mStopVelocityThreshold = stopVelocityThreshold;
		mStopTimeThreshold = stopTimeThreshold;
		OnComplete = onComplete;
		mStopped = false;
		mStoppedTimer = mStopTimeThreshold;
		mMaxTime = maxTime;
		mCancel = false;
		mIsRunning = true;

		if(behaviour != null && behaviour.enabled)
		{
			behaviour.StartCoroutine(Tick());
		}
	}


	public void Cancel()
	{
		mCancel = true;
	}

	public bool IsRunning()
	{
		return mIsRunning;
	}


    // ========================================================================

    private event Action OnComplete;


	IEnumerator Tick()
	{
		while(true)
		{
			mMaxTime -= Time.deltaTime;
			if(mMaxTime < 0f || mCancel)
			{
				mIsRunning = false;
				yield break;
			}

			float velocitySqr = mObject.GetComponent<Rigidbody>().velocity.sqrMagnitude;
			// Squared values avoid a square root: a threshold of 0.1 counts as stopped when
			// sqrMagnitude is below 0.01.
			if(mStopVelocityThreshold * mStopVelocityThreshold > velocitySqr)
			{
				mStoppedTimer -= Time.deltaTime;
			}
			else
			{
				// Any frame at or above the threshold restarts the countdown, so the stillness
				// must be unbroken.
				mStoppedTimer = mStopTimeThreshold;
			}

			if(mStoppedTimer < 0f)
			{
				if(OnComplete != null)
				{
					OnComplete();
				}
				mIsRunning = false;
				yield break;
			}
			yield return null;
		}
	}	
}
