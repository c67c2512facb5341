using UnityEngine;

/// <summary>
/// The player's controls: the race's buttons (throttle, brake, turn, gears, nitro), the tilt of the device or the
/// steering wheel, as the controller mode chooses (0, 1 buttons; 2, 3 tilt; 4, 5 wheel), drive the player's vehicle
/// while inputs are enabled. Held buttons are kept while disabled and drive the vehicle again once enabled.
/// </summary>
public class IOManager : DRAVATROSingleManager<IOManager>
{
	private GameManager mGameManager;
	private IVehicleControlInterface mVehicle;
	private float mSensitivity;
	private int mControllerMode;
	private bool mInputsEnabled;

	private bool mThrottle;
	private bool mBrake;
	private bool mHandBrake;
	private bool mTurnLeft;
	private bool mTurnRight;
	private bool mNitro;
	private float mSteer;
	private float mWheelSteer;

	public void Init(GameManager aGameManager, IVehicleControlInterface aVehicle, float aSensitivity, int aControllerMode)
	{
		mGameManager = aGameManager;
		mVehicle = aVehicle;
		mSensitivity = aSensitivity;
		mControllerMode = aControllerMode / 2;
		mInputsEnabled = false;
	}

	public void SetInputsEnabled(bool aEnabled)
	{
		mInputsEnabled = aEnabled;
		if (!aEnabled)
		{
			mSteer = 0f;
			mVehicle.SetThrottle(0f);
			mVehicle.SetBrake(0f);
			mVehicle.SetHandBrake(0f);
			mVehicle.SetSteer(0f);
			mVehicle.UseNitro(false);
		}
	}

	private void Update()
	{
		if (!mInputsEnabled)
		{
			return;
		}

		if (mControllerMode == 1)
		{
			mSteer = Mathf.Clamp(Input.acceleration.x * (1f + 2f * mSensitivity), -1f, 1f);
		}
		else if (mControllerMode == 2)
		{
			mSteer = mWheelSteer;
		}
		else
		{
			// a held button turns the wheel further the longer it is held; let go, the wheel is straight
			float target = (mTurnRight ? 1f : 0f) - (mTurnLeft ? 1f : 0f);
			mSteer = target == 0f ? 0f : Mathf.MoveTowards(mSteer, target, Time.deltaTime * (0.5f + mSensitivity));
		}

		mVehicle.SetThrottle(mThrottle ? 1f : 0f);
		mVehicle.SetBrake(mBrake ? 1f : 0f);
		mVehicle.SetHandBrake(mHandBrake ? 1f : 0f);
		mVehicle.SetSteer(mSteer);
		mVehicle.UseNitro(mNitro);
	}

	public void ChangeNextCamera()
	{
		mGameManager.ChangeCamera();
	}

	public void SetSteer(float aSteer)
	{
		mWheelSteer = aSteer;
	}

	public void OnThrottlePressed() { mThrottle = true; }
	public void OnThrottleReleased() { mThrottle = false; }
	public void OnBrakePressed() { mBrake = true; }
	public void OnBrakeReleased() { mBrake = false; }
	public void OnHandBrakePressed() { mHandBrake = true; }
	public void OnHandBrakeReleased() { mHandBrake = false; }
	public void OnTurnLeftPressed() { mTurnLeft = true; }
	public void OnTurnLeftReleased() { mTurnLeft = false; }
	public void OnTurnRightPressed() { mTurnRight = true; }
	public void OnTurnRightReleased() { mTurnRight = false; }

	public void OnShiftUpButtonPressed() { if (mInputsEnabled) mVehicle.SetIncrementGear(true); }
	public void OnShiftUpButtonReleased() { mVehicle.SetIncrementGear(false); }
	public void OnShiftDownButtonPressed() { if (mInputsEnabled) mVehicle.SetDecrementGear(true); }
	public void OnShiftDownButtonReleased() { mVehicle.SetDecrementGear(false); }
	public void OnSelectorButtonPressed() { if (mInputsEnabled) mVehicle.SetSelector(true); }
	public void OnSelectorButtonReleased() { mVehicle.SetSelector(false); }
	public void OnNitroButtonPressed() { mNitro = true; }
	public void OnNitroButtonReleased() { mNitro = false; }
}
