/*
 * Drives one Unity WheelCollider from torque, brake and steer values set beforehand, and turns the
 * wheel's slip into friction, particles, skidmarks and a sound event. Tick is the physical path.
 * It reads the collider's ground hit, rewrites the forward and sideways friction curves from slip,
 * speed and brakes, and then applies torque and steering. TickNonPhysical estimates slip from the
 * controller's local velocity and a raycast hit that must first be stored with
 * SetWheelTransformRaycastHit. Both paths share the slip fields, the cached surface info and the
 * vehicle velocity used by the effects. Init must run before either tick, since both read the car
 * controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarWheel : MonoBehaviour
{
	/// <summary>
	/// Raised on every tick with three values: the surface ID (or -1 when the wheel is not
	/// grounded), the combined slip with negative forward slip weighted by 1.7, and the collider
	/// rpm.
	/// </summary>
	public event Action<int, float, float> WheelSoundEvent;

	public List<GameObject> mParticleEmitters;

	private CarController mCarController;
	private WheelCollider mWheelCollider;
	private float mMotorTorque;
	private float mBrakeTorque;
	private float mHandBrakeTorque;
	private float mSteer;

	private float mLonSlipAbs;
	private float mLatSlipAbs;
	private float mLonSlip;
	private float mLatSlip;
	/// <summary>
	/// Base forward friction values. On each grounded tick, Tick divides them by the friction
	/// factor and scales them for braking, reverse slip and handbrake before writing the forward
	/// curve.
	/// </summary>
	public float LonGrip = 2000f;
	public float LonDrift = 1000f;

	/// <summary>
	/// Base sideways friction values. Tick doubles them below a speed of 8 and lowers them with
	/// forward slip above it.
	/// </summary>
	public float LatGrip = 2000f;
	public float LatDirft = 1500f;

	public bool SkidmarkEnabled = true;
	/// <summary>
	/// Index returned by the skidmark manager for the previous mark, passed back with the next one.
	/// It is -1 whenever the slip falls below the threshold or skidmarks are off.
	/// </summary>
	private int mLastSkidmark = -1;
	/// <summary>
	/// Threshold on the combined slip value handed to HandleWheelSkidmarks, not on lateral slip
	/// alone.
	/// </summary>
	public float SkidStartLateralSlip = 5f;
	
	/// <summary>
	/// Captured once in Awake from the collider's own values. Tick multiplies the stiffness values
	/// by the surface multipliers each time, so the scaling never compounds across ticks.
	/// </summary>
	private float mInitialLatAsymptoteValue;
	private float mInitialLonAsymptoteValue;
	private float mInitialLonStiffness;
	private float mInitialLatStiffness;

	public float AdditionalLatStiffness = 1f;

	/// <summary>
	/// Set true only when the collider reports a ground hit in Tick. It picks the surface ID for
	/// the sound event and gates GetDrift.
	/// </summary>
	private bool mWheelColliderIsOnGround;
	private RaycastHit mWheelTransformRaycastHit;

	private WheelHitInfo wheelHitInfo;
	/// <summary>
	/// Runtime switches kept apart from the public SkidmarkEnabled flag. For marks to be added,
	/// this flag, SkidmarkEnabled and the surface's SkidEnabled must all be true.
	/// </summary>
	private bool mSkidmarkEnabledInternal;
	private bool mParticleEmissionsEnabledInternal;

	private Rigidbody mVehicleBody;
	private Vector3 mVehicleVelocity;
	private float mVehicleSpeed;

	/// <summary>
	/// Coefficients of the velocity-based slip estimate in TickNonPhysical; the third one scales
	/// the skidmark intensity on that path.
	/// </summary>
	private float mTest1 = 3f;
	private float mTest2 = 22f;
	private float mTest3 = 0.5f;
		
	public void Init(CarController carController)
	{
		mCarController = carController;
	}

	/// <summary>
	/// Needs a WheelCollider on this object, a Rigidbody on the root object, and three children
	/// with these exact names, because the emitters are later addressed by position 0, 1 and 2. The
	/// surface info starts at ID 23 so the first tick has a layer to compare against.
	/// </summary>
	void Awake()
	{
		mWheelCollider = GetComponent<WheelCollider>();
		mInitialLatAsymptoteValue = mWheelCollider.sidewaysFriction.asymptoteValue;
		mInitialLonAsymptoteValue = mWheelCollider.forwardFriction.asymptoteValue;
		mInitialLatStiffness = mWheelCollider.sidewaysFriction.stiffness;
		mInitialLonStiffness = mWheelCollider.forwardFriction.stiffness;
		
		wheelHitInfo = DRAVATROSingleManager<WheelHitInfoManager>.Instance.getWheelHitInfo(23);
		mSkidmarkEnabledInternal = true;
		mParticleEmissionsEnabledInternal = true;

		mParticleEmitters = new List<GameObject>();
		mParticleEmitters.Add (this.transform.Find ("WheelParticlesGravel").gameObject);
		mParticleEmitters.Add (this.transform.Find ("WheelParticlesAsphalt").gameObject);
		mParticleEmitters.Add (this.transform.Find ("WheelParticlesMud").gameObject);
		
		mVehicleBody = this.transform.root.gameObject.GetComponent<Rigidbody>();
		mVehicleVelocity = mVehicleBody.velocity;
	}
	
	/// <summary>
	/// Uses the raycast hit stored by SetWheelTransformRaycastHit. If none has been stored, its
	/// collider is null and only the sound event runs, using the last slip values.
	/// </summary>
	public void TickNonPhysical (float dt)
	{
		float aMotorTorque = mMotorTorque;
		
		mVehicleSpeed = mCarController.GetSpeed();

		// Raycasting
		mWheelColliderIsOnGround = false;
		if (mWheelTransformRaycastHit.collider != null) {

			// Set wheel settings (forward/sideways)
			int hitLayer = mWheelTransformRaycastHit.collider.gameObject.layer;
			if (hitLayer != wheelHitInfo.ID) {
				wheelHitInfo = DRAVATROSingleManager<WheelHitInfoManager>.Instance.getWheelHitInfo (hitLayer);
			}

			// Lateral slip is the scaled sideways velocity times 3, plus 22 times the
			// sideways-to-forward ratio with the sign of the sideways part. For a scaled velocity
			// of x = 1, z = 10 this gives 3 + 22 × 0.1 = 5.2.
			Vector3 localVelocity = mCarController.GetLocalVelocity() * 0.79f;
			mLonSlip = 0x0;
			mLatSlip = localVelocity.x * mTest1;

			if (mLatSlip < 0) {
				mLatSlip -= mTest2 * Mathf.Abs (localVelocity.x / localVelocity.z);
			} else {
				mLatSlip += mTest2 * Mathf.Abs (localVelocity.x / localVelocity.z);
			}

			mLonSlip = Mathf.Clamp (mLonSlip, -24f, 24f);
			mLonSlipAbs = Mathf.Abs (mLonSlip);
			mLatSlipAbs = Mathf.Abs (mLatSlip);
			// On this path the effect velocity is the scaled local velocity turned back into world
			// space, not the rigidbody velocity.
			mVehicleVelocity = mCarController.gameObject.transform.TransformDirection(localVelocity);

			// Handle wheel particles
			HandleParticleEmissions (wheelHitInfo.ID, mLatSlipAbs + (mLonSlipAbs * 3f), true);
			
			// Handle wheel skidmarks
			float totalSlip = mLonSlipAbs;
			if (mLonSlip < 0)
			{
				totalSlip *= 1.7f;
			}
			// On this path the third coefficient halves the skid intensity.
			HandleWheelSkidmarks(mWheelTransformRaycastHit.point, mWheelTransformRaycastHit.normal, wheelHitInfo.SkidEnabled && SkidmarkEnabled && mSkidmarkEnabledInternal, ((mLatSlipAbs + totalSlip) * mTest3));
		}
		
		if (this.WheelSoundEvent != null) {

			float totalSlip = mLonSlipAbs;
			if (mLonSlip < 0)
			{
				totalSlip *= 1.7f;
			}
			if (mWheelColliderIsOnGround) {
				this.WheelSoundEvent (wheelHitInfo.ID, mLatSlipAbs + totalSlip, mWheelCollider.rpm);
			} else {
				this.WheelSoundEvent (-1, mLatSlipAbs + totalSlip, mWheelCollider.rpm);
			}
		}
	}
	
	/// <summary>
	/// RaycastHit is a struct, so the hit is copied here, and TickNonPhysical reads that copy until
	/// the next call replaces it.
	/// </summary>
	public void SetWheelTransformRaycastHit (ref RaycastHit hit)
	{
		mWheelTransformRaycastHit = hit;
	}
	
	/// <summary>
	/// Friction curves are rewritten first, then torque, brake and steer are pushed to the collider
	/// at the end, so values given to the setters take effect on this tick. When the wheel is
	/// airborne, the curves keep their last values and motor torque is applied unscaled, because
	/// the factor stays 1.
	/// </summary>
	public void Tick (float dt)
	{
		float aMotorTorque = mMotorTorque;
		float aWheelFriction = 1f;

		mVehicleSpeed = mCarController.GetSpeed();

		// Raycasting
		mWheelColliderIsOnGround = false;
		WheelHit wheelHit;
		if (mWheelCollider.GetGroundHit (out wheelHit)) {
			mWheelColliderIsOnGround = true;
			
			// Set wheel settings (forward/sideways)
			int hitLayer = wheelHit.collider.gameObject.layer;
			if (hitLayer != wheelHitInfo.ID) {
				wheelHitInfo = DRAVATROSingleManager<WheelHitInfoManager>.Instance.getWheelHitInfo (hitLayer);
			}
			
			mLonSlip = wheelHit.forwardSlip;
			mLatSlip = wheelHit.sidewaysSlip;
			
			// Forward slip is clamped to ±20 before any later use.
			mLonSlip = Mathf.Clamp (mLonSlip, -20f, 20f);
			mLonSlipAbs = Mathf.Abs (mLonSlip);
			mLatSlipAbs = Mathf.Abs (mLatSlip);
			
			WheelFrictionCurve forwardFriction = mWheelCollider.forwardFriction;

			// With forward slip below 2, the factor grows by 1 for every 5 units of absolute slip,
			// up to 20. It divides the forward grip and multiplies the motor torque at the end.
			// For slip −10 the factor is 3, so torque is tripled and grip is cut to a third.
			if (mLonSlip < 2)
			{
				aWheelFriction = 1f + (mLonSlipAbs / 5f);
				aWheelFriction = Mathf.Clamp(aWheelFriction, 1f, 20f);
			}

			// When braking above a speed of 12, the factor depends on steer: steer 30 gives (90 −
			// 30) / 180 ≈ 0.33. It is fixed at 2.5 below a speed of 12 and at 4.5 below 7.
			if (mBrakeTorque > 1)
			{
				float onSpotBrakeFactor = (90f - Mathf.Abs (mSteer)) / 180f;

				if (mVehicleSpeed < 7f)
				{
					onSpotBrakeFactor = 4.5f;
				}
				else if (mVehicleSpeed < 12f)
				{
					onSpotBrakeFactor = 2.5f;
				}
				forwardFriction.extremumValue = LonGrip * onSpotBrakeFactor / aWheelFriction;
				forwardFriction.asymptoteValue = LonDrift * onSpotBrakeFactor / aWheelFriction;
			}
			else if (mLonSlip < 0)
			{
				// Negative slip without braking raises grip by 8% per unit of slip. Slip −10 gives
				// (2000 / 3) × 1.8 = 1200 for the extremum.
				forwardFriction.extremumValue = (LonGrip / aWheelFriction) * ((mLonSlipAbs * 0.08f) + 1f);
				forwardFriction.asymptoteValue = (LonDrift / aWheelFriction) * ((mLonSlipAbs * 0.08f) + 1f);
			}
			else {
				forwardFriction.extremumValue = LonGrip / aWheelFriction;
				forwardFriction.asymptoteValue = LonDrift / aWheelFriction;
			}

			// The handbrake overrides whatever was chosen above with half the base values.
			if (mHandBrakeTorque > 1) {
				forwardFriction.extremumValue = (LonGrip * 0.5f) / aWheelFriction;
				forwardFriction.asymptoteValue = (LonDrift * 0.5f) / aWheelFriction;
			}

			// Stiffness is always recomputed from the initial value and the surface multiplier.
			forwardFriction.stiffness = mInitialLonStiffness * wheelHitInfo.LonFrictionMultiplier;
			mWheelCollider.forwardFriction = forwardFriction;
			
			WheelFrictionCurve sidewaysFriction = mWheelCollider.sidewaysFriction;
			
			// Below a speed of 8, sideways grip is twice the base.
			if (mVehicleSpeed < 4f)
			{
				sidewaysFriction.extremumValue = LatGrip * 2f;
				sidewaysFriction.asymptoteValue = LatDirft * 2f;
			}
			else if (mVehicleSpeed < 8f)
			{
				sidewaysFriction.extremumValue = LatGrip * 2f;
				sidewaysFriction.asymptoteValue = LatDirft * 2f;
			}
			else {
				
				// Above that speed, the extremum loses 10% of the base per unit of forward slip.
				// It is floored at a quarter of the base when forward slip is below 1, and at a
				// third otherwise. Forward slip 5 gives 2000 − 1000 = 1000.
				if (mLonSlip < 1)
				{
					sidewaysFriction.extremumValue = Mathf.Clamp(LatGrip - (mLonSlipAbs * LatGrip * 0.1f), LatGrip / 4, LatGrip);
				}
				else
				{
					sidewaysFriction.extremumValue = Mathf.Clamp(LatGrip - (mLonSlipAbs * LatGrip * 0.1f), LatGrip / 3, LatGrip);
				}
				
				// The asymptote follows the same rule with a floor of a quarter; slip 5 gives 1500
				// − 750 = 750.
				float tmpAsymValue = Mathf.Clamp(LatDirft - (mLonSlipAbs * LatDirft * 0.1f), LatDirft / 4, LatDirft);
																 
				float mLatSlipAbsSqrt = Mathf.Sqrt(mLatSlipAbs);
				float sidewaysFrictionAsymptoteSlipSqrt = Mathf.Sqrt(mWheelCollider.sidewaysFriction.asymptoteSlip);
				// Once lateral slip passes the curve's own asymptote slip, the asymptote value is
				// scaled by asymptoteSlip / sqrt(lateral slip). With 750, asymptoteSlip 2 and
				// lateral slip 25, it becomes 750 × 2 / 5 = 300, which is the one-fifth floor. The
				// handbrake lowers that floor to one eighth, 187.5.
				if (mLatSlipAbsSqrt > sidewaysFrictionAsymptoteSlipSqrt)
				{
					tmpAsymValue = (tmpAsymValue * mWheelCollider.sidewaysFriction.asymptoteSlip) / mLatSlipAbsSqrt;
					if(mHandBrakeTorque > 1)
					{
						sidewaysFriction.asymptoteValue = Mathf.Clamp(tmpAsymValue, LatDirft / 8f, LatDirft);
					}
					else if (mLonSlip < 1)
					{
						sidewaysFriction.asymptoteValue = Mathf.Clamp(tmpAsymValue, LatDirft / 5f, LatDirft);
					}
					else
					{
						sidewaysFriction.asymptoteValue = Mathf.Clamp(tmpAsymValue, LatDirft / 5f, LatDirft);
					}
				}
				else
				{
					sidewaysFriction.asymptoteValue = tmpAsymValue;
				}
			}

			// On this path the effects use the rigidbody velocity.
			mVehicleVelocity = mVehicleBody.velocity;
			sidewaysFriction.stiffness = mInitialLatStiffness * wheelHitInfo.LatFrictionMultiplier * AdditionalLatStiffness;
			mWheelCollider.sidewaysFriction = sidewaysFriction;
			
			// Handle wheel particles
			HandleParticleEmissions (wheelHitInfo.ID, mLatSlipAbs + (mLonSlipAbs * 3), false);
			
			// Handle wheel skidmarks
			float totalSlip = mLonSlipAbs;
			if (mLonSlip < 0)
			{
				totalSlip *= 1.7f;
			}
			// Here the skid intensity is the full combined slip, with negative forward slip
			// weighted by 1.7.
			HandleWheelSkidmarks(wheelHit.point, wheelHit.normal, wheelHitInfo.SkidEnabled && SkidmarkEnabled && mSkidmarkEnabledInternal, mLatSlipAbs + totalSlip);
		}
		
		if (this.WheelSoundEvent != null) {
			
			float totalSlip = mLonSlipAbs;
			if (mLonSlip < 0)
			{
				totalSlip *= 1.7f;
			}
			if (mWheelColliderIsOnGround) {
				this.WheelSoundEvent (wheelHitInfo.ID, mLatSlipAbs + totalSlip, mWheelCollider.rpm);
			} else {
				this.WheelSoundEvent (-1, mLatSlipAbs + totalSlip, mWheelCollider.rpm);
			}
		}
		
		mWheelCollider.motorTorque = aMotorTorque * aWheelFriction;
		// Brake torque is the larger of the footbrake and handbrake values, not their sum.
		mWheelCollider.brakeTorque = Mathf.Max (mHandBrakeTorque, mBrakeTorque);
		mWheelCollider.steerAngle = mSteer;
	}
	
	// Particle emissions
	private void HandleParticleEmissions (int hitLayer, float totalSlip, bool nonPhysicalVehicle = false)
	{
		// Chooses the emitter from the cached surface ID, and each branch switches the other
		// emitters off. On the non-physical path, the first two emitters first get a fixed rate of
		// 4 to 9.
		if (nonPhysicalVehicle) {
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().maxEmission = 9f;
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().minEmission = 4f;
			mParticleEmitters[1].GetComponent<ParticleEmitter> ().maxEmission = 9f;
			mParticleEmitters[1].GetComponent<ParticleEmitter> ().minEmission = 4f;
		}

		// Surface 23 emits from the first emitter when slip exceeds 5 or speed exceeds 50, with
		// 70% of the vehicle velocity.
		if (wheelHitInfo.ID == 23)
		{
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().emit = ((totalSlip > 5f) | (mVehicleSpeed > 50f)) && mParticleEmissionsEnabledInternal;
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().worldVelocity = mVehicleVelocity * 0.7f;

			mParticleEmitters[1].GetComponent<ParticleEmitter> ().emit = false;
			mParticleEmitters[2].GetComponent<ParticleEmitter> ().emit = false;
		}
		else if (wheelHitInfo.ID == 24) 
		{
			// Surface 24 needs slip above 16 and speed above 20, or speed above 4 on the
			// non-physical path.
			float minSpeed = 20f;
			if (nonPhysicalVehicle) {
				minSpeed = 4f;
			}
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().emit = false;

			mParticleEmitters[1].GetComponent<ParticleEmitter> ().emit = (totalSlip > 16f) && mParticleEmissionsEnabledInternal && (mVehicleSpeed > minSpeed);
			mParticleEmitters[1].GetComponent<ParticleEmitter> ().worldVelocity = mVehicleVelocity * 0.7f;

			mParticleEmitters[2].GetComponent<ParticleEmitter> ().emit = false;
		}
		else if (wheelHitInfo.ID == 25) 
		{
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().emit = false;
			mParticleEmitters[1].GetComponent<ParticleEmitter> ().emit = false;

			// Surface 25 uses the third emitter above slip 5, with no speed check and no velocity
			// set.
			mParticleEmitters[2].GetComponent<ParticleEmitter> ().emit = totalSlip > 5 && mParticleEmissionsEnabledInternal;
		} 
		else 
		{
			// Every other surface emits nothing.
			mParticleEmitters[0].GetComponent<ParticleEmitter> ().emit = false;
			mParticleEmitters[1].GetComponent<ParticleEmitter> ().emit = false;
			mParticleEmitters[2].GetComponent<ParticleEmitter> ().emit = false;
		}
	}

	// Wheel skidmarks
	private void HandleWheelSkidmarks (Vector3 point, Vector3 normal, bool enabled, float latSlip)
	{
		// The mark is placed two frames ahead along the vehicle velocity, with intensity slip /
		// 25; slip 10 gives 0.4.
		if (latSlip > SkidStartLateralSlip && enabled) {
			Vector3 pointForward = point + (2f * mVehicleVelocity * Time.deltaTime);
			mLastSkidmark = DRAVATROSingleManager<SkidmarkManager>.Instance.AddSkidMark (pointForward, normal, (latSlip / 25f), mLastSkidmark);
		} else {
			// After a reset to -1, the next mark is added without a previous index.
			mLastSkidmark = -1;
		}
	}
	
	public void SetSkidmarkEnabled (bool enabled)
	{
		mSkidmarkEnabledInternal = enabled;
	}

	public void SetParticleEmissionsEnabled (bool enabled)
	{
		mParticleEmissionsEnabledInternal = enabled;
		// Disabling stops every emitter at once. Enabling only lets the next tick switch them back
		// on.
		if (!enabled) {
			for(int i = 0; i < mParticleEmitters.Count; i++)
			{
				mParticleEmitters[i].GetComponent<ParticleEmitter> ().emit = false;
			}
		}
	}
	
	/// <summary>
	/// Returns 2 or 0, not a continuous value. It returns 2 when the wheel is grounded, turns
	/// faster than 50 rpm and |lateral slip / rpm| × 1000 exceeds 5. For rpm 200 and lateral slip 2
	/// that value is 10, so the result is 2.
	/// </summary>
	public float GetDrift ()
	{
		float aRPM = Mathf.Abs (mWheelCollider.rpm);
		if (aRPM > 50f && mWheelColliderIsOnGround) {
			float lateralSlipValue = Mathf.Abs (mLatSlip / aRPM) * 1000;
			if (lateralSlipValue  > 5)
			{
				return 2;
			} 
			else 
			{
				return 0;
			}
		} else {
			return 0;
		}
	}

	public void SetMotorTorque (float aMotorTorque)
	{
		mMotorTorque = aMotorTorque;
	}

	public void SetBrakeTorque (float aBrakeTorque)
	{
		mBrakeTorque = aBrakeTorque;
	}

	public void SetHandBrakeTorque (float aHandBrakeTorque)
	{
		mHandBrakeTorque = aHandBrakeTorque;
	}

	public void SetSteer (float aSteer)
	{
		mSteer = aSteer;
	}
	
	/// <summary>
	/// JointSpring is a struct, so each setter copies it, changes one field and assigns it back so
	/// the collider takes the change.
	/// </summary>
	public void SetSuspensionSpring(float spring)
	{
		JointSpring suspensionSpring = mWheelCollider.suspensionSpring;
		suspensionSpring.spring = spring;
		mWheelCollider.suspensionSpring = suspensionSpring;
	}
	
	public void SetSuspensionDamper(float damper)
	{
		JointSpring suspensionSpring = mWheelCollider.suspensionSpring;
		suspensionSpring.damper = damper;
		mWheelCollider.suspensionSpring = suspensionSpring;
	}
	
	public void SetSuspensionTargetPosition(float targetPosition)
	{
		JointSpring suspensionSpring = mWheelCollider.suspensionSpring;
		suspensionSpring.targetPosition = targetPosition;
		mWheelCollider.suspensionSpring = suspensionSpring;
	}

	public void SetSuspensionDistance(float distance)
	{
		mWheelCollider.suspensionDistance = distance;
	}
	
	public float getRPM ()
	{
		return mWheelCollider.rpm;
	}
}
