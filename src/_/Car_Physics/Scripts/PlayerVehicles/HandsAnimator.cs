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
	public void ShiftGear(int gear, Action onHandOnGear)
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
}
