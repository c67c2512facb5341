using System;
using UnityEngine;

/// <summary>
/// The driver's hands: on the steering wheel, or on the gear lever for a shift.
/// </summary>
public class HandsAnimator : MonoBehaviour
{
	public Transform SteeringHands;
	public float SteerAngle = 47f;
	public float HandToGearTime = 0.15f;

	private bool mHandOnGear;
	private bool mHandOnHandbrake;
	private int mHandbrakeRequest;

	public bool IsHandOnGear()
	{
		return mHandOnGear;
	}

	public void SetSteer(float steer)
	{
		if (SteeringHands != null && !mHandOnGear)
		{
			SteeringHands.localRotation = Quaternion.Euler(0f, 0f, SteerAngle * steer);
		}
	}

	/// <summary>Moves a hand to the lever; onHandOnGear runs when it is there. A shift without a callback brings the hand back.</summary>
	public void ShiftGear(int gear, Action onHandOnGear = null)
	{
		mHandOnGear = true;
		new DelayedInvoke(this, HandToGearTime, () =>
		{
			mHandOnGear = onHandOnGear != null;
			if (onHandOnGear != null)
			{
				onHandOnGear();
			}
		});
	}

	public bool IsHandOnHandbrake()
	{
		return mHandOnHandbrake;
	}

	/// <summary>Moves a hand to the handbrake to pull it (onHandOnHandbrake runs when it is there), or back to the wheel.</summary>
	public void Handbrake(bool pull, Action onHandOnHandbrake = null)
	{
		if (!pull || mHandOnHandbrake)
		{
			mHandbrakeRequest++;
			mHandOnHandbrake = pull;
			return;
		}
		int request = mHandbrakeRequest;
		new DelayedInvoke(this, HandToGearTime, () =>
		{
			if (request != mHandbrakeRequest)
			{
				return;
			}
			mHandOnHandbrake = true;
			if (onHandOnHandbrake != null)
			{
				onHandOnHandbrake();
			}
		});
	}
}
