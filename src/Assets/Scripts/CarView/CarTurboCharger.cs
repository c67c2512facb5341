/*
 * Models turbo spool as a value from 0 to 1 that eases toward 1 while throttle is held and toward
 * 0 when it is released. It raises OnDischargeEvent once per charge, when throttle drops after the
 * charge passed 0.95.
 */
using System;

public class CarTurboCharger
{
    private float mThrottleInput;
    private float mTurboCharge;
    private bool chargedFlag;

    public CarTurboCharger()
    {
        mThrottleInput = 0f;
        mTurboCharge = 0f;
        chargedFlag = false;
    }

    public float FeedTurbo( float dt, float throttle, float turboDelay )
    {
        throttle = UnityEngine.Mathf.Clamp01( throttle );

        bool throttleUP = throttle > 0.1f;
        if ( throttleUP )
        {
            mTurboCharge = UnityEngine.Mathf.Lerp( mTurboCharge, 1f, dt * throttle*turboDelay );
            if ( mTurboCharge > 0.95f )
            {
                chargedFlag = true;
            }
        }
        else
        {
            mTurboCharge = UnityEngine.Mathf.Lerp( mTurboCharge, 0f, dt * 2f*turboDelay );
            if ( OnDischargeEvent != null && chargedFlag )
            {
                chargedFlag = false;
                // The argument is the previous call's throttle minus the current one, e.g. 1.0 −
                // 0.05 = 0.95.
                OnDischargeEvent( mThrottleInput - throttle );
            }
        }
        mThrottleInput = throttle;

        return mTurboCharge;
    }

    public event Action<float> OnDischargeEvent;
}
