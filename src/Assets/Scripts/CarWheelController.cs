/*
 * Fans driver inputs out to four CarWheel instances and gathers their readings back. Motor torque
 * is smoothed and split by DiffType: 0 drives the rear pair, 1 the front pair and 2 all four; any
 * other value sends no new torque. Braking is split 45/55 front to rear, the handbrake goes only
 * to the rear, and steering only to the front. Init must be called before either tick, and both
 * ticks do nothing until all four wheels are assigned.
 */
using UnityEngine;

public class CarWheelController : MonoBehaviour 
{
	public int DiffType;

	public CarWheel mWheelDravatroFL;
	public CarWheel mWheelDravatroFR;
	public CarWheel mWheelDravatroRL;
	public CarWheel mWheelDravatroRR;
	
	/// <summary>
	/// Smoothed torque that persists between calls; SetMotorTorque eases it toward the requested
	/// value.
	/// </summary>
	private float mMotorTorque;
	
	private CarController mCarcontroller;

	private float mRpm;

	private bool mWheelsReady;
	
	public void Init (CarController carController)
	{
		mCarcontroller = carController;
		
		mWheelDravatroFL.Init (carController);
		mWheelDravatroFR.Init (carController);
		mWheelDravatroRL.Init (carController);
		mWheelDravatroRR.Init (carController);
	}
	
	public void SetMotorTorque (float aTorque)
	{
		// Moves a fraction fixedDeltaTime × 5 of the way on each call. With a 0.02 s step, a jump
		// from 0 to 1000 reaches 100 after one call. In mode 2, that 100 becomes 24 per front
		// wheel and 26 per rear wheel.
		mMotorTorque = Mathf.Lerp (mMotorTorque, aTorque, Time.fixedDeltaTime * 5f);
		if (DiffType == 0) {
			CarWheel wheelRL = GetWheelDravatroByIndex (2);
			CarWheel wheelRR = GetWheelDravatroByIndex (3);
			wheelRL.SetMotorTorque (mMotorTorque / 2);
			wheelRR.SetMotorTorque (mMotorTorque / 2);
		} else if (DiffType == 1) {
			CarWheel wheelFL = GetWheelDravatroByIndex (0);
			CarWheel wheelFR = GetWheelDravatroByIndex (1);
			wheelFL.SetMotorTorque (mMotorTorque / 2);
			wheelFR.SetMotorTorque (mMotorTorque / 2);
		} else if (DiffType == 2) {
			CarWheel wheelFL = GetWheelDravatroByIndex (0);
			CarWheel wheelFR = GetWheelDravatroByIndex (1);
			CarWheel wheelRL = GetWheelDravatroByIndex (2);
			CarWheel wheelRR = GetWheelDravatroByIndex (3);
			wheelFL.SetMotorTorque (mMotorTorque * 0.48f / 2);
			wheelFR.SetMotorTorque (mMotorTorque * 0.48f / 2);
			wheelRL.SetMotorTorque (mMotorTorque * 0.52f / 2);
			wheelRR.SetMotorTorque (mMotorTorque * 0.52f / 2);
		}
	}
	
	public void SetHandBrakeTorque (float aTorque)
	{
		CarWheel wheelRL = GetWheelDravatroByIndex (2);
		CarWheel wheelRR = GetWheelDravatroByIndex (3);
		wheelRL.SetHandBrakeTorque (aTorque);
		wheelRR.SetHandBrakeTorque (aTorque);
	}

	public void SetBrakeTorque (float aTorque)
	{
		CarWheel wheelFL = GetWheelDravatroByIndex (0);
		CarWheel wheelFR = GetWheelDravatroByIndex (1);
		CarWheel wheelRL = GetWheelDravatroByIndex (2);
		CarWheel wheelRR = GetWheelDravatroByIndex (3);
		// Each wheel gets its fraction of the full input rather than half of it: an input of 100
		// gives 45 to each front wheel and 55 to each rear wheel.
		wheelFL.SetBrakeTorque (aTorque * 0.45f);
		wheelFR.SetBrakeTorque (aTorque * 0.45f);
		wheelRL.SetBrakeTorque (aTorque * 0.55f);
		wheelRR.SetBrakeTorque (aTorque * 0.55f);
	}

	public void SetSteer (float aSteer)
	{
		CarWheel wheelFL = GetWheelDravatroByIndex (0);
		CarWheel wheelFR = GetWheelDravatroByIndex (1);
		wheelFL.SetSteer (aSteer);
		wheelFR.SetSteer (aSteer);
	}

	public float GetTotalRPM()
	{
		float totalRpm = 0f;
		if (DiffType == 0)
		{
			CarWheel wheelRL = GetWheelDravatroByIndex (2);
			CarWheel wheelRR = GetWheelDravatroByIndex (3);

			// Averages the rpm of the driven wheels only.
			totalRpm = wheelRL.getRPM()/2 + wheelRR.getRPM()/2;
		}
		else if (DiffType == 1)
		{
			CarWheel wheelFL = GetWheelDravatroByIndex (0);
			CarWheel wheelFR = GetWheelDravatroByIndex (1);
			
			totalRpm = wheelFL.getRPM()/2 + wheelFR.getRPM()/2;
		}
		else if (DiffType == 2)
		{
			CarWheel wheelFL = GetWheelDravatroByIndex (0);
			CarWheel wheelFR = GetWheelDravatroByIndex (1);
			CarWheel wheelRL = GetWheelDravatroByIndex (2);
			CarWheel wheelRR = GetWheelDravatroByIndex (3);

			totalRpm = wheelFL.getRPM()/4 + wheelFR.getRPM()/4 + wheelRL.getRPM()/4 + wheelRR.getRPM()/4;
		}
		// Then eases the stored value toward that average by fixedDeltaTime per call, about 2%
		// with a 0.02 s step, so the result lags sudden changes.
		mRpm = Mathf.Lerp(mRpm, totalRpm, Time.fixedDeltaTime);
		return mRpm;
	}

	public float GetRPM(int aWheeIndex)
	{
		CarWheel wheel = GetWheelDravatroByIndex (aWheeIndex);

		return wheel.getRPM ();
	}

	public void SetParticleEmissionsEnabled (bool enabled)
	{
		CarWheel wheelFL = GetWheelDravatroByIndex (0);
		CarWheel wheelFR = GetWheelDravatroByIndex (1);
		CarWheel wheelRL = GetWheelDravatroByIndex (2);
		CarWheel wheelRR = GetWheelDravatroByIndex (3);
		
		wheelFL.SetParticleEmissionsEnabled (enabled);
		wheelFR.SetParticleEmissionsEnabled (enabled);
		wheelRL.SetParticleEmissionsEnabled (enabled);
		wheelRR.SetParticleEmissionsEnabled (enabled);
	}

	/// <summary>
	/// Maps 0 to 3 to FL, FR, RL and RR, and returns null for any other index, so GetRPM needs an
	/// index in that range.
	/// </summary>
	private CarWheel GetWheelDravatroByIndex(int aWheelIndex)
	{
		CarWheel outWheel = null;
		
		if (aWheelIndex == 0) {
			outWheel = mWheelDravatroFL;
		} else if (aWheelIndex == 1) {
			outWheel = mWheelDravatroFR;
		} else if (aWheelIndex == 2) {
			outWheel = mWheelDravatroRL;
		} else if (aWheelIndex == 3) {
			outWheel = mWheelDravatroRR;
		}
		return outWheel;
	}
	
	/// <summary>
	/// Each wheel's GetDrift is 0 or 2, so the sum ranges from 0 to 8 in steps of 2.
	/// </summary>
	public float GetAllWheelDriftSum ()
	{
		return mWheelDravatroFL.GetDrift () + mWheelDravatroFR.GetDrift () + mWheelDravatroRL.GetDrift () + mWheelDravatroRR.GetDrift ();
	}
	
	void Awake ()
	{

	}

	public void Tick (float dt)
	{
		if (!AreWheelsReady()) {
			return;
		}
		mWheelDravatroFL.Tick (dt);
		mWheelDravatroFR.Tick (dt);
		mWheelDravatroRL.Tick (dt);
		mWheelDravatroRR.Tick (dt);
	}
	
	public void TickNonPhysical (float dt)
	{
		if (!AreWheelsReady()) {
			return;
		}
		mWheelDravatroFL.TickNonPhysical (dt);
		mWheelDravatroFR.TickNonPhysical (dt);
		mWheelDravatroRL.TickNonPhysical (dt);
		mWheelDravatroRR.TickNonPhysical (dt);
    }

	private bool AreWheelsReady()
	{
		// All four references are checked again on every tick.
		mWheelsReady = mWheelDravatroFL != null &&
			mWheelDravatroFR != null &&
			mWheelDravatroRL != null &&
			mWheelDravatroRR != null;
		return mWheelsReady;
    }
}
