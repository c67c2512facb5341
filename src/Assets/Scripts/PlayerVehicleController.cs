/*
 * Runs the player's car each frame. The input setters store throttle, brake, steer and gear
 * requests; under automatic transmission the pedals are routed by gear. Update raycasts around the
 * car for AI and opponent vehicles, blends speed for front contacts, and pushes or pins the car
 * for side contacts. It then keeps the car inside the road limits and steps AccelerationSimulation
 * (wheels, engine torque, friction, brakes) and MovementSimulation (speed integration and movement
 * along z), while lateral motion comes separately from smoothed steering.
 * CalculateAcceleratioDatas and RotationSimulation turn the same values into camera follow data
 * and body tilt, and Awake must run first because it fetches the components every other method
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Class resposible with receiving input from controls and sending it to the engine simulator, as well as
///  obtaining output from engine simulator and sending it to vehicle phisical controller.
/// </summary>
[RequireComponent(typeof(EngineSimulator))]
public class PlayerVehicleController : MonoBehaviour, IVehicleControlInterface, IVehicleInterface
{
	/// <summary>
	/// Speed floors in m/s applied by MovementSimulation: MinSpeedMs (11.111, which is 40 km/h)
	/// once StartRace has run, and AwakeSpeedMS (17, about 61 km/h) while mAwakeMode is set. In
	/// normal play the car never drops below the active floor.
	/// </summary>
	private static class Conf
	{
		public static float MinSpeedMs = 11.111f;
		public static float AwakeSpeedMS = 17f;
	}

	/// <summary>
	/// These speeds are compared against mCurrentSpeedMs, so they are in m/s. Update interpolates
	/// volume and pitch linearly between the Min and Max pairs across this speed span.
	/// </summary>
	public float InterriorSoundMinSpeed;
	public float InterriorSoundMaxVolume = 1f;
	public float InterriorSoundMinVolume = 1f;
	public float InterriorSoundMaxPitch = 1.3f;
	public float InterriorSoundMinPitch = 1f;
	public float InteriorSoundMaxSpeed = 70f;

	public float SmallCrashSoundVolume = 1f;
	public float BigCrashSoundVolume = 1f;
	public float ScrapeSoundVolume = 1f;
	public float OvertakeSoundVolume = 1f;
	public float HornaSoundVolume = 1f;
	/// <summary>
	/// Body tilt settings for RotationSimulation: each tilt angle is the driving value times its
	/// Coeff, clamped to plus or minus its Range in degrees, and each Time scales the per-frame
	/// Slerp factor.
	/// </summary>
	public float LonRotRange = 5f;
	public float LatRotRange = 5f;
	public float SteerRotRange = 5f;
	public float LonRotCoeff = 0.5f;
	public float LatRotCoeff = 5.0f;
	public float LonRotTime = 5f;
	public float LatRotTime = 5f;
	/// <summary>
	/// Base of GetSteerSmoothingSpeed. The two VsSpeedInc values add per km/h of speed to the
	/// smoothing speed and to the handling constant.
	/// </summary>
	public float SteerSmoothingSpeed = 6f;
	public float HandlingVsSpeedInc = 0.013f;
	public float SteerSmoothVsSpeedInc = 0.006f;
	/// <summary>
	/// These scale the speed-limit arguments of the steering smoothers in Update as
	/// mSteerSmoothingSpeed * value / 6.
	/// </summary>
	public float MaxVelocityRotationDamp = 50f;
	public float MaxVelocityHandlingDamp = 5;
	/// <summary>
	/// Passed unchanged to EngineSimulator.AutomaticGearMode by SetAutomaticGearMode.
	/// </summary>
	public enum EAutomaticGearMode
	{
		eR,
		eN,
		eD,
		eS
	};

	/// <summary>
	/// When true, SetThrottle and SetBrake remap the pedals by gear and the manual gear buttons are
	/// ignored. AccelerationSimulation copies this flag into the engine on every step.
	/// </summary>
	public bool AutomaticTransmission;
	/// <summary>
	/// Pivots for the visual motion: lateral roll and longitudinal pitch in RotationSimulation, and
	/// steering yaw in Update.
	/// </summary>
	public Transform LateralRotationPoint;
	public Transform LongitudalRotationPoint;
	public Transform SteeringRotationPoint;
	public Transform TopCamRefPos;
	public Transform DriverPos;
	public Transform HoodPos;
	public Transform BackPos;

	/// <summary>
	/// Awake derives mWidth, mHeight and mLength from its size times its local scale. Its transform
	/// anchors every ray and every side contact point.
	/// </summary>
	public BoxCollider MainCollider;

	// Mirror
	public List<Material> MirrorMaterials;
	/// <summary>
	/// SetMirrorEnabled acts only when Mirror and MirrorCamera are both assigned and
	/// MirrorMaterials holds exactly two entries: index 0 is shown while the mirror is live, index
	/// 1 while it is off.
	/// </summary>
	public GameObject Mirror;
	public Camera MirrorCamera;


	/// <summary>
	/// In garage scenes Start mirrors this plane across local x by negating both its position x and
	/// its scale x.
	/// </summary>
	public Transform ShadowPlane;


	/// <summary>
	/// Start sets every effect source below to null when the stored sound level is under 0.05, so
	/// each use of them is behind a null check.
	/// </summary>
	public AudioSource InterriorSound;
	public AudioSource SmallCrashSound;
	public AudioSource BigCrashSound;
	public AudioSource ScrapeSound;
	public AudioSource OvertakeSound;
	public AudioSource HornaSound;

	/// <summary>
	/// Scrape particles: switched on while the matching front corner is past the road limit, and
	/// off again on any frame the car steers freely.
	/// </summary>
	public Transform RightParticles;
	public Transform LeftParticles;

	/// <summary>
	/// Hidden in Awake and StartRace and shown by BigCrash. Its starting local z is kept in
	/// mExplosionStartOffset.
	/// </summary>
	public Transform ExplostionTransform;

	private CarInteriorController mInterriorController;
	private PlayerVehicleShaderAdjustment mShaderAdjustment;
	private PlayerVehicleLightController mLightController;
	private PlayerVehiclePartEnabler mPartEnabler;
	private PlayerVehicleSetup mPlayerVehicleSetup;
	private ExhaustFireParticleAdjuster mExhaust;

	/// <summary>
	/// Driver inputs
	/// </summary>
	private float mInputThrottle;
	/// <summary>
	/// Pedal values in 0..1 after clamping. Under automatic transmission in reverse, the throttle
	/// pedal lands in mInputBrake and the brake pedal lands in mInputThrottle.
	/// </summary>
	private float mInputBrake;
	private float mInputSteer;

	/// <summary>
	/// Copy of mInputSteer taken in Update and returned by GetSteer.
	/// </summary>
	private float mOutputSteer;

	/// <summary>
	/// Raw steer from SetSteer. RotationSimulation uses it unsmoothed for lateral roll.
	/// </summary>
	private float mLatRotationSteer;


	/// <summary>
	/// Gear index as kept here: 0 is reverse, 1 is neutral, and 2 and up are forward gears. GetGear
	/// reports this value minus one.
	/// </summary>
	private int mCurrentGear = 1;
	/// <summary>
	/// Smoothed steer value; times mHandlingConstant it becomes the lateral speed. It is zeroed
	/// whenever the car is pinned against a road edge or another car.
	/// </summary>
	private float mLateralMoveSteer;

    /// <summary>
    /// Normalized wheels's input from ui.
    /// </summary>
    private float mSteerWheelInput;

	/// <summary>
	/// Last state of each manual gear button, so that holding a button shifts only once, on its
	/// rising edge.
	/// </summary>
	private bool mIncGearReq;
	private bool mDecGearReq;

	/// <summary>
	/// When set, automatic transmission also shifts between reverse, neutral and first gear from
	/// pedal presses above 0.5.
	/// </summary>
	private bool mAutoShiftGearFromThrottleAndBrake;


	/// <summary>
	/// Forward speed in km/h, refreshed at the end of MovementSimulation. The high-speed edge
	/// checks run before that refresh, so during them it still holds the previous step's value.
	/// </summary>
	private float mCurrentSpeed;

	/// <summary>
	/// The distance meter is transform z minus the z recorded at race start. SetDeltaTransform
	/// shifts both values so the meter stays unchanged.
	/// </summary>
	private float mDistanceMeters;
	private float mStartRaceDistanceMeters;


	private int mCollisionCount;

	/// <summary>
	/// Reverse-line timers: the total accumulates over the race, and the instant timer resets to
	/// zero when the car returns to its own side.
	/// </summary>
	private float mTotalReverseLineSeconds;
	private float mInstantReverseLineSeconds;

	/// <summary>
	/// High-speed timers with the same total and instant split, driven by MovementSimulation.
	/// </summary>
	private float mTotalHighSpeedSeconds;
	private int mTotalOvertake;
	private float mInstantHighSpeedSeconds;


	/// <summary>
	/// Longitudinal acceleration returned by AccelerationSimulation. The lateral value is derived
	/// from the change in lateral speed per step.
	/// </summary>
	private float mCurrentAcceleration;
	private float mCurrentLateralAcceleration;
	/// <summary>
	/// Smoothed attitude for the camera, with x lateral, y longitudinal and z vertical. It starts
	/// at (0,0,1) so the vertical factor begins at full.
	/// </summary>
	private Vector3 mTotalSmoothAcceleration = new Vector3(0, 0, 1);

	/// <summary>
	/// mTotalAcceleration is the smoothed attitude plus speed-scaled random noise, and is returned
	/// by GetAcceleration.
	/// </summary>
	private Vector3 mTotalAcceleration = new Vector3(0, 0, 0);
	private Vector3 mTotalNoiseAcceleration = new Vector3(0, 0, 0);

	private CameraFollowData mCameraFollowData = new CameraFollowData();

	/// <summary>
	/// Forward speed in m/s; every simulation step integrates this value, and MovementSimulation
	/// clamps it to the active floor.
	/// </summary>
	private float mCurrentSpeedMs;
	/// <summary>
	/// Lateral speed in m/s, rebuilt each free-steering frame from the smoothed steer and zeroed on
	/// edge contact or a big crash.
	/// </summary>
	private float mCurrentLateralSpeed;

	/// <summary>
	/// Lateral speed at the previous AccelerationSimulation call, differenced into
	/// mCurrentLateralAcceleration.
	/// </summary>
	private float mOldLateralSpeed;

	private float mMaxReachedSpeed;

	/// <summary>
	/// Built with 0.8. Its Run result, fed with whether this frame had no collision velocity,
	/// decides whether a detected overtake is later counted.
	/// </summary>
	private DRAVATROOnDelayTimer mOnDelayCrahsedTimer = new DRAVATROOnDelayTimer(0.8f);

	private bool mNitroUsed;
	private bool mCrashed;

	/// <summary>
	/// Collider extents in world units after local scale, set once in Awake.
	/// </summary>
	private float mWidth;
	private float mLength;
	private float mHeight;
	/// <summary>
	/// Set in Awake and cleared by StartRace and by both benchmarks. While it is set, the speed
	/// floor is AwakeSpeedMS and the distance meter is not updated.
	/// </summary>
	private bool mAwakeMode;
	/// <summary>
	/// While paused, Update skips the acceleration, movement and rotation steps. If the
	/// minimum-speed flag is also set, those steps still run with speed pinned to MinSpeedMs each
	/// frame. StartRace clears both flags.
	/// </summary>
	private bool mPasuedState;
	private bool mPausedStateMinimumSpeed;
	/// <summary>
	/// True in the scenes with build index 0, 1 or 8. Update then returns at once, and Start sets
	/// the park lights.
	/// </summary>
	private bool mGarageMode;
	/// <summary>
	/// Recomputed at the top of every Update, before any steering step reads them.
	/// </summary>
	private float mSteerSmoothingSpeed;
	private float mHandlingConstant;

	private HandsAnimator mHands;
	private EngineSimulator mEngineSimulator;
	private WheelController mWheelController;
	private EngineSound mEngineSound;
	/// <summary>
	/// Extra friction and mass taken from an AI car while this car pushes it in engaged mode. Both
	/// reset to zero at the start of each non-crashed frame.
	/// </summary>
	private float mEngagedModeExternalFriction;
	private float mEngagedModeExternalMass;

	/// <summary>
	/// Extra contact margin kept after engaging a car in front, so contact survives small gaps on
	/// the next frame. It is 0.05 while throttle is pressed or speed sits at the floor, and 0
	/// otherwise.
	/// </summary>
	private float mStickyEngage = 0;

	/// <summary>
	/// Lateral x from the previous frame; comparing it with the current x detects crossings into
	/// and out of the opposite lane.
	/// </summary>
	private float mOldLateralPos;

	/// <summary>
	/// Set by RayTracing when an outer front ray hits an overtake collider, and cleared at the
	/// start of each frame.
	/// </summary>
	private AIVehicle mLeftOverTakingVehicle;
	private AIVehicle mRightOverTakingVehicle;

	/// <summary>
	/// Last non-null overtaking vehicle on each side, so the same car is not counted twice in a
	/// row.
	/// </summary>
	private AIVehicle mLastLeftOvertakingVehicle;
	private AIVehicle mLastRightOvertakingVehicle;

	/// <summary>
	/// Rising-edge detectors on whether an overtaking vehicle is present, so an overtake is
	/// considered only on the frame it first appears.
	/// </summary>
	private SBKREdge mOverTakingRedge = new SBKREdge();
	private SBKREdge mRightOverTakingRedge = new SBKREdge();

	/// <summary>
	/// Crash camera timers. While the slide timer runs above the speed floor,
	/// CalculateAcceleratioDatas applies the brake-style camera offsets even without brake input.
	/// </summary>
	private DRAVATROTimer mCrashCameraShakeTimer;
	private DRAVATROTimer mCrashCameraSlideTimer;

	private DRAVATROSmoothDamp mDamperSoftSteer = new DRAVATROSmoothDamp();

	private DRAVATROSmoothDamp mDamperSteeringWheelInput = new DRAVATROSmoothDamp();

	/// <summary>
	/// Rising edge of EngineSimulator.IsGearChanged, handed to the skidmark handler every frame.
	/// </summary>
	private SBKREdge mGearChangeRedge = new SBKREdge();

	private DRAVATROSmoothDampAngle mDamperSteerRotation = new DRAVATROSmoothDampAngle();
	private DRAVATROSmoothDampAngle mDamperSteerRotation2 = new DRAVATROSmoothDampAngle();


	/// <summary>
	/// Longitudinal acceleration after smoothing in CalculateAcceleratioDatas.
	/// </summary>
	private float mLonAccData;
	/// <summary>
	/// Extra side contact margin, 0.05 once in side contact and 0 otherwise, so side contact
	/// persists across frames in the same way as mStickyEngage.
	/// </summary>
	private float mLateralStick = 0;

	/// <summary>
	/// mScraping drives the scrape loop sound. mResetSmallCrash lets only the first SmallCrash
	/// after a free-steering frame play its sound and set its magnitude.
	/// </summary>
	private bool mScraping;
	private bool mResetSmallCrash = true;

	/// <summary>
	/// Taken from the player's sound level in Start. It stays 0 when that level is below 0.05.
	/// </summary>
	private float mSoundEffectVolume;
	private float mExplosionStartOffset;

	private Transform mTransform;
	/// <summary>
	/// While true, the horn plays, the forward ray reach grows, and AI cars ahead within reach that
	/// are not inverse are told to change line.
	/// </summary>
	private bool mSelector;

	/// <summary>
	/// Magnitude of the last small crash that passed the latch. It sizes the camera offsets while
	/// the slide timer runs.
	/// </summary>
	private float mSmallCrashMagnitude;

	private CoroutineThread mCameraShakeThread;

	public event System.Action OnConeHitEvent;
	/// <summary>
	/// Raised on every frame where RayTracing reports collisions, with the summed closing velocity,
	/// the collision list, and whether this frame ended in a big crash.
	/// </summary>
	public event Action<Vector3,  List<Config.CollisionInfo>, bool> OnCrashEvent;
	public event System.Action OnDriftFailedEvent;

	public event System.Action OnVehicleStoppedEvent;


	public event System.Action<bool> OnOverTakeEvent;

	public event System.Action<int> OnShiftGearEvent;
	public event System.Action<float> OnTurboDischargedEvent;
	public event System.Action<bool> OnIntendedDirectionChangedEvent;
	public event System.Action<bool> OnReverseLineEvent;
	public event System.Action<bool> OnHighSpeedEvent;
	public event System.Action<bool> OnNitroAvailableEvent;
	public event System.Action<bool> OnNitroEvent;


	/// <summary>
	/// Moves the car and shifts the race start by the same z, so the distance meter keeps its
	/// value. For example, with start 0 and z 500, a delta of -500 z gives z 0 and start -500, and
	/// the distance is still 500.
	/// </summary>
	public void SetDeltaTransform(Vector3 aDelta)
	{
		transform.position = transform.position + aDelta;
		mStartRaceDistanceMeters = mStartRaceDistanceMeters + aDelta.z;
	}
	/// <summary>
	/// Sets the gear directly, without ShiftGear's range check, hand animation or throttle reset;
	/// silent is passed through to the engine.
	/// </summary>
	public void SetGear(int gear, bool silent = false)
	{
		mCurrentGear = gear;
		mEngineSimulator.SetGear(mCurrentGear, false, silent);
	}

	public void SetThrottle(float aThrottle)
	{
		// Under automatic transmission the pedal is routed by gear: in reverse it feeds
		// mInputBrake, in neutral and forward gears it feeds mInputThrottle. Manual transmission
		// passes it straight through.
		aThrottle = Mathf.Clamp01(aThrottle);

		if (AutomaticTransmission)
		{
			// REVERSE
			if (mCurrentGear < 1)
			{
				mInputBrake = aThrottle;
				if (mAutoShiftGearFromThrottleAndBrake)
				{
					// Leaves reverse for neutral only when below 5 m/s with the pedal more than
					// half pressed.
					if (mCurrentSpeedMs < 5 && aThrottle > 0.5)
					{
						ShiftGear(1);
					}
				}
			}
			else if (mCurrentGear == 1)
			{
				// neutral
				mInputThrottle = aThrottle;
				if (mAutoShiftGearFromThrottleAndBrake)
				{
					// From neutral, a pedal over half shifts to gear 2, the first forward gear,
					// regardless of speed. If the shift runs at once, WaitHandAndShiftGear zeroes
					// mInputThrottle before it is forwarded below, so the engine gets 0 on this
					// call.
					if (aThrottle > 0.5)
					{
						ShiftGear(2);
					}
				}
			}
			else
			{
				mInputThrottle = aThrottle;
			}
		}
		else
		{
			mInputThrottle = aThrottle;
		}

		// The engine receives mInputThrottle, not the argument, so in reverse it gets the value
		// last set by the brake pedal.
		mEngineSimulator.SetThrottle(mInputThrottle);
	}

	public void SetBrake(float aBrake)
	{
		// Mirrors SetThrottle: in forward gears and neutral the pedal feeds mInputBrake, and in
		// reverse it becomes the throttle.
		aBrake = Mathf.Clamp01(aBrake);
		if (AutomaticTransmission)
		{
			// forward
			if (mCurrentGear > 1)
			{
				mInputBrake = aBrake;

				if (mAutoShiftGearFromThrottleAndBrake)
				{
					// From a forward gear, braking over half below 5 m/s asks for neutral.
					if (mCurrentSpeedMs < 5 && aBrake > 0.5)
					{
						ShiftGear(1);
					}
				}
			}
			else if (mCurrentGear == 1)
			{
				// neutral
				mInputBrake = aBrake;
				if (mAutoShiftGearFromThrottleAndBrake)
				{
					if (mCurrentSpeedMs < 5 && aBrake > 0.5)
					{
						ShiftGear(0);
					}
				}
			}
			else
			{
				// reverse
				mInputThrottle = aBrake;
			}
		}
		else
		{
			mInputBrake = aBrake;
		}

		if (mLightController != null)
		{
			// Brake lights follow mInputBrake above 0.05, so in reverse under automatic
			// transmission they follow the throttle pedal.
			mLightController.SetBrakeLights(mInputBrake > 0.05f);
		}
	}

	public bool GetBrakeLights()
	{
		if (mLightController != null)
		{
			return mLightController.GetBrakeLights();
		}
		return false;
	}

	public void SetExtraBrake(float aExtraBrake)
	{
	}

	public void SetHandBrake(float aHandBrake)
	{
	}

	public void SetSteer(float aSteer)
	{
		// Clamped to -1..1 and stored both as steering input and as lateral roll input. Smoothing
		// happens later in Update.
		aSteer = Mathf.Clamp(aSteer, -1f, 1f);
		mInputSteer = aSteer;
        mLatRotationSteer = aSteer;
	}

	public float GetSteer()
	{
		return mOutputSteer;
	}

	public void SetIncrementGear(bool aGear)
	{
		// Manual transmission only. The shift fires on the button's rising edge, and ShiftGear may
		// still refuse it if the target is out of range.
		if (AutomaticTransmission)
		{
			return;
		}

		if (aGear && !mIncGearReq)
		{
			ShiftGear(mCurrentGear + 1);
		}
		mIncGearReq = aGear;
	}

	public void SetDecrementGear(bool aGear)
	{
		if (AutomaticTransmission)
		{
			return;
		}

		if (aGear && !mDecGearReq)
		{
			ShiftGear(mCurrentGear - 1);
		}
		mDecGearReq = aGear;
	}

	public void SetAutomaticGearMode(EAutomaticGearMode aMode)
	{
		// Has no effect before Awake has found the EngineSimulator.
		if (mEngineSimulator != null)
		{
			mEngineSimulator.AutomaticGearMode = aMode;
		}
	}

	public void SetAutomaticTransmission(bool aAutomatic)
	{
		AutomaticTransmission = aAutomatic;
		mEngineSimulator.AutomaticTransmission = AutomaticTransmission;
	}

	public void SetAutoShiftGearFromThrottleAndBrake(bool aValue)
	{
		mAutoShiftGearFromThrottleAndBrake = aValue;
	}

	/// <summary>
	/// Clears race statistics only. The distance origin, crash state and gear are left as they are.
	/// </summary>
	public void ResetCounters()
	{
		mDistanceMeters = 0;
		mCollisionCount = 0;
		mTotalReverseLineSeconds = 0;
		mInstantReverseLineSeconds = 0;
		mInstantHighSpeedSeconds = 0;
		mTotalHighSpeedSeconds = 0;
		mTotalOvertake = 0;
		mMaxReachedSpeed = 0;
		mNitroUsed = false;
	}

	/// <summary>
	/// With resetSpeed the car drops to the speed floor in gear 2 (first forward); otherwise speed
	/// is kept and gear 3 is set. Both shifts are silent, and steering plus the interior wheel are
	/// zeroed.
	/// </summary>
	public void ResetVehicle(bool resetSpeed)
	{
		mCrashed = false;

		if (resetSpeed)
		{
			mCurrentSpeedMs = Conf.MinSpeedMs;
			SetGear(2, true);
		}
		else
		{
			SetGear(3, true);
		}

		mInputSteer = 0;
        mSteerWheelInput = 0;

		if (mInterriorController != null)
		{
			mInterriorController.SetSteer(mSteerWheelInput);
		}
	}

	public void InitVehicle(bool resetSpeed)
	{
		ResetVehicle(resetSpeed);

		// Then asks EnvManager to bring the sound level smoothly to 1.
		DRAVATROSingleManager<EnvManager>.Instance.SetSoundLevelSmoothly(1, 0.7f);
	}

	public void StartRace(bool resetDistanceMeter = true)
	{
		mCrashed = false;

		// The origin is recorded only when requested and not already set. Because Awake sets it to
		// zero, later calls keep the first origin unless a benchmark or SetDeltaTransform changed
		// it.
		if (resetDistanceMeter && mStartRaceDistanceMeters == 0)
		{
			mStartRaceDistanceMeters = transform.position.z;
		}

		// Clearing awake mode lowers the speed floor from 17 to 11.111 m/s and lets Update start
		// the distance meter.
		mAwakeMode = false;

		DRAVATROSingleManager<EnvManager>.Instance.SetSoundLevelSmoothly(1, 0.6f);

		if (ExplostionTransform != null)
		{
			if (ExplostionTransform.gameObject.activeInHierarchy)
			{
				ExplostionTransform.gameObject.SetActive(false);
			}
		}

		mPasuedState = false;
		mPausedStateMinimumSpeed = false;
	}

	public void UnpauseRace()
	{
	}

	public void PauseRace(bool applyMinimumSpeed = false)
	{
		// Fades the environment sound to 0 and raises the pause flags that Update checks before
		// simulating.
		DRAVATROSingleManager<EnvManager>.Instance.SetSoundLevelSmoothly(0, 0.2f);

		mPasuedState = true;
		mPausedStateMinimumSpeed = applyMinimumSpeed;
	}

	public void SetParticleEmissionsEnabled(bool enabled)
	{
	}

	public void SetMirrorEnabled(bool aEnabled, bool oneShot = false)
	{
        if (oneShot)
		{
			// One-shot mode shows the live material, then deactivates the mirror camera after 0.2
			// s, without looking at aEnabled or the graphics setting.
			if (MirrorMaterials != null && MirrorMaterials.Count == 2)
			{
				if (Mirror != null && MirrorCamera != null)
				{
					Mirror.GetComponent<MeshRenderer>().material = MirrorMaterials[0];

					new DelayedInvoke(this, 0.2f, () =>
					{
						MirrorCamera.gameObject.SetActive(false);
					});
				}
			}
		}
		else
		{
			// The normal path also requires mirrors to be enabled in the graphics settings. When
			// enabled, the camera is on with material 0; when disabled, the camera is off with
			// material 1.
			bool enabled = aEnabled && Config.Game.Graphics.MirrorsEnabled; 

			if (MirrorMaterials != null && MirrorMaterials.Count == 2)
			{
				if (Mirror != null && MirrorCamera != null)
				{
					MirrorCamera.gameObject.SetActive(enabled);
					if (enabled)
					{
						Mirror.GetComponent<MeshRenderer>().material = MirrorMaterials[0];
					}
					else
					{
						Mirror.GetComponent<MeshRenderer>().material = MirrorMaterials[1];
					}
				}
			}
		}
	}

	public void SetSelector(bool enabled)
	{
		if (mLightController != null)
		{
			mLightController.SetSelector(enabled);
		}

		mSelector = enabled;

		// The horn runs while the selector is on. The volume is refreshed only if the horn is
		// already playing, so the first enable starts playback at the source's current volume.
		if (enabled)
		{
			if (HornaSound != null)
			{
				if (HornaSound.isPlaying)
				{
					float vol = HornaSoundVolume * (mSoundEffectVolume);

					vol = vol * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();

					HornaSound.volume = vol;
				}

				if (!HornaSound.isPlaying)
				{
					HornaSound.Play();
				}
			}
		}
		else
		{
			if (HornaSound != null)
			{
				// Turning the selector off silences the horn and stops it.
				HornaSound.volume = 0;
				HornaSound.Stop();
			}
		}
	}

	public bool GetSelector()
	{
		if (mLightController != null)
		{
			return mLightController.GetSelector();
		}
		return false;
	}

	public void SetLights(bool enabled)
	{
		if (mLightController != null)
		{
			mLightController.SetLights(enabled);
		}
	}

	public bool LampState()
	{
		if (mLightController != null)
		{
			return mLightController.LampState();
		}
		return false;
	}

	public bool GetNitroUsed()
	{
		return mNitroUsed;
	}

	public void UseNitro(bool aUse)
	{
		if (mEngineSimulator != null)
		{
			// mNitroUsed latches to true once nitro is requested while the level is above zero,
			// and stays true until ResetCounters.
			mEngineSimulator.UseNitro(aUse);
            if (mEngineSimulator.GetNitroLevel() > 0 && aUse)
			{
				mNitroUsed = true;
			}
		}
	}

	public bool UsingNitro()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.UsingNitro;
		}
		return false;
	}

    public void SetNitroLevel(float aLevel)
    {
		if (mEngineSimulator != null)
		{
            mEngineSimulator.SetNitroLevel(aLevel);
		}
    }
    public float GetNitroLevel()
    {
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.GetNitroLevel();
		}

		return 0;
	}

	public bool GetExhaustFireActive()
	{
		if (mExhaust != null)
		{
			// Reports whether the exhaust's gear-shift fire effect is active in the hierarchy.
			return mExhaust.GearShiftEffect.gameObject.activeInHierarchy;
		}

		return false;
	}

	public bool GetExplosionActive()
	{
		if (ExplostionTransform != null)
		{
			return ExplostionTransform.gameObject.activeInHierarchy;
		}

		return false;
	}

	public float GetRPM()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.RPM;
		}

		return 0;
	}

	public float GetMaxReachedSpeed()
	{
		return mMaxReachedSpeed;
	}

	public float GetSpeed()
	{
		return mCurrentSpeed;
	}

	public float GetSpeedMs()
	{
		return mCurrentSpeedMs;
	}

	public float GetLateralSpeedMs()
	{
		return mCurrentLateralSpeed;
	}

	public float GetSignedSpeed()
	{
		return Mathf.Abs(mCurrentSpeedMs);
	}

	public int GetGear()
	{
		// Display gear: reverse -1, neutral 0, first forward 1.
		return mCurrentGear - 1;
	}

	public bool IsAutomaticTransmission()
	{
		return AutomaticTransmission;
	}

	public string GetGearStr()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.GetGearStr();
		}

		return string.Empty;
	}

	public float GetMaxRPM()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.MaxEngineRPM;
		}

		return 0;
	}

	public float GetRedLineRPM()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.RedLineRPM;
		}
		return 0;
	}

	public float GetGaugeMaxRPM()
	{
		if (mEngineSimulator != null)
		{
			return mEngineSimulator.MaxGaugeRPM;
		}

		return 0;
	}

	public int GetDistanceMeters()
	{
		// The cast truncates toward zero, so 12.9 m reports as 12.
		return (int)mDistanceMeters;
	}

	public int GetCollisionCount()
	{
		return mCollisionCount;
	}

	public void SetPartsEnabledState(int type)
	{
		// Part sets: 0 shows the interior with a live mirror, 1 the exterior, 4 the exterior plus
		// multiplayer parts, 2 the hood, 3 the garage with a one-shot mirror. Any nonzero type
		// turns off the interior controller; the remaining changes need mPartEnabler.
		if (type == 0)
		{
			if (mPartEnabler != null)
			{
				mPartEnabler.SetInterriorEnabled();
			}

			if (mShaderAdjustment != null)
			{
				mShaderAdjustment.AdjustInterriorShaders();
			}

			if (mInterriorController != null)
			{
				mInterriorController.enabled = true;
			}

			SetMirrorEnabled(true, false);
		}
		else
		{
			if (mInterriorController != null)
			{
				mInterriorController.enabled = false;
			}

			if (mPartEnabler != null)
			{
				if (type == 1 || type == 4)
				{
					SetMirrorEnabled(false, false);
					mPartEnabler.SetExterriorEnabled();


					if (type == 4)
					{
						mPartEnabler.SetMultiplayerExterriorEnabled(true);
					}

					if (mShaderAdjustment != null)
					{
						mShaderAdjustment.AdjustExterriorShaders();
					}
				}
				else if (type == 2)
				{
					SetMirrorEnabled(false, false);
					mPartEnabler.SetHoodEnabled();

					if (mShaderAdjustment != null)
					{
						mShaderAdjustment.AdjustExterriorShaders();
					}
				}
				else if (type == 3)
				{
					// garage scene
					SetMirrorEnabled(true, true);
					mPartEnabler.SetGarageEnabled();

					if (mShaderAdjustment != null)
					{
						mShaderAdjustment.AdjustGarageShaders();
					}
				}
			}
		}
	}

	public float GetInstantReverseLineSeconds()
	{
		return mInstantReverseLineSeconds;
	}

	public float GetTotalReverseLineSeconds()
	{
		return mTotalReverseLineSeconds;
	}

	public float GetInstantHighSpeedSeconds()
	{
		return mInstantHighSpeedSeconds;
	}

	public float GetTotalHighSpeedSeconds()
	{
		return mTotalHighSpeedSeconds;
	}

	public int GetTotalOvertake()
	{
		return mTotalOvertake;
	}

	public int CameraMode { get; set; }


	public bool Crashed
	{
		get
		{
			return mCrashed;
		}
	}

	public Vector3 GetSize()
	{
		// Order is width, height, length, matching world x, y, z.
		return new Vector3(mWidth, mHeight, mLength);
	}

	public Vector3 GetAcceleration()
	{
		return mTotalAcceleration;
	}

	public CameraFollowData GetCameraFollowData()
	{
		return mCameraFollowData;
	}

	public Transform GetDriverTransform()
	{
		return DriverPos;
	}

	public Transform GetHoodTransform()
	{
		return HoodPos;
	}

	public Transform GetBackTransform()
	{
		return BackPos;
	}

	public Transform GetTopCamTransform()
	{
		return TopCamRefPos;
	}


	public Transform GetTrasnform()
	{
		return mTransform;
	}

	/// <summary>
	/// Distance benchmark. It brakes for 5 s of simulated time at a coarse step so engine RPM
	/// settles, then accelerates at full throttle in steps of dT and records the elapsed time as
	/// each distance mark is passed, ending after 20000 m. Its measured loop moves the transform,
	/// and it leaves speed, gear and AutomaticTransmission set to true behind.
	/// </summary>
	public VehiclePerformanceData CarrierPerformanceSimulation( float dT )
	{
		VehiclePerformanceData result = new VehiclePerformanceData();

		// Warm-up step factor: with dT 0.02 each warm-up step is 0.1 s, so 5 s takes 50 steps.
		float testSpeedRatio = 5f;

		// A step below 0.001 returns an empty result.
		if (dT < 0.001f)
		{
			return result;
		}

		if(mWheelController != null)
		{
			mWheelController.SetRadius(mPlayerVehicleSetup.WheelRadius);
		}

		// Starts from the speed floor; during the braking warm-up the movement clamp holds it
		// there.
		mCurrentSpeedMs = Conf.MinSpeedMs;

		const bool savedState = true;
		// Forces automatic transmission for the run, so the pedal calls below are routed by the
		// current gear; it is not restored afterwards.
		AutomaticTransmission = savedState;

		float T = 0f;

		// Clearing awake mode puts the floor at MinSpeedMs instead of AwakeSpeedMS.
		mAwakeMode = false;
		SetBrake(1f);
		SetThrottle(0);
		// 5 secs full brake to stop, for engine rpm return to normal
		float warmupDt = dT * testSpeedRatio;
		while (T < 5)
		{
			// As in Update, acceleration uses unscaled time (dT / TimeScale). The warm-up movement
			// is simulateOnly, so the car does not move.
			mCurrentAcceleration = AccelerationSimulation(warmupDt / Config.Game.TimeScale, mCurrentSpeedMs, 0, 0, 0, true);
			MovementSimulation(warmupDt, mCurrentAcceleration, true);

			T += warmupDt;
		}
		T = 0f;

		// The origin is taken after warm-up so measured distance starts at zero.
		mStartRaceDistanceMeters = transform.position.z;
		SetBrake(0);
		SetThrottle(1);

		float stepDt = dT;

		do
		{
			float prevSpeed = mCurrentSpeed;

			mCurrentAcceleration = AccelerationSimulation(stepDt / Config.Game.TimeScale, mCurrentSpeedMs, 0, 0, 0, true);
			// simulateOnly is false, so the transform moves along z, and the distance is read back
			// from the transform.
			MovementSimulation(stepDt, mCurrentAcceleration, false);

			T += stepDt;

			// Calculate distance acceleration times.
			float distanceMeters = transform.position.z - mStartRaceDistanceMeters;

			bool performanceDataNotReady = false;

			// Each mark is written once, because its field must still be zero. The else-if chain
			// writes at most one mark per step, so a mark crossed together with a lower unwritten
			// mark is written on the following step.
			if (distanceMeters > 800 && result._800MeterSeconds == 0)
			{
				result._800MeterSeconds = T;
			}
			else if (distanceMeters > 1000 && result._1000MeterSeconds == 0)
			{
				result._1000MeterSeconds = T;
			}
			else if (distanceMeters > 1600 && result._1600MeterSeconds == 0)
			{
				result._1600MeterSeconds = T;
			}
			else if (distanceMeters > 2000 && result._2000MeterSeconds == 0)
			{
				result._2000MeterSeconds = T;
			}
			else if (distanceMeters > 2400 && result._2400MeterSeconds == 0)
			{
				result._2400MeterSeconds = T;
			}
			else if (distanceMeters > 3000 && result._3000MeterSeconds == 0)
			{
				result._3000MeterSeconds = T;
			}
			else if (distanceMeters > 3200 && result._3200MeterSeconds == 0)
			{
				result._3200MeterSeconds = T;
			}
			else if (distanceMeters > 4000 && result._4000MeterSeconds == 0)
			{
				result._4000MeterSeconds = T;
			}
			else if (distanceMeters > 4800 && result._4800MeterSeconds == 0)
			{
				result._4800MeterSeconds = T;
			}
			else if (distanceMeters > 5000 && result._5000MeterSeconds == 0)
			{
				result._5000MeterSeconds = T;
			}
			else if (distanceMeters > 5600 && result._5600MeterSeconds == 0)
			{
				result._5600MeterSeconds = T;
			}
			else if (distanceMeters > 6000 && result._6000MeterSeconds == 0)
			{
				result._6000MeterSeconds = T;
			}
			else if (distanceMeters > 6400 && result._6400MeterSeconds == 0)
			{
				result._6400MeterSeconds = T;
			}
			else if (distanceMeters > 7000 && result._7000MeterSeconds == 0)
			{
				result._7000MeterSeconds = T;
			}
			else if (distanceMeters > 7200 && result._7200MeterSeconds == 0)
			{
				result._7200MeterSeconds = T;
			}
			else if (distanceMeters > 8000 && result._8000MeterSeconds == 0)
			{
				result._8000MeterSeconds = T;
			}
			else if (distanceMeters > 8800 && result._8800MeterSeconds == 0)
			{
				result._8800MeterSeconds = T;
			}
			else if (distanceMeters > 9000 && result._9000MeterSeconds == 0)
			{
				result._9000MeterSeconds = T;
			}
			else if (distanceMeters > 9600 && result._9600MeterSeconds == 0)
			{
				result._9600MeterSeconds = T;
			}
			else if (distanceMeters > 10000 && result._10000MeterSeconds == 0)
			{
				result._10000MeterSeconds = T;
			}
			else if (distanceMeters > 10400 && result._10400MeterSeconds == 0)
			{
				result._10400MeterSeconds = T;
			}
			else if (distanceMeters > 11000 && result._11000MeterSeconds == 0)
			{
				result._11000MeterSeconds = T;
			}
			else if (distanceMeters > 11200 && result._11200MeterSeconds == 0)
			{
				result._11200MeterSeconds = T;
			}
			else if (distanceMeters > 12000 && result._12000MeterSeconds == 0)
			{
				result._12000MeterSeconds = T;
			}
			else if (distanceMeters > 12800 && result._12800MeterSeconds == 0)
			{
				result._12800MeterSeconds = T;
			}
			else if (distanceMeters > 13000 && result._13000MeterSeconds == 0)
			{
				result._13000MeterSeconds = T;
			}
			else if (distanceMeters > 13600 && result._13600MeterSeconds == 0)
			{
				result._13600MeterSeconds = T;
			}
			else if (distanceMeters > 14000 && result._14000MeterSeconds == 0)
			{
				result._14000MeterSeconds = T;
			}
			else if (distanceMeters > 14400 && result._14400MeterSeconds == 0)
			{
				result._14400MeterSeconds = T;
			}
			else if (distanceMeters > 15000 && result._15000MeterSeconds == 0)
			{
				result._15000MeterSeconds = T;
			}
			else if (distanceMeters > 15200 && result._15200MeterSeconds == 0)
			{
				result._15200MeterSeconds = T;
			}
			else if (distanceMeters > 16000 && result._16000MeterSeconds == 0)
			{
				result._16000MeterSeconds = T;
			}
			else if (distanceMeters > 16800 && result._16800MeterSeconds == 0)
			{
				result._16800MeterSeconds = T;
			}
			else if (distanceMeters > 17000 && result._17000MeterSeconds == 0)
			{
				result._17000MeterSeconds = T;
			}
			else if (distanceMeters > 17600 && result._17600MeterSeconds == 0)
			{
				result._17600MeterSeconds = T;
			}
			else if (distanceMeters > 18000 && result._18000MeterSeconds == 0)
			{
				result._18000MeterSeconds = T;
			}
			else if (distanceMeters > 18400 && result._18400MeterSeconds == 0)
			{
				result._18400MeterSeconds = T;
			}
			else if (distanceMeters > 19000 && result._19000MeterSeconds == 0)
			{
				result._19000MeterSeconds = T;
			}
			else if (distanceMeters > 19200 && result._19200MeterSeconds == 0)
			{
				result._19200MeterSeconds = T;
			}
			else if (distanceMeters > 20000 && result._20000MeterSeconds == 0)
			{
				result._20000MeterSeconds = T;
				// Passing 20000 m is the only exit of the loop, which has no time limit.
				performanceDataNotReady = true;
			}

			if (performanceDataNotReady == true)
			{
				break;
			}
		}
		while (true);

		return result;
	}

	/// <summary>
	/// Acceleration and braking benchmark with simulateOnly on throughout, so the transform stays
	/// put. After 5 s of braking warm-up it runs full throttle for MaxSeconds, timing the 50 to 150
	/// km/h band (AccTime), the 48 to 152 band (AccTimeMil) and top speed. It then brakes fully
	/// until below 45 km/h or MaxSeconds, timing the same bands.
	/// </summary>
	public VehiclePerformanceData PerformanceSimulation(float dT, float MaxSeconds)
	{
		VehiclePerformanceData result = new VehiclePerformanceData();
        float defDt = 10;
        float maxDt = 20;

		if (dT < 0.001f)
		{
			return result;
		}

		if(mWheelController != null)
		{
			mWheelController.SetRadius(mPlayerVehicleSetup.WheelRadius);
		}

		mCurrentSpeedMs = Conf.MinSpeedMs;

		const bool savedState = true;
		AutomaticTransmission = savedState;

		float T = 0f;

		mAwakeMode = false;
		SetBrake(1f);
		SetThrottle(0);
        //  5 secs full brake to stop, for engine rpm return to normal
        float warmupDt = dT * defDt;
		while (T < 5)
		{
			mCurrentAcceleration = AccelerationSimulation(warmupDt / Config.Game.TimeScale, mCurrentSpeedMs, 0, 0, 0, true);
			MovementSimulation(warmupDt, mCurrentAcceleration, true);

			T += warmupDt;
		}
		T = 0f;

		SetBrake(0);
		SetThrottle(1);

		float stepDt = dT;

		float lastSpeed = mCurrentSpeed;
		// Speeds in this method are mCurrentSpeed, which is in km/h.
		while (T < MaxSeconds)
		{
            float prevSpeed = mCurrentSpeed;

			mCurrentAcceleration = AccelerationSimulation(stepDt / Config.Game.TimeScale, mCurrentSpeedMs, 0, 0, 0, true);
			MovementSimulation(stepDt, mCurrentAcceleration, true);
			T += stepDt;
			if (mCurrentSpeed > 48 && mCurrentSpeed < 152)
			{
				result.AccTimeMil += stepDt;
			}

			if (mCurrentSpeed > 50 && mCurrentSpeed < 150)
			{
				result.AccTime += stepDt;
			}

			if(mCurrentSpeed > lastSpeed)
			{
				lastSpeed = mCurrentSpeed;
			}

			// split calculus in three steps for faster calculations
			if( mCurrentSpeed > 190 )
			{
				stepDt = dT * maxDt;
			}
            else if (mCurrentSpeed > 153)
            {
                stepDt = dT * defDt;
            }
		}
		// Top speed is the highest km/h seen during the run, not the final speed.
		result.TopSpeed = lastSpeed;

		T = 0f;
		SetBrake(1);
		SetThrottle(0);
        // Braking starts at a coarse step and switches to dT/5 once below 156 km/h, so the 150 to
        // 50 crossing is timed finely; with dT 0.01 that is 0.002 s.
        stepDt = dT * defDt;

        do
		{
			mCurrentAcceleration = AccelerationSimulation(stepDt / Config.Game.TimeScale, mCurrentSpeedMs, 0, 0, 0, true);
			MovementSimulation(stepDt, mCurrentAcceleration, true);
			if (mCurrentSpeed > 48 && mCurrentSpeed < 152)
			{
				result.BrakingTimeMil += stepDt;
			}

			if (mCurrentSpeed > 50 && mCurrentSpeed < 150)
			{
				result.BrakingTime += stepDt;
			}

			T += stepDt;

			if( mCurrentSpeed < 156 )
			{
				stepDt = dT / 5;
			}
		}
		while (mCurrentSpeed > 45 && T < MaxSeconds );

		// Only AccTime and BrakingTime are divided by TimeScale; the Mil variants stay in
		// simulation time.
		result.AccTime = result.AccTime / Config.Game.TimeScale;
		result.BrakingTime = result.BrakingTime / Config.Game.TimeScale;

		return result;
	}

	public IVehicleSetupInterface VehicleSetup
	{
		get
		{
			return mPlayerVehicleSetup;
		}
	}

	public BoxCollider GetMainCollider()
	{
		return MainCollider;
	}

	public float CurrentSpeedMs
	{
		set
		{
			mCurrentSpeedMs = value;
		}
		get
		{
			return mCurrentSpeedMs;
		}
	}

	public float Mass
	{
		get
		{
			return mPlayerVehicleSetup.Mass;
		}
	}
    private void Awake()
	{
        // Scenes with build index 0, 1 or 8 run in garage mode, where Update does nothing.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            mGarageMode = true;
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            mGarageMode = true;
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 8)
        {
            mGarageMode = true;
        }
        else
        {
            mGarageMode = false;
        }


		// The engine is fetched first because the event forwarding below and
		// PlayerVehicleSetup.Init both need it.
		mEngineSimulator = GetComponent<EngineSimulator>();
		// Re-raises the engine's nitro and gear events so listeners subscribe only to this
		// controller.
		mEngineSimulator.OnNitroAvailableEvent += delegate (bool available)
		{
			if (OnNitroAvailableEvent != null)
			{
				OnNitroAvailableEvent(available);
			}
		};

		mEngineSimulator.OnShiftGearEvent += delegate (int gear)
		{
			if (OnShiftGearEvent != null)
			{
				OnShiftGearEvent(gear);
			}
		};

		mEngineSimulator.OnNitroEvent += delegate (bool active)
		{
			if (OnNitroEvent != null)
			{
				OnNitroEvent(active);
			}
		};

		mEngineSound = GetComponent<EngineSound>();

		mWheelController = GetComponent<WheelController>();

		mInterriorController = GetComponent<CarInteriorController>();

		mShaderAdjustment = GetComponent<PlayerVehicleShaderAdjustment>();

		mLightController = GetComponent<PlayerVehicleLightController>();

		mPartEnabler = GetComponent<PlayerVehiclePartEnabler>();
		mPlayerVehicleSetup = GetComponent<PlayerVehicleSetup>();
		mPlayerVehicleSetup.Init(mEngineSimulator, mWheelController);

		mHands = GetComponentInChildren<HandsAnimator>();
		// Init is called on mExhaust, and MainCollider is read below, without null checks, so both
		// must be present on the vehicle.
		mExhaust = GetComponentInChildren<ExhaustFireParticleAdjuster>();
		mExhaust.Init(this);

		mTransform = transform;

		// The car starts at AwakeSpeedMS, which the awake-mode floor then maintains until
		// StartRace.
		mCurrentSpeedMs = Conf.AwakeSpeedMS;

		mWidth = MainCollider.size.x * MainCollider.transform.localScale.x;
		mLength = MainCollider.size.z * MainCollider.transform.localScale.z;
		mHeight = MainCollider.size.y * MainCollider.transform.localScale.y;


		if (ExplostionTransform != null)
		{
			if (ExplostionTransform.gameObject.activeInHierarchy)
			{
				ExplostionTransform.gameObject.SetActive(false);
			}
			// Remembered so BigCrash can place the explosion relative to its starting local z.
			mExplosionStartOffset = ExplostionTransform.localPosition.z;
		}

		// Both timers are built with 0.1; SmallCrash sets the slide interval to 0.3 before each
		// start.
		mCrashCameraShakeTimer = new DRAVATROTimer(0.1f, "CrashShakeCameraTimer", true);
		mCrashCameraSlideTimer = new DRAVATROTimer(0.1f, "CrashSlideCameraTimer", true);

		mStartRaceDistanceMeters = 0;
		// The origin is zeroed so the first StartRace records it; awake mode raises the speed
		// floor until then.
		mAwakeMode = true;
	}


	private void Start()
	{
		if (mLightController != null)
		{
			// Garage scenes get park lights and a mirrored shadow plane. Elsewhere the lamps
			// follow the time of day.
			if (mGarageMode)
			{
				mLightController.SetParkLights(true);

				if (ShadowPlane != null)
				{
					Vector3 oldPosition = ShadowPlane.transform.localPosition;
					Vector3 oldScale = ShadowPlane.transform.localScale;

					ShadowPlane.transform.localPosition = new Vector3(-oldPosition.x, oldPosition.y, oldPosition.z);
					ShadowPlane.transform.localScale = new Vector3(-oldScale.x, oldScale.y, oldScale.z);
				}
			}
			else
			{
				mLightController.SetLights(NeedToOpenLamps());
			}
		}

		if(mWheelController != null)
		{
			mWheelController.SetRadius(mPlayerVehicleSetup.WheelRadius);
		}

		// With the player's sound level under 0.05, every effect source is dropped for the
		// lifetime of this object instead of being muted.
		if (DRAVATROSingletone<PlayerData>.Instance.SoundLevel < 0.05f)
		{
			SmallCrashSound = null;
			BigCrashSound = null;
			ScrapeSound = null;
			InterriorSound = null;
			OvertakeSound = null;
			HornaSound = null;
		}
		else
		{
			mSoundEffectVolume = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;
		}

		// Ends by clearing the counters and calling InitVehicle(false), which keeps the awake
		// speed and sets gear 3.
		ResetCounters();
		InitVehicle(false);
	}
    private float GetHandlingConstant()
    {
		// Lateral speed per unit of smoothed steer. For example, Handling 1 at 100 km/h gives 1*8
		// + 100*0.013 = 9.3 m/s at full steer.
		return ((mPlayerVehicleSetup.Handling) * 8 + mCurrentSpeed * HandlingVsSpeedInc);
    }

    private float GetSteerSmoothingSpeed()
    {
		// For example, with defaults, Handling 1 at 100 km/h gives 6 + 0.6 + 0.08 = 6.68; the
		// steer smoother then gets 1/6.68, about 0.15.
		return SteerSmoothingSpeed + (mCurrentSpeed * SteerSmoothVsSpeedInc) + mPlayerVehicleSetup.Handling * 0.08f;
    }

    private void Update()
	{
		if (mGarageMode)
		{
			return;
		}

		// dTUnscaled drives acceleration, lateral movement and the delay timer; the scaled dT
		// drives movement, smoothing and the camera.
		float dTUnscaled = Time.deltaTime / Config.Game.TimeScale;
		float dT = Time.deltaTime;

		mSteerSmoothingSpeed = GetSteerSmoothingSpeed();
		mHandlingConstant = GetHandlingConstant();

		if (!mAwakeMode)
		{
			// The distance meter runs only after StartRace has cleared awake mode.
			mDistanceMeters = transform.position.z - mStartRaceDistanceMeters;
		}
		if (!mCrashed)
		{
			// Reverse-line tracking runs only outside free mode on two-way roads. x at or below
			// -0.01 counts as the opposite lane, and the band between -0.01 and 0.01 changes
			// nothing.
			if (DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eFREE)
			{
				if (DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY)
				{
					if (mTransform.position.x <= -0.01f)
					{
						// The true event fires only on the frame the car crosses in; time then
						// accumulates on every frame it stays there.
						if (mOldLateralPos > -0.01f)
						{
							if ((OnReverseLineEvent != null))
							{
								OnReverseLineEvent(true);
							}
						}
						mTotalReverseLineSeconds += dT;
						mInstantReverseLineSeconds += dT;
					}
					else if (mTransform.position.x >= 0.01f &&
						mOldLateralPos < 0.01f)
					{
						// legal area
						if (OnReverseLineEvent != null)
						{
							OnReverseLineEvent(false);
						}
						mInstantReverseLineSeconds = 0;
					}
					else
					{
						mOldLateralPos = mTransform.position.x;
					}
					mOldLateralPos = mTransform.position.x;
				}
			}

            // Per-frame collision accumulators. sideCrashAngle and the side points keep their
            // defaults unless a side contact sets sideCrashBlow.
            bool crashFromBack = false;
            mEngagedModeExternalFriction = 0;
            mEngagedModeExternalMass = 0;
			mLeftOverTakingVehicle = null;
			mRightOverTakingVehicle = null;
            float sideCrashAngle = 180;
            bool sideCrashBlow = false;
            Vector3 finalVelocity = Vector3.zero;

            float sideCrashPointLeft = 0;
			float sideCrashPointRight = 0;

			// RayTracing returns null when no ray hit anything, and a list only when at least one
			// ray set hit something.
			List<Config.CollisionInfo> collisionInfos = RayTracing(dT);
			if (collisionInfos != null)
			{
				if (collisionInfos.Count > 0)
				{
					Vector3 frontalVector = Vector3.zero;
					Vector3 sidePushVector = Vector3.zero;
					Vector3 swayVector = Vector3.zero;
					// Candidate new forward speed after front contacts. It replaces
					// mCurrentSpeedMs unless the frame ends in a big crash.
					float probablySpeed = mCurrentSpeedMs;
					bool probablySpeedFlag = false;
					// With several entries, if the collider hit in front is also hit on a side,
					// the car is alongside it: the flag makes the loop below skip every front
					// entry, leaving only side handling.
					if(collisionInfos.Count>1)
					{
						GameObject aiVC = null;
						GameObject left = null;
						GameObject right = null;
						foreach(Config.CollisionInfo ci in collisionInfos)
						{
							if(ci.Type == 0)
							{
								aiVC = ci.Collider.gameObject;
							}
							else if(ci.Type == -1)
							{
								left = ci.Collider.gameObject;
							}
							else if (ci.Type == 1)
							{
								right = ci.Collider.gameObject;
							}
						}
                       	if(aiVC != null)
						{
							if(aiVC == left || aiVC == right)
							{
								probablySpeedFlag = true;
							}
						}
					}

                    foreach (Config.CollisionInfo cInfo in collisionInfos)
					{
						if (cInfo.Type == 0)
						{
							if (cInfo.Collider.gameObject.layer == Config.Layers.AIVehicleLayer)
							{
                                if (probablySpeedFlag)
								{
									continue;
								}

								AIVehicle aiVC = VehicleManager.GetAIVehicleByCollider(cInfo.Collider);
								if (aiVC != null)
								{
									float vehCurSpeed = aiVC.IsInverse ? -1 * aiVC.CurrentSpeed : aiVC.CurrentSpeed;

									float minDistance = 0;
									// The gap is measured from the front bumper and is negative
									// when overlapping. Contact starts below 0 and, once sticky,
									// holds until the gap exceeds 0.05.
									if (cInfo.Distance < minDistance + mStickyEngage)
									{
                                        Vector3 aiCarVelocity = aiVC.CurrentVelocity;
                                        // Closing velocity is own velocity in world space minus
                                        // the AI's velocity, keeping only the absolute z part.
                                        // frontalVector sums these for the crash threshold.
                                        Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
                                        Vector3 deltaVelocity = newVelocity - aiCarVelocity;
										deltaVelocity.Set(0, 0, Mathf.Abs(deltaVelocity.z));
                                        frontalVector += deltaVelocity;


                                        // Momentum-weighted shared speed: a 1500 kg AI car at 20
                                        // m/s and a 1500 kg player at 30 m/s give 25.
                                        float interChange = ((aiVC.mMass * aiVC.CurrentSpeed) + (probablySpeed * mPlayerVehicleSetup.Mass)) / (aiVC.mMass + mPlayerVehicleSetup.Mass);
                                        // The AI takes the shared speed and reports its own
                                        // result, and the gap between the two picks the blend.
                                        // Example: shared 25 and AI result 23.05, minus 0.05,
                                        // gives 23; the gap of 2 exceeds 1.3, so speed becomes (25
                                        // + 4*23)/5 = 23.4.
                                        float aiVelocity = (aiVC.SetExternalBackCollision(interChange)) - 0.05f;
										float aiInterChange = interChange - aiVelocity;
										if (aiInterChange > 1.3f)
                                        {
											probablySpeed = ((interChange) + (aiVelocity) * 4f) / 5f;
										}
										else if (aiInterChange > 0.75f)
                                        {
                                            probablySpeed = ((interChange) + (aiVelocity)) / 2f;
                                        }
                                        else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
                                        {
                                            probablySpeed = aiVelocity;
                                        }
                                        else
                                        {
                                            // Otherwise this car pushes the AI car in engaged
                                            // mode. A signed square root of gap+0.05 is subtracted
                                            // (gap -0.01 gives 0.04, root 0.2), and this frame's
                                            // acceleration over unscaled time is added. The AI's
                                            // friction and mass then load this car's next
                                            // acceleration step.
                                            float t = cInfo.Distance + 0.05f;
                                            if(t < 0){
                                                t = Mathf.Sqrt(t * -1) * -1;
                                            }
                                            else {
                                                t = Mathf.Sqrt(t);
                                            }

                                            t *= 1;
                                            aiVC.SetEngagedByMode((probablySpeed - t) + mCurrentAcceleration * dTUnscaled, this);

                                            mEngagedModeExternalFriction = aiVC.GetEngagedByFriction();
											mEngagedModeExternalMass = aiVC.GetEngagedByMass();

											// Contact stays sticky while pushing under throttle or
											// at the speed floor, so engagement does not flicker
											// on and off.
											if( mInputThrottle > 0.1f || mCurrentSpeedMs <= (Conf.MinSpeedMs + 0.02f))
											{
                                                mStickyEngage = 0.05f * 1;
											}
											else
											{
												mStickyEngage = 0;
											}
										}
                                    }
									else if (mSelector)
									{
										// Out of contact but within selector reach: a
										// same-direction AI car ahead is told to change line.
										if (!aiVC.IsInverse)
										{
                                            aiVC.ForceChangeLine();	
										}
									}
								}
							}
							else if (cInfo.Collider.gameObject.layer == Config.Layers.OpponentVehicleLayer)
							{
								if (probablySpeedFlag)
								{
									continue;
								}
								
								OpponentVehicleController oVC = VehicleManager.OpponontVehicleController;
								if (oVC != null)
								{
									float vehCurSpeed = oVC.GetSpeedMs();

									float minDistance = 0;
									if (cInfo.Distance < minDistance + mStickyEngage)
									{
										Vector3 oppCarVelocity = new Vector3(0, 0, vehCurSpeed);
										Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
										Vector3 deltaVelocity = newVelocity - oppCarVelocity;
										deltaVelocity.Set(0, 0, Mathf.Abs(deltaVelocity.z));
										frontalVector += deltaVelocity;


										// The opponent blend is a plain average, so the gap works
										// out to (own - opponent)/2 + 2. Own 30 and opponent 20
										// give shared 25, aiVelocity 18, gap 7, and a new speed of
										// (25 + 72)/5 = 19.4.
										float interChange = ((vehCurSpeed) + (probablySpeed)) / 2;
										float aiVelocity = vehCurSpeed - 2;
										float aiInterChange = interChange - aiVelocity;
										if (aiInterChange > 1.3f)
										{
											probablySpeed = ((interChange) + (aiVelocity) * 4f) / 5f;
										}
										else if (aiInterChange > 0.75f)
										{
											probablySpeed = ((interChange) + (aiVelocity)) / 2f;
										}
										else
										{
											probablySpeed = aiVelocity;
										}
									}
								}

							}
						}
						else if (cInfo.Type == -1)
						{
                            // Any side entry marks crashFromBack. This suppresses the small
                            // front-crash sound below and is passed to RotationSimulation.
                            crashFromBack = true;
							if (cInfo.Collider.gameObject.layer == Config.Layers.AIVehicleLayer)
							{
								AIVehicle aiVC = VehicleManager.GetAIVehicleByCollider(cInfo.Collider);
								if (aiVC != null)
								{
									float clampDist = Mathf.Clamp(cInfo.Distance, 0, 100);

									float minDistance = 0;
                                    // Left contact counts only while steering left (below -0.05)
                                    // and within 0.08 plus the side stick margin.
                                    if (cInfo.Distance < minDistance + 0.08f + mLateralStick && mInputSteer < -0.05)
									{	
										// in crash
										float massFactor = (mPlayerVehicleSetup.Mass / (aiVC.Mass + mPlayerVehicleSetup.Mass)) * 0.45f;
										float sideFactor = (mInputSteer * mHandlingConstant);
										float sideVelocity = sideFactor * massFactor;
                                        aiVC.SetExternalLateralCollision(sideVelocity, clampDist, 1, true);

                                        if (mInputSteer < -0.05f)
										{
											
											Vector3 aiCarVelocity = aiVC.CurrentVelocity;
											Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
											Vector3 deltaVelocity = newVelocity - aiCarVelocity;
											// Only the absolute x of the closing velocity adds to
											// the side push.
											deltaVelocity.Set(Mathf.Abs(deltaVelocity.x), 0, 0);
											sidePushVector += deltaVelocity;

                                            sideCrashAngle = aiVC.GetRotationAngle();
                                            // World x of the AI's right lower edge; the car is
                                            // pinned against this point below while sideCrashBlow
                                            // is set.
                                            sideCrashPointLeft = aiVC.ColliderTransform.TransformPoint(new Vector3(aiVC.mWidth / 2, -aiVC.mHeight / 2, 0)).x;
                                            sideCrashBlow = true;
                                            // Type2 1 means only the rear side rays hit, so the AI
                                            // car brakes instead and no pinning happens.
                                            if (cInfo.Type2 == 1)
                                            {
                                                aiVC.SetExtrenalBrake();
                                                 sideCrashBlow = false;   
                                            }

										}

										mLateralStick = 0.05f;
									}
									else
									{
										mLateralStick = 0;
									}

								}
							}
							else if(cInfo.Collider.gameObject.layer == Config.Layers.OpponentVehicleLayer)
							{
								OpponentVehicleController oVC = VehicleManager.OpponontVehicleController;
								if (oVC != null)
								{
									float clampDist = Mathf.Clamp(cInfo.Distance, 0, 100);

									float minDistance = 0;
									if (cInfo.Distance < minDistance + 0.08f + mLateralStick && mInputSteer < -0.05f)
									{
										// in crash
										float massFactor = 0.25f * 0.9f;
										float sideFactor = (mInputSteer * mHandlingConstant);
										float sideVelocity = sideFactor * massFactor;

										if (mInputSteer < -0.05f)
										{
                                           
											Vector3 oppCarVelocity = new Vector3(oVC.GetLateralSpeedMs(), 0, oVC.GetSpeedMs());
											Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
											Vector3 deltaVelocity = newVelocity - oppCarVelocity;
											deltaVelocity.Set(Mathf.Abs(deltaVelocity.x / 3), 0, 0);
											sidePushVector += deltaVelocity;

											sideCrashAngle = oVC.GetRotationAngle();
											sideCrashPointLeft = oVC.MainCollider.transform.TransformPoint(new Vector3(oVC.Width / 2, -oVC.Height / 2, 0)).x;
											sideCrashBlow = true;
										}

										mLateralStick = 0.05f;
									}
									else
									{
										mLateralStick = 0;
									}
								}
							}
						}
						else if (cInfo.Type == 1)
						{
                            crashFromBack = true;
							if (cInfo.Collider.gameObject.layer == Config.Layers.AIVehicleLayer)
							{
								AIVehicle aiVC = VehicleManager.GetAIVehicleByCollider(cInfo.Collider);
								if (aiVC != null)
								{
									float clampDist = Mathf.Clamp(cInfo.Distance, 0, 100);

									// Right contact is entered without a steer check, so the AI
									// still receives the lateral collision. The push, the pin
									// point and the blow need steer above 0.05.
									if (cInfo.Distance < 0.08f + mLateralStick)
									{
										// in crash
										float massFactor = (mPlayerVehicleSetup.Mass / (aiVC.Mass + mPlayerVehicleSetup.Mass)) * 0.45f;
										float sideFactor = (mInputSteer * mHandlingConstant);
										float sideVelocity = sideFactor * massFactor;
                                        // Side -1 tells the AI car the contact is on its other
                                        // side compared with the left case.
                                        aiVC.SetExternalLateralCollision(sideVelocity, clampDist, -1, true);

										if (mInputSteer > 0.05f)
										{
											Vector3 aiCarVelocity = aiVC.CurrentVelocity;
											Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
											Vector3 deltaVelocity = newVelocity - aiCarVelocity;
											deltaVelocity.Set(Mathf.Abs(deltaVelocity.x), 0, 0);
											sidePushVector += deltaVelocity;

											sideCrashPointRight = aiVC.ColliderTransform.TransformPoint(new Vector3(-aiVC.mWidth / 2, -aiVC.mHeight / 2, 0)).x;
                                            sideCrashAngle = aiVC.GetRotationAngle();
                                            sideCrashBlow = true;
                                            if (cInfo.Type2 == 1)
                                            {
                                                aiVC.SetExtrenalBrake();
                                                sideCrashBlow = false;
                                            }
										}

										mLateralStick = 0.05f;
									}
									else
									{
										mLateralStick = 0;
									}	

								}
							}
							else if (cInfo.Collider.gameObject.layer == Config.Layers.OpponentVehicleLayer)
							{
								OpponentVehicleController oVC = VehicleManager.OpponontVehicleController;
								if (oVC != null)
								{
									float clampDist = Mathf.Clamp(cInfo.Distance, 0, 100);

									if (cInfo.Distance < 0.08f + mLateralStick)
									{
										// in crash
										float massFactor = 0.25f * 0.9f;
										float sideFactor = (mInputSteer * mHandlingConstant);
										float sideVelocity = sideFactor * massFactor;

										if (mInputSteer > 0.05f)
										{
                                            Vector3 aiCarVelocity = new Vector3(oVC.GetLateralSpeedMs(), 0, oVC.GetSpeedMs());
											Vector3 newVelocity = MainCollider.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0, probablySpeed));
											Vector3 deltaVelocity = newVelocity - aiCarVelocity;
											deltaVelocity.Set(Mathf.Abs(deltaVelocity.x / 3), 0, 0);
											sidePushVector += deltaVelocity;

											sideCrashPointRight = oVC.MainCollider.transform.TransformPoint(new Vector3(-oVC.Width / 2, -oVC.Height / 2, 0)).x;
											sideCrashAngle = oVC.GetRotationAngle();
                                            sideCrashBlow = true;
										}

										mLateralStick = 0.05f;
									}
									else
									{
										mLateralStick = 0;
									}
								}
							}
						}
					}

					// The summed push decides the outcome: a squared magnitude above 120 (about
					// 10.95 m/s) is a big crash. That zeroes acceleration and lateral speed and
					// sets mCrashed, so later frames take the crashed branch.
					finalVelocity = frontalVector + sidePushVector + swayVector;
					float finalVelocityMag = finalVelocity.sqrMagnitude;
					if (finalVelocityMag > 120)
					{
						mCurrentAcceleration = 0;
						mCurrentLateralSpeed = 0;

						mCrashed = true;

						DRAVATROSingleManager<EnvManager>.Instance.SetSoundLevelSmoothly(0, 0.5f);

						BigCrash(1, mCurrentSpeedMs);
					}
					else
					{
						// Otherwise the blended speed is taken. Without side contact, a squared
						// push above 3 (about 1.73 m/s) plays a small crash of sqrt/6; for example
						// 9 gives 0.5.
						mCurrentSpeedMs = probablySpeed;

						if (!crashFromBack && finalVelocityMag > 3)
						{
							SmallCrash(Mathf.Sqrt(finalVelocityMag) / 6, true);
						}
					}
					if (OnCrashEvent != null)
					{
						OnCrashEvent(finalVelocity, collisionInfos, mCrashed);
					}
				}
			}

			// Overtakes count only above the high-speed threshold, which is compared in km/h.
			if (mCurrentSpeed > Config.Game.HighSpeedThrehsold)
			{
				// Run gets whether this frame had no collision velocity. Its result is captured
				// per detection, and the delayed count below uses that captured value.
				bool notCrashed = mOnDelayCrahsedTimer.Run(finalVelocity.sqrMagnitude <= 0, dTUnscaled);

				if (mOverTakingRedge.IsRised(mLeftOverTakingVehicle != null))
				{
					int id = 0;
					if (mLastLeftOvertakingVehicle != null)
					{
						id = mLastLeftOvertakingVehicle.ID;
					}
					// Compared with the last car's ID, or with 0 if there was none, so passing the
					// same car again in a row is not counted.
					if (mLeftOverTakingVehicle.ID != id)
					{
						// The count waits one car length at current speed; for example 4.5 m at 30
						// m/s is 0.15 s.
						new DelayedInvoke(this, mLength / mCurrentSpeedMs, () =>
						{
							if (notCrashed)
							{
								mTotalOvertake++;
								if (OvertakeSound != null)
								{
									OvertakeSound.volume = OvertakeSoundVolume * mSoundEffectVolume;
									OvertakeSound.Play();
								}
								if ((OnOverTakeEvent != null))
								{
									OnOverTakeEvent(false);
								}
							}
						});
					}
				}

				if (mLeftOverTakingVehicle != null)
				{
					mLastLeftOvertakingVehicle = mLeftOverTakingVehicle;
				}

				if (mRightOverTakingRedge.IsRised(mRightOverTakingVehicle != null))
				{
					int id = 0;
					if( mLastRightOvertakingVehicle != null)
					{
						id = mLastRightOvertakingVehicle.ID;
					}
					if (mRightOverTakingVehicle.ID != id) 
					{
						new DelayedInvoke(this, mLength / mCurrentSpeedMs, () =>
						{
                            if (notCrashed)
                            {
								mTotalOvertake++;
								if (OvertakeSound != null)
								{
									OvertakeSound.volume = OvertakeSoundVolume * mSoundEffectVolume;
									OvertakeSound.Play();
								}
								if ((OnOverTakeEvent != null))
								{
									OnOverTakeEvent(true);
								}
                            }
						});
					}
				}

				if (mRightOverTakingVehicle != null)
				{
					mLastRightOvertakingVehicle = mRightOverTakingVehicle;
				}
			}

            float interriorInput = mInputSteer ;
            if (mEngagedModeExternalMass != 0)
            {
                // Steering is quartered while pushing an AI car, since the engaged mass is then
                // nonzero.
                interriorInput = mInputSteer / 4f;
            }


			// crash to sides road marks
			Vector3 bmin = MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2, 0, mLength / 2));
			Vector3 bmax = MainCollider.transform.TransformPoint(new Vector3(mWidth / 2, 0, mLength / 2));




			// The road half-width is 6.95. REGION_MAX is where the car centre is pushed back to,
			// with a 0.08 margin; a width of 2 gives 6.03.
			float REGION_LIMIT = 6.95f;
			float REGION_MAX = (REGION_LIMIT - mWidth / 2) + 0.08f;

			// Scrapes the left edge while not steering right; any steer of 0.01 or more to the
			// right releases it.
			if (bmin.x < -REGION_LIMIT && interriorInput < 0.01f)
			{
				SmallCrash(Mathf.Abs(mCurrentLateralSpeed / 11f), false);

				mLateralMoveSteer = 0;
                mCurrentLateralSpeed = 0;

				// The car is nudged at most 0.2 per frame toward REGION_MAX, and the steering yaw
				// turns back toward straight by 3 degrees per frame.
				Vector3 rePos = Vector3.MoveTowards(transform.position, new Vector3(-REGION_MAX, transform.position.y, transform.position.z), 0.2f);
				transform.position = rePos;


				SteeringRotationPoint.localRotation = Quaternion.RotateTowards(SteeringRotationPoint.localRotation, Quaternion.identity, 3f);

				mScraping = true;

				if (LeftParticles != null)
				{
					if (!LeftParticles.gameObject.activeInHierarchy)
					{
						LeftParticles.gameObject.SetActive(true);
					}
				}
			}
			else if (bmax.x > REGION_LIMIT && interriorInput > -0.01f)
			{
				SmallCrash(Mathf.Abs(mCurrentLateralSpeed / 11f), false);

				mLateralMoveSteer = 0;
                mCurrentLateralSpeed = 0;

				Vector3 rePos = Vector3.MoveTowards(transform.position, new Vector3(REGION_MAX, transform.position.y, transform.position.z), 0.2f);
				transform.position = rePos;

				SteeringRotationPoint.localRotation = Quaternion.RotateTowards(SteeringRotationPoint.localRotation, Quaternion.identity, 3f);

				mScraping = true;

				if (RightParticles != null)
				{
					if (!RightParticles.gameObject.activeInHierarchy)
					{
						RightParticles.gameObject.SetActive(true);
					}
				}
			}
			else if (bmin.x < sideCrashPointLeft + 0.2f && interriorInput < 0 && sideCrashBlow)
			{
				mLateralMoveSteer = 0;
				Vector3 rePos = Vector3.MoveTowards(transform.position, new Vector3(sideCrashPointLeft + mWidth / 2 + 0.0005f, transform.position.y, transform.position.z), 0.2f);
				transform.position = rePos;

				Quaternion targetQuaternion = Quaternion.Euler(0, sideCrashAngle, 0);
                SteeringRotationPoint.localRotation = Quaternion.RotateTowards(SteeringRotationPoint.localRotation, targetQuaternion, 2f);
								
				SmallCrash(Mathf.Abs(mCurrentLateralSpeed / 11f), false);

			}
			else if (bmax.x > (sideCrashPointRight - 0.2f) && interriorInput > 0 && sideCrashBlow)
			{
				mLateralMoveSteer = 0;
                Vector3 rePos = Vector3.MoveTowards(transform.position, new Vector3(sideCrashPointRight - mWidth / 2 - 0.0005f, transform.position.y, transform.position.z), 0.2f);
				transform.position = rePos;

				Quaternion targetQuaternion = Quaternion.Euler(0, sideCrashAngle, 0);
                SteeringRotationPoint.localRotation = Quaternion.RotateTowards(SteeringRotationPoint.localRotation, targetQuaternion, 1.5f);


				SmallCrash(Mathf.Abs(mCurrentLateralSpeed / 11f), false);
			}

			else
			{
                // Free steering: particles off, the small crash latch re-armed, and the steer
                // smoothed toward the input.
                if (RightParticles != null)
                {
                    if (RightParticles.gameObject.activeInHierarchy)
                    {
                        RightParticles.gameObject.SetActive(false);
                    }
                }

                if (LeftParticles != null)
                {
                    if (LeftParticles.gameObject.activeInHierarchy)
                    {
                        LeftParticles.gameObject.SetActive(false);
                    }
                }

                mResetSmallCrash = true;
                mScraping = false;
                // The smoother gets 1/mSteerSmoothingSpeed and
                // mSteerSmoothingSpeed*MaxVelocityHandlingDamp/6. Lateral speed is the result
                // times the handling constant, for example 1 * 9.3 m/s at full steer.
                mLateralMoveSteer = mDamperSoftSteer.SmoothDamp(mLateralMoveSteer, (interriorInput), (1/ (mSteerSmoothingSpeed)), (mSteerSmoothingSpeed * MaxVelocityHandlingDamp / 6), dT);
                mCurrentLateralSpeed = mLateralMoveSteer * mHandlingConstant;

				float tickMove =  mCurrentLateralSpeed * dTUnscaled;
				// A max delta of 100 lets MoveTowards apply the full tick, since a single tick is
				// far below 100.
				transform.position = Vector3.MoveTowards(transform.position, transform.position + new Vector3(tickMove, 0, 0), 100);

				// Yaw shrinks with speed. Handling 1 gives 9.5; at 150 km/h tscore is 1.5, so full
				// steer yields 8 degrees, within the ±13 clamp.
				float TEST_SteeringWheelAngle = (8.5f + mPlayerVehicleSetup.Handling);

                float tscore = (mCurrentSpeed * 0.01f);
                if (tscore > TEST_SteeringWheelAngle)
                {
                    tscore = TEST_SteeringWheelAngle;
                }

                float localRotationAngle = interriorInput * (TEST_SteeringWheelAngle - tscore);
				localRotationAngle = Mathf.Clamp(localRotationAngle, -13f, 13f);
				float currentRotationAngle = SteeringRotationPoint.localRotation.eulerAngles.y;


                // Damped from the pivot's current yaw, using a smoothing time of 1/(0.8*speed) and
                // a speed limit scaled by MaxVelocityRotationDamp.
                localRotationAngle = mDamperSteerRotation.SmoothDampAngle(currentRotationAngle, localRotationAngle, 1/ (mSteerSmoothingSpeed * 0.8f), (mSteerSmoothingSpeed * MaxVelocityRotationDamp / 6), dT);

                Quaternion targetQuaternion = Quaternion.Euler(0, localRotationAngle, 0);
                SteeringRotationPoint.localRotation = targetQuaternion;
            }


			// set basics
			mOutputSteer = mInputSteer;

            // The steering wheel and hands follow a separately smoothed copy of the raw input.
            mSteerWheelInput = mDamperSteeringWheelInput.SmoothDamp(mSteerWheelInput, (mInputSteer), (1/ (mSteerSmoothingSpeed * 0.8f)));


            if (mInterriorController != null)
			{
				mInterriorController.SetSteer(mSteerWheelInput);
			}

			if (mHands != null)
			{
				mHands.SetSteer(mSteerWheelInput);
			}

            // Simulates unless paused; a minimum-speed pause still simulates but resets speed to
            // the floor first.
            if (!mPasuedState || mPausedStateMinimumSpeed)
			{
				if (mPausedStateMinimumSpeed)
				{
					mCurrentSpeedMs = Conf.MinSpeedMs;
					mCurrentAcceleration = 0;
				}

				// Steer and the engaged-mode friction and mass all feed the wheel and engine step.
				mCurrentAcceleration = AccelerationSimulation(dTUnscaled, mCurrentSpeedMs, mInputSteer, mEngagedModeExternalFriction, mEngagedModeExternalMass, false);




				
				// Separate accelerations for visuals and movement. The pitch value is zeroed on
				// engine cut-off, with no pedal, or when its sign disagrees with the pressed
				// pedal. Near the floor both values clamp to 0..200 so the car is never pulled
				// backward.
				float fakeLongitudinalAcc = mCurrentAcceleration;
				float fakeLateralAcc = mCurrentAcceleration;

				if (mEngineSimulator.IsEngineCutOff())
				{
					fakeLongitudinalAcc = 0;
				}
				else if (mInputThrottle < 0.05f && mInputBrake < 0.05f)
				{
					fakeLongitudinalAcc = 0;
				}
				else if (mInputThrottle >= 0.05f && mCurrentAcceleration < 0)
				{
					fakeLongitudinalAcc = 0;
				}
				else if (mInputBrake >= 0.05f && mCurrentAcceleration > 0)
				{
					fakeLongitudinalAcc = 0;
				}
				else if (mCurrentSpeedMs < (Conf.MinSpeedMs + 0.01f))
				{
					fakeLongitudinalAcc = Mathf.Clamp(mCurrentAcceleration, 0f, 200);
					fakeLateralAcc = fakeLongitudinalAcc;
				}



				// The movement acceleration serves as the camera's longitudinal input, and the
				// lateral acceleration from AccelerationSimulation as its lateral input.
				CalculateAcceleratioDatas(dT, fakeLateralAcc, mCurrentLateralAcceleration);


				if (!mCrashed)
				{
					MovementSimulation(dT, fakeLateralAcc, false);
				}

				// crashFromBack is passed as the side-crash flag.
				RotationSimulation(dTUnscaled, mInputSteer, fakeLongitudinalAcc, crashFromBack);
			}


			if (mScraping)
			{
				if (ScrapeSound != null)
				{
					if (ScrapeSound.isPlaying)
					{
						float actualVolume = ScrapeSoundVolume * mSoundEffectVolume;

						actualVolume = actualVolume * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();

						// Volume ramps toward its target at dTUnscaled/Time.timeScale per frame,
						// and playback starts after 0.1 s.
						ScrapeSound.volume = Mathf.MoveTowards(ScrapeSound.volume, actualVolume, dTUnscaled / Time.timeScale);
					}

					if (!ScrapeSound.isPlaying)
					{
						ScrapeSound.PlayDelayed(0.1f);
					}
				}
			}
			else
			{
				if (ScrapeSound != null)
				{
					ScrapeSound.volume = 0;
					ScrapeSound.Stop();
				}
			}
		}
		else
		{
			// While crashed, speed, acceleration and steer stay zero, scraping stops, and nitro is
			// released every frame.
			mCurrentSpeedMs = 0;
			mCurrentAcceleration = 0;
			mLateralMoveSteer = 0;

			if (ScrapeSound != null)
			{
				ScrapeSound.volume = 0;
				ScrapeSound.Stop();
			}

			UseNitro(false);
		}
		// Skidmarks are updated on every frame, crashed or not, with the gear-change edge.
		bool gearChanged = mGearChangeRedge.IsRised(mEngineSimulator.IsGearChanged());
		mWheelController.HandleWheelSkidmarks2(dT, mCurrentSpeedMs, mInputThrottle, mInputBrake, mLateralMoveSteer, mCurrentAcceleration, gearChanged);

		if (InterriorSound != null)
		{
			float soundSpeedSpan = InteriorSoundMaxSpeed - InterriorSoundMinSpeed;
			float soundVolumeSpan = InterriorSoundMaxVolume - InterriorSoundMinVolume;
			float soundPitchSpan = InterriorSoundMaxPitch - InterriorSoundMinPitch;
			// Volume and pitch map linearly over the speed span. With the defaults (min 0, max 70,
			// pitch 1 to 1.3), 35 m/s gives pitch 1.15; above 70 pitch keeps rising by 0.001 per
			// m/s.
			if (mCurrentSpeedMs > InteriorSoundMaxSpeed)
			{
				InterriorSound.volume = InterriorSoundMaxVolume;
				InterriorSound.pitch = InterriorSoundMaxPitch + ((mCurrentSpeedMs - InteriorSoundMaxSpeed) * 0.001f);
			}
			else if (mCurrentSpeedMs > InterriorSoundMinSpeed)
			{
				InterriorSound.volume = ((mCurrentSpeedMs - InterriorSoundMinSpeed) * soundVolumeSpan) / soundSpeedSpan + InterriorSoundMinVolume;
				InterriorSound.pitch = ((mCurrentSpeedMs - InterriorSoundMinSpeed) * soundPitchSpan) / soundSpeedSpan + InterriorSoundMinPitch;
			}
			else
			{
				InterriorSound.volume = 0;
				InterriorSound.pitch = 0;
			}

			// Scaled by the player's effect volume and the environment's smooth sound level, so
			// pausing fades it.
			InterriorSound.volume *= mSoundEffectVolume;
			InterriorSound.volume = InterriorSound.volume * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();

			if (!InterriorSound.isPlaying)
			{
				InterriorSound.Play();
			}
		}
	}

    private void SmallCrash(float magnitude, bool slideCamera = false)
    {
		// Latched: only the first call after a free-steering frame sets the magnitude, plays the
		// sound and may start the 0.3 s camera slide; later calls until the next free-steering
		// frame do nothing.
		if (mResetSmallCrash)
		{
			mSmallCrashMagnitude = magnitude;

			if (SmallCrashSound != null)
			{
				if (!SmallCrashSound.isPlaying && !mCrashed)
				{
					SmallCrashSound.volume = magnitude * SmallCrashSoundVolume * mSoundEffectVolume;
					SmallCrashSound.Play();
				}
			}

			if (slideCamera && !mCrashCameraSlideTimer.IsRunning)
			{
				mCrashCameraSlideTimer.Interval = 0.3f;
				mCrashCameraSlideTimer.Start(this);
			}
		}

		mResetSmallCrash = false;
	}

	private void BigCrash(float magnitude, float crashSpeed)
	{
		if (BigCrashSound != null)
		{
			// Volume is set even if the sound is already playing; playback starts only if it is
			// not.
			BigCrashSound.volume = magnitude * BigCrashSoundVolume * mSoundEffectVolume;
			if (!BigCrashSound.isPlaying)
			{
				BigCrashSound.Play();


			}
		}

		if (ExplostionTransform != null)
		{
			if (!ExplostionTransform.gameObject.activeInHierarchy)
			{
				// Placed ahead by speed: at 30 m/s the offset is 3 - 0.6 = 2.4 beyond the starting
				// z.
				ExplostionTransform.localPosition = new Vector3(ExplostionTransform.localPosition.x, ExplostionTransform.localPosition.y, mExplosionStartOffset + crashSpeed * 0.1f - 0.6f); 
				ExplostionTransform.gameObject.SetActive(true);
			}
		}

		if(mCameraShakeThread == null)
		{
			mCameraShakeThread = new CoroutineThread();
		}

		{
			Vector3 targetCameraShake = new Vector3();
			// Ticks at 0.2 with a callback that picks a random sign and size, 0.15 to 0.25
			// horizontally and a third of that vertically, and lerps Shake toward it with factor
			// unscaledDeltaTime*50.
			mCameraShakeThread.Tick(this, 0.2f,
				() =>
				{
					float maxShake = 0.25f;
					float minShake = 0.15f;
					float s = UnityEngine.Random.Range(0, 100) > 50 ? UnityEngine.Random.Range(minShake, maxShake) : -UnityEngine.Random.Range(minShake, maxShake);
					float t = UnityEngine.Random.Range(0, 100) > 50 ? UnityEngine.Random.Range(minShake / 3, maxShake / 3) : -UnityEngine.Random.Range(minShake / 3, maxShake / 3);

					targetCameraShake = new Vector3(s, t, 0);

					mCameraFollowData.Shake = Vector3.Lerp(mCameraFollowData.Shake, targetCameraShake, Time.unscaledDeltaTime * 50);
				},
				() =>
				{
				});
		}
	}

    /// <summary>
    /// Calculate some angles and factors for additional visual effects
    /// </summary>
    private void CalculateAcceleratioDatas(float dT, float longitudalAcc, float lateralAcc)
	{
        // Lateral camera attitude mixes acceleration and speed; vertical shrinks with speed, so
        // 200 km/h gives 1 - 0.06 = 0.94, clamped to 0.9..1.
        float lateralAttitude = 0.15f  * lateralAcc + 3 * mCurrentLateralSpeed;
        float verticalAttitude = Mathf.Clamp(1 - 0.0003f * mCurrentSpeed, 0.9f, 1);

        // Longitudinal acceleration is amplified with speed, so at 100 km/h it doubles, and then
        // smoothed at 7 per second.
        mLonAccData = Mathf.Lerp(mLonAccData, longitudalAcc* (1 + mCurrentSpeed * 0.01f ), dT * 7f);
		mTotalSmoothAcceleration = Vector3.Lerp(mTotalSmoothAcceleration, new Vector3(-lateralAttitude, mLonAccData, verticalAttitude), 12f * dT);

		// Random noise grows with speed: at 100 km/h each axis targets up to ±6. Under nitro the
		// noise is approached four times faster.
		Vector3 targetNoise = new Vector3(UnityEngine.Random.Range(-10f, 10f) * mCurrentSpeed * 0.006f, UnityEngine.Random.Range(-10f, 10f) * mCurrentSpeed * 0.006f, 0);
		float noiseFactor =  (3f + 200f / mCurrentSpeed) * dT;

		if (mEngineSimulator.UsingNitro)
		{
			targetNoise = targetNoise * 1f;
			noiseFactor = noiseFactor * 4;
		}

		mTotalNoiseAcceleration = Vector3.Lerp(mTotalNoiseAcceleration, targetNoise, noiseFactor);

		mTotalAcceleration = mTotalSmoothAcceleration + mTotalNoiseAcceleration;

		float cameraShake = 0 ;
		float cameraTilt2 = 0f;
        float cameraFar = 0;
		float cameraHeight = 0;
		float cameraFOV2 = 61 ;

        float tiltFar = 0;
        float tiltHeight = 0;
        float tiltFOV = 61;

        Vector3 shakeV = Vector3.zero;
		float shakeFactor = -1;

		// The camera mode is read from PlayerData, not from the CameraMode property.
		int cameraMode = DRAVATROSingletone<PlayerData>.Instance.CameraMode;


        // Brake look applies while braking or during the crash slide, but only above the speed
        // floor plus 0.1.
        if ((mInputBrake > 0.01f || mCrashCameraSlideTimer.IsRunning) && mCurrentSpeedMs >= (Conf.MinSpeedMs + 0.1f))
        {
            if (cameraMode == 2)
            {
			    cameraShake = 5f;
                mCameraFollowData.Back.CameraTilt = Mathf.Lerp(mCameraFollowData.Back.CameraTilt, cameraShake, dT * 3f);
            }
            float tempD = 0.15f;
            // FOV grows 0.15 degrees per m/s above the floor; 20 m/s above it gives back FOV 63
            // and inside FOV 64.
            float tempDiff = mCurrentSpeedMs - Conf.MinSpeedMs;
            cameraFOV2 = (60 + tempDiff * tempD);
            tiltFOV = (61 + tempDiff * tempD);

            mCameraFollowData.Inside.CameraFOV = Mathf.Lerp(mCameraFollowData.Inside.CameraFOV, tiltFOV, dT * 2f);
        	mCameraFollowData.Back.CameraFOV = Mathf.Lerp(mCameraFollowData.Back.CameraFOV, cameraFOV2, dT * 2f);

			if (mInputBrake > 0.01f)
			{
				tiltFar = ((0.055f * mInputBrake) + tempDiff * tempD * 0.0065f);
				cameraFar = ((0.7f * mInputBrake) + tempDiff * tempD * 0.0285f);
				tiltHeight = (0.1f * mInputBrake);
				cameraHeight = 1.2f * mInputBrake + tempDiff * 0.006f;
                cameraTilt2 = cameraHeight * 1.7f;

				mCameraFollowData.Back.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 5f);
				mCameraFollowData.Back.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 3f);

				mCameraFollowData.Inside.CameraFar = Mathf.Lerp(mCameraFollowData.Inside.CameraFar, tiltFar, dT * 10f);
                mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.TFRacer.CameraFar, cameraHeight, dT * 5f);
				mCameraFollowData.TFRacer.CameraHeight = -mCameraFollowData.Back.CameraHeight * 7;
                mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.TFRacer.CameraTilt, cameraTilt2, dT * 10f);
			}
            else
            {
                // Crash slide without braking uses half the small crash magnitude in place of the
                // brake amount.
                tiltFar = ((0.055f * mSmallCrashMagnitude/2) + tempDiff * tempD * 0.0065f);
                cameraFar = ((0.7f * mSmallCrashMagnitude / 2) + tempDiff * tempD * 0.0285f);
                tiltHeight = (0.1f * mSmallCrashMagnitude/2);
				cameraHeight = 1.2f * mSmallCrashMagnitude / 2 + tempDiff * 0.006f;
                cameraTilt2 = cameraHeight * 1.7f;

                mCameraFollowData.Back.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 12.5f);
                mCameraFollowData.Back.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 7.5f);

                mCameraFollowData.Inside.CameraFar = Mathf.Lerp(mCameraFollowData.Inside.CameraFar, tiltFar, dT * 10f);
                mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.TFRacer.CameraFar, cameraHeight, dT * 15f);
				mCameraFollowData.TFRacer.CameraHeight = -mCameraFollowData.Back.CameraHeight * 6;
                mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.TFRacer.CameraTilt, cameraTilt2, dT * 15f);
            }
		}
		else
		{
			// Forward gears only; neutral and reverse fall to the reset branch below.
			if (mCurrentGear > 1)
			{
				if (mEngineSimulator.UsingNitro)
				{
					if (cameraMode == 1)
					{
						// ROOM
						float shakeF = 0.03f;
						shakeV = new Vector3(UnityEngine.Random.Range(-shakeF, shakeF), UnityEngine.Random.Range(-shakeF, shakeF), 0);
						shakeFactor = 30;
					}
					else if (cameraMode == 2)
					{
						// Infield

						cameraShake = -2;
						tiltHeight = -0.1f;

						float shakeF = 0.015f;
						shakeV = new Vector3(UnityEngine.Random.Range(-shakeF, shakeF), UnityEngine.Random.Range(-shakeF, shakeF), 0);
						shakeFactor = 30;
					}
					else if (cameraMode == 3)
					{
						// Top

						float shakeF = 0.0025f;
						shakeV = new Vector3(UnityEngine.Random.Range(-shakeF, shakeF), UnityEngine.Random.Range(-shakeF, shakeF), 0);
						shakeFactor = 20;
					}

					// Nitro look: 20 m/s above the floor gives back FOV 78, back distance -0.15 +
					// 0.09 = -0.06, and inside FOV 70.
					float D = 0.15f;
					float tempDiff = mCurrentSpeedMs - Conf.MinSpeedMs;
					cameraFOV2 = (75 + tempDiff * D);
					cameraFar = ( -0.15f + tempDiff * D * 0.03f);
					tiltFOV = (67 + tempDiff * D);
					tiltFar = (0.0005f + tempDiff * D * 0.0065f);
					cameraHeight = (-1f + tempDiff * 0.003f);
					cameraTilt2 = -0.5f;

					mCameraFollowData.Back.CameraFOV = Mathf.Lerp(mCameraFollowData.Back.CameraFOV, cameraFOV2, dT * 2f);
					mCameraFollowData.Back.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 2f);
					mCameraFollowData.Back.CameraTilt = Mathf.Lerp(mCameraFollowData.Back.CameraTilt, cameraShake, dT * 3f);
					mCameraFollowData.Back.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 3f);

					mCameraFollowData.Inside.CameraFar = Mathf.Lerp(mCameraFollowData.Inside.CameraFar, tiltFar, dT * 3f);
					mCameraFollowData.Inside.CameraFOV = Mathf.Lerp(mCameraFollowData.Inside.CameraFOV, tiltFOV, dT * 3f);

                    mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.TFRacer.CameraFar, cameraHeight, dT * 3f);
					mCameraFollowData.TFRacer.CameraHeight = -mCameraFollowData.Back.CameraHeight * 6;
                    mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.TFRacer.CameraTilt, cameraTilt2, dT * 3f);
				}
				else
				{

					float tempD = 0.15f;
					float tempDiff = mCurrentSpeedMs - Conf.MinSpeedMs;
					cameraFOV2 = (60 + tempDiff * tempD);
					tiltFOV = (61 + tempDiff * tempD);

					// Throttle pulls the back camera in and tilts it; coasting leaves only the
					// speed terms.
					if (mInputThrottle > 0.01f)
					{
						cameraShake = -1.5f;
                        cameraFar = ((-0.6f * mInputThrottle) + tempDiff * tempD * 0.044f);
                        tiltFar = ((-0.02f * mInputThrottle) + tempDiff * tempD * 0.0065f);
                        cameraHeight = ((-0.4f * mInputThrottle) + (tempDiff * 0.003f));
                        cameraTilt2 = -0.5f;
					}
                    else
					{
						cameraFar = (tempDiff * tempD * 0.044f);
						tiltFar = (tempDiff * tempD * 0.0065f);
						cameraHeight = (tempDiff * 0.003f);
					}


					mCameraFollowData.Back.CameraFOV = Mathf.Lerp(mCameraFollowData.Back.CameraFOV, cameraFOV2, dT * 2f);
					mCameraFollowData.Back.CameraTilt = Mathf.Lerp(mCameraFollowData.Back.CameraTilt, cameraShake, dT * 3f);
					mCameraFollowData.Back.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 2f);
					mCameraFollowData.Back.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 3f);

                    mCameraFollowData.Inside.CameraFar = Mathf.Lerp(mCameraFollowData.Inside.CameraFar, tiltFar, dT * 3f);
                    mCameraFollowData.Inside.CameraFOV = Mathf.Lerp(mCameraFollowData.Inside.CameraFOV, tiltFOV, dT * 3f);

                    mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.TFRacer.CameraFar, cameraHeight, dT * 3f);
					mCameraFollowData.TFRacer.CameraHeight = -mCameraFollowData.Back.CameraHeight * 6;
                    mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.TFRacer.CameraTilt, cameraTilt2, dT * 3f);
                }
			}
			else
			{
				// In neutral or reverse, the camera values ease back toward defaults (FOV 61, zero
				// offsets).
				cameraShake = 0;
				cameraFar = 0;
				cameraFOV2 = 61;
				tiltHeight = 0;
				cameraHeight = 0;

				mCameraFollowData.Back.CameraFOV = Mathf.Lerp(mCameraFollowData.Back.CameraFOV, cameraFOV2, dT * 2f);
				mCameraFollowData.Back.CameraTilt = Mathf.Lerp(mCameraFollowData.Back.CameraTilt, cameraShake, dT * 3f);
				mCameraFollowData.Back.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 3f);
				mCameraFollowData.Back.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 3f);

                mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.Back.CameraTilt, cameraShake, dT * 3f);
                mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.Back.CameraFar, cameraFar, dT * 3f);
                mCameraFollowData.TFRacer.CameraHeight = Mathf.Lerp(mCameraFollowData.Back.CameraHeight, tiltHeight, dT * 3f);


				tiltFar = 0;
				tiltFOV = 61;
              
				mCameraFollowData.TFRacer.CameraFar = Mathf.Lerp(mCameraFollowData.TFRacer.CameraFar, cameraHeight, dT * 3f);
                mCameraFollowData.TFRacer.CameraHeight = -mCameraFollowData.Back.CameraHeight * 6;
                mCameraFollowData.TFRacer.CameraTilt = Mathf.Lerp(mCameraFollowData.TFRacer.CameraTilt, cameraTilt2, dT * 3f);

			}
		}


        // Strafe follows lateral acceleration, clamped to ±100, and lateral speed; 50 and 5 give
        // 0.41 + 0.25, about 0.66.
        float cameraStrafe = 0.00819f * Mathf.Clamp(lateralAcc, -100, 100) + 0.05f * mCurrentLateralSpeed;
		mCameraFollowData.Back.CameraStrafe = Mathf.Lerp(mCameraFollowData.Back.CameraStrafe, cameraStrafe, dT * 5f);

		// Nitro shake applies only for camera modes 1 to 3. Without nitro the shake decays to zero
		// at 10 per second; nitro in another mode leaves it as it is.
		if (shakeFactor != -1)
		{
			mCameraFollowData.Shake = Vector3.Lerp(mCameraFollowData.Shake, shakeV, dT * shakeFactor);
		}
		else
		{
			if (mEngineSimulator.UsingNitro == false)
			{
				shakeV = Vector3.zero;
				shakeFactor = 10f;

				mCameraFollowData.Shake = Vector3.Lerp(mCameraFollowData.Shake, shakeV, dT * shakeFactor);
			}
		}

	}

	private bool NeedToOpenLamps()
	{
		// Lamps are on for every time of day except morning.
		bool result = true;

		if (DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMORNING)
		{
			result = false;
		}

		return result;
	}

	private float AccelerationSimulation(float aUnscaledDT, float aCurrentSpeedMs, float aSteer, float aAdditionalFriction = 0f, float aAdditionalMass = 0f, bool simulateOnly = false)
	{
		// Wheels are simulated first, with steer scaled by 7, so the engine step can read the
		// resulting wheel RPM.
		mWheelController.Simulate(aUnscaledDT, aCurrentSpeedMs, aSteer * 7f, simulateOnly);
		float wheelRPM = mWheelController.GetWheelRPM();

		mEngineSimulator.AutomaticTransmission = AutomaticTransmission;
		float torque = mEngineSimulator.Simulate(aUnscaledDT, wheelRPM, simulateOnly);

		// Drive force is torque over wheel radius.
		float force = torque / mPlayerVehicleSetup.WheelRadius;



		// Drag is quadratic plus linear in speed. A coefficient of 0.4 at 30 m/s gives 360 + 216 =
		// 576. Engaged mode adds its own quadratic term and a constant 600 times its coefficient.
		float frictionForce = mPlayerVehicleSetup.FrictionDampingCoefficient * aCurrentSpeedMs * aCurrentSpeedMs +
							  mPlayerVehicleSetup.FrictionDampingCoefficient * 18f * aCurrentSpeedMs;

		frictionForce = frictionForce +
						aAdditionalFriction * aCurrentSpeedMs * aCurrentSpeedMs +
						aAdditionalFriction * 600f;


		// Acceleration is net force over the car's mass plus any engaged mass.
		float massFor = mPlayerVehicleSetup.Mass + aAdditionalMass;

		float carAcceleration = (force - frictionForce) / massFor;
        
		float brakeAcceleration = 0;

		// The brake slows the car only above the floor plus 0.2, and pushes the other way below
		// -0.5; between those it does nothing.
		if (aCurrentSpeedMs > (Conf.MinSpeedMs + 0.2f))
		{
			brakeAcceleration = -mInputBrake * mPlayerVehicleSetup.Brake / 10f;
		}
		else if(aCurrentSpeedMs < -0.5f)
		{
			brakeAcceleration = mInputBrake * mPlayerVehicleSetup.Brake / 10f;
		}

		// While the clutch is engaged, or the brake is more than half pressed, drive and drag are
		// ignored, leaving only the brake term.
		if (mEngineSimulator.ClutchEffect)
		{
			carAcceleration = 0;
		}

		if (mInputBrake > 0.5f)
		{
			// for force brake to reach natural land stop
			carAcceleration = 0;
		}

		// Lateral acceleration is the change in lateral speed over this step, in scaled time.
		mCurrentLateralAcceleration = ((mCurrentLateralSpeed - mOldLateralSpeed) / (aUnscaledDT)) / Config.Game.TimeScale;
		mOldLateralSpeed = mCurrentLateralSpeed;

		// Divided by TimeScale, matching the unscaled time passed in.
		return (carAcceleration + brakeAcceleration) / Config.Game.TimeScale;

	}

	private void MovementSimulation(float dT, float acceleration, bool simulateOnly = false)
	{
		// Constant-acceleration step: at 30 m/s with 2 m/s² over 0.02 s the car covers 0.6004 m
		// and ends at 30.04 m/s.
		float tickDistance = (mCurrentSpeedMs * dT) + (acceleration * dT * dT) / 2;
		mCurrentSpeedMs = mCurrentSpeedMs + acceleration * dT;

		// Speed is clamped to the active floor; the upper bound of 100000 only keeps the clamp
		// well formed.
		if (mAwakeMode)
		{
			mCurrentSpeedMs = Mathf.Clamp(mCurrentSpeedMs, Conf.AwakeSpeedMS, 100000);
		}
		else
		{
			mCurrentSpeedMs = Mathf.Clamp(mCurrentSpeedMs, Conf.MinSpeedMs, 100000);
		}

		float currentSpeedKmh = mCurrentSpeedMs * 3.6f;

		// Outside free mode, the high-speed event fires on each crossing of the threshold,
		// comparing the new km/h with the previous step's mCurrentSpeed. Time adds up only while
		// above it.
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eFREE)
		{
			if (currentSpeedKmh >= Config.Game.HighSpeedThrehsold)
			{
				// high speed now

				if (mCurrentSpeed < Config.Game.HighSpeedThrehsold)
				{
					if ((OnHighSpeedEvent != null))
					{
						OnHighSpeedEvent(true);
					}
				}

				mTotalHighSpeedSeconds += dT;
                mInstantHighSpeedSeconds += dT;
            }
            else if (currentSpeedKmh < Config.Game.HighSpeedThrehsold && mCurrentSpeed >= Config.Game.HighSpeedThrehsold)
            {

				if ((OnHighSpeedEvent != null))
				{
					OnHighSpeedEvent(false);
				}

                mInstantHighSpeedSeconds = 0;
			}
		}

		mCurrentSpeed = currentSpeedKmh;

		if (mCurrentSpeed > mMaxReachedSpeed)
		{
			mMaxReachedSpeed = mCurrentSpeed;
		}


		float lateralDistance = mCurrentLateralSpeed * dT;

		if (!simulateOnly)
		{
            // Only z moves here; lateral motion is applied in Update. In simulateOnly runs speed
            // changes but position stays put.
            transform.position = Vector3.MoveTowards(transform.position, transform.position + new Vector3(0, 0, tickDistance), 100);
		}
	}

 

	private void RotationSimulation(float aDT, float steerInput, float aAccForLonRotation, bool aSideCrash)
	{
		// Pitch comes from acceleration; with defaults 4 m/s² gives 2 degrees, clamped to ±5.
		float lonTiltAngle = Mathf.Clamp(aAccForLonRotation * LonRotCoeff, -LonRotRange, LonRotRange);
		Quaternion lonNewRotation = Quaternion.Euler(-lonTiltAngle, 0, 0);
		LongitudalRotationPoint.localRotation = Quaternion.Slerp(LongitudalRotationPoint.localRotation, lonNewRotation, aDT * LonRotTime);

		int cameraMode = DRAVATROSingletone<PlayerData>.Instance.CameraMode;
		float latRotCoeff = LatRotCoeff;
		// Roll is reduced in some camera modes; mode 2 divides 5 by 1.75, so full steer rolls
		// about 2.86 degrees.
		if (cameraMode == 2)
		{
			latRotCoeff = LatRotCoeff / 1.75f;
		}
		else if (cameraMode == 3)
		{
			latRotCoeff = LatRotCoeff / 1.16f;
		}
        else if (cameraMode == 4)
        {
            latRotCoeff = LatRotCoeff / 1.4f;
        }

        float latTiltAngle = Mathf.Clamp(mLatRotationSteer * latRotCoeff, -LatRotRange, LatRotRange);
		Quaternion latNewRotation = Quaternion.Euler(0, 0, latTiltAngle);

		if (aSideCrash)
		{
			LateralRotationPoint.localRotation = Quaternion.Slerp(LateralRotationPoint.localRotation, latNewRotation, aDT * LatRotTime);
		}
		else
		{
			LateralRotationPoint.localRotation = Quaternion.Slerp(LateralRotationPoint.localRotation, latNewRotation, aDT * LatRotTime);
		}
	}

	private void ShiftGear(int gear)
	{
		bool targetHandState = true;
		// Targets below 1, at or beyond the gear ratio table length, or equal to the current gear
		// are ignored.
		if(gear < mEngineSimulator.GearRatio.Length && gear >= 1 && gear != mCurrentGear)
		{
			if(mHands!=null)
			{
                // If the hand is off the gear lever, the hand animation runs first and the shift
                // happens in its callback; otherwise the shift happens at once.
                bool handState = mHands.IsHandOnGear() == targetHandState;
				if (handState == false)
				{
					mHands.ShiftGear(mCurrentGear, () =>
					{
						WaitHandAndShiftGear(gear);
					});
				}
                else
                {
                    WaitHandAndShiftGear(gear);
                }
				
			}
			else
			{
				WaitHandAndShiftGear(gear);
			}
		}
	}
    private void WaitHandAndShiftGear(int gear)
    {
		// The direction event fires false for gear 0, and true when entering a forward gear from
		// neutral or reverse.
		if(gear == 0)
		{
			if ((OnIntendedDirectionChangedEvent != null))
			{
				OnIntendedDirectionChangedEvent(false);
			}
		}
		else if( gear > 1 && mCurrentGear < 2 )
		{
			if ((OnIntendedDirectionChangedEvent != null))
			{
				OnIntendedDirectionChangedEvent(true);
			}
		}
        SetGear(gear, false);
		if(mHands != null)
		{
			// The hand animation is given the display gear, which is the index minus one.
			mHands.ShiftGear(mCurrentGear - 1, null);
		}
        // Throttle is zeroed after every shift, so the next SetThrottle call must apply it again.
        mInputThrottle = 0;
    }
	private List<Config.CollisionInfo> RayTracing(float dT)
	{
		// let the fun begin
		float distance = dT * mCurrentSpeedMs;
		const float epsilon = 0.01f;

        // Forward rays start this far behind the front bumper; 0.48 m gives 1.68, within 1.2..3.5.
        float scaledBack = Mathf.Clamp(distance + 1.2f, 1.2f, 3.5f);
		float backColliderHalfWidth = 0.25f;
		Vector3 forward = MainCollider.transform.TransformDirection(Vector3.forward);


		Vector3 right = MainCollider.transform.TransformDirection(Vector3.right);
		Vector3 left = -1 * right;

		float backSensorHalfWidth = 0f;
		// Side rays look only for AI and opponent cars. Forward rays also look for overtake
		// colliders.
		int ignoreLayerMask = Config.Layers.AIVehicleLayerMask | Config.Layers.OpponentVehicleLayerMask;

		int targetLayerMask = Config.Layers.AIVehicleLayerMask | Config.Layers.OvertakeColliderLayerMask | Config.Layers.OpponentVehicleLayerMask;

		// Three forward rays from the left edge, the centre and the right edge. Their hit distance
		// minus scaledBack is the gap ahead of the bumper.
		Ray[] forwardRays = new Ray[3]{ //left
                                        new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 - backSensorHalfWidth, 0, mLength/2 - scaledBack + distance)), forward ), 
                                        // center
                                        new Ray(MainCollider.transform.TransformPoint(new Vector3(0, 0, mLength / 2 - scaledBack + distance)), forward ) , 
										// right
                                        new Ray(MainCollider.transform.TransformPoint(new Vector3(+mWidth / 2 + backSensorHalfWidth, 0, mLength / 2 - scaledBack + distance)),forward )
										};
		// Five side rays per side, set 0.25 inside the body at the front, centre, minus a quarter
		// length, minus 2.2/6 of the length, and the back. The first and last are pushed just past
		// the ends by epsilon.
		Ray[] backLeftRays = new Ray[5]
		{
			// forward most
			new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 + backColliderHalfWidth, 0, mLength/2 + distance + epsilon)), left ), 
			// center
			new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 + backColliderHalfWidth, 0, distance)), left ) , 
			// -quarter
			new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 + backColliderHalfWidth, 0, -1 * mLength / 4 + distance )),left ) ,
			// -quarter
			new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 + backColliderHalfWidth, 0, ((mLength * -2.2f) / 6) + distance)),left ) ,
			// most backward
			new Ray(MainCollider.transform.TransformPoint(new Vector3(-mWidth / 2 + backColliderHalfWidth, 0, -1*(mLength / 2) + distance - epsilon)), left )
		};

		Ray[] backRightRays = new Ray[5]
		{
			// forward most
			new Ray(MainCollider.transform.TransformPoint(new Vector3(mWidth / 2 - backColliderHalfWidth, 0, mLength/2 + distance + epsilon)), right ), 
			// center
			new Ray(MainCollider.transform.TransformPoint(new Vector3(mWidth / 2 - backColliderHalfWidth, 0, distance)), right ) , 
			// -quarter
			new Ray(MainCollider.transform.TransformPoint(new Vector3(mWidth / 2 - backColliderHalfWidth, 0, -1 * mLength / 4 + distance )), right ) ,
			// -quarter
			new Ray(MainCollider.transform.TransformPoint(new Vector3(mWidth / 2 - backColliderHalfWidth, 0, ((mLength * -2.2f) / 6) + distance)), right ) ,
			// most backward
			new Ray(MainCollider.transform.TransformPoint(new Vector3(mWidth / 2 - backColliderHalfWidth, 0, -1*(mLength / 2) + distance - epsilon)), right )
		};

		// Forward reach is scaledBack plus 8 m; with the selector on it adds 40 plus 1.3 s of
		// travel, so 79 m more at 30 m/s.
		float frontalCheckDistance = scaledBack + 8f + (mSelector ? 40 + mCurrentSpeedMs * 1.3f : 0);// AI vehicle
		float sideCheckDistance = 0.3f;


		// Side reach covers this frame's lateral travel, the 0.3 check and the 0.25 inset, minus
		// 0.07. At zero lateral speed it is 0.48.
		float sidecPointDist = dT * Mathf.Abs(mCurrentLateralSpeed) - 0.07f;
		float maxDistanceS = sidecPointDist + sideCheckDistance + backColliderHalfWidth;


		RaycastHit[] forwardHits = new RaycastHit[3]{ default(RaycastHit), default(RaycastHit), default(RaycastHit) };
		RaycastHit[] leftBackHits = new RaycastHit[5]{ default(RaycastHit), default(RaycastHit), default(RaycastHit), default(RaycastHit), default(RaycastHit) };
		RaycastHit[] rightBackHits = new RaycastHit[5]{ default(RaycastHit), default(RaycastHit), default(RaycastHit), default(RaycastHit), default(RaycastHit) };
		List<Config.CollisionInfo> collisionInfos = null;
		foreach(Ray r in forwardRays)
		{
			Debug.DrawRay(r.origin, r.direction * frontalCheckDistance);
		}

		// Results are read per ray, with a zero distance treated as no hit.
		if (DRAVATROSingletone<DRAVATROUtils>.Instance.RaycastMulti(forwardRays, ref forwardHits, frontalCheckDistance, targetLayerMask))
		{
			if(collisionInfos==null)
			{
				collisionInfos = new List<Config.CollisionInfo>();
			}
			int closestHit = -1;
			for (int i = 0; i < 3; ++i)
			{
                if (closestHit == -1)
                {
                    if (forwardHits[i].distance > 0)
                    {
                        closestHit = i;
                    }
                }
                else if ((forwardHits[i].distance > 0) && (forwardHits[i].distance < forwardHits[closestHit].distance))
                {
                    closestHit = i;
                }
			}

			// Gap from the bumper to the nearest hit, negative when overlapping.
			float fronDistance = forwardHits[closestHit].distance - scaledBack;

			if (forwardHits[closestHit].transform.gameObject.layer == Config.Layers.AIVehicleLayer ||
				forwardHits[closestHit].transform.gameObject.layer == Config.Layers.OpponentVehicleLayer)
			{
				// Only vehicle hits become front entries, tagged 0; overtake collider hits serve
				// only the checks below.
				collisionInfos.Add(new Config.CollisionInfo(Vector3.zero, 0, 1500f, 0,0, forwardHits[closestHit].collider, fronDistance));
			}

			if (mCurrentSpeed > Config.Game.HighSpeedThrehsold && DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eFREE)
			{
				// The outer rays mark an overtake when they hit an overtake collider while the
				// nearest front gap is negative.
				if (forwardHits[0].distance > 0 && forwardHits[0].collider.gameObject.layer == Config.Layers.OvertakeColliderLayer && fronDistance < 0)
				{
					mLeftOverTakingVehicle = VehicleManager.GetAIVehicleByCollider(forwardHits[0].collider);
				}

				if (forwardHits[2].distance > 0 && forwardHits[2].collider.gameObject.layer == Config.Layers.OvertakeColliderLayer && fronDistance < 0)
				{
					mRightOverTakingVehicle = VehicleManager.GetAIVehicleByCollider(forwardHits[2].collider);
				}
			}
		}

        if (DRAVATROSingletone<DRAVATROUtils>.Instance.RaycastMulti(backLeftRays, ref leftBackHits, maxDistanceS, ignoreLayerMask))
        {
            if (collisionInfos == null)
            {
                collisionInfos = new List<Config.CollisionInfo>();
            }
            int leftTIncr = 0;
            int closestHit = -1;
            bool[] lTChecker = new bool[leftBackHits.Length];
            for (int i = 0; i < 5; ++i)
            {
                if (closestHit == -1)
                {
                    if (leftBackHits[i].distance > 0)
                    {
                        closestHit = i;
                    }
                }
                else if ((leftBackHits[i].distance > 0) && (leftBackHits[i].distance < leftBackHits[closestHit].distance))
                {
                    closestHit = i;
                }

                if (leftBackHits[i].distance > 0)
                {
                    lTChecker[i] = true;
                }
                else
                {
                    lTChecker[i] = false;
                }
            }

            if (closestHit > -1)
            {
                // Pattern tag: 1 when only the rear three rays hit, 2 when all five hit, otherwise
                // 0. Update reads it as Type2.
                if (lTChecker[0] == false && lTChecker[1] == false)
                {
                    if (lTChecker[2] == true || lTChecker[3] == true || lTChecker[4] == true)
                    {
                        leftTIncr = 1;
                    }
                }
                if (lTChecker[0] == true && lTChecker[1] == true && lTChecker[2] == true && lTChecker[3] == true && lTChecker[4] == true)
                {
                    leftTIncr = 2;
                }

                // Side gap with this frame's lateral travel and the inset removed. A hit at 0.3
                // with no lateral speed gives 0.3 + 0.07 - 0.25 = 0.12.
                float backDistanceW = leftBackHits[closestHit].distance - sidecPointDist - backColliderHalfWidth;
                if (leftBackHits[closestHit].transform.gameObject.layer == Config.Layers.AIVehicleLayer ||
                    leftBackHits[closestHit].transform.gameObject.layer == Config.Layers.OpponentVehicleLayer)
                {
					// The -1 marks a left-side entry for Update.
					collisionInfos.Add(new Config.CollisionInfo(Vector3.zero, 0, 1500f, -1, leftTIncr, leftBackHits[closestHit].collider, backDistanceW));
                }
            }
        }

        if (DRAVATROSingletone<DRAVATROUtils>.Instance.RaycastMulti(backRightRays, ref rightBackHits, maxDistanceS, ignoreLayerMask))
        {
            if (collisionInfos == null)
            {
                collisionInfos = new List<Config.CollisionInfo>();
            }
            int rightTIncr = 0;
            int closestHit = -1;
            bool[] rTChecker = new bool[rightBackHits.Length];
            for (int i = 0; i < 5; ++i)
            {
                if (closestHit == -1)
                {
                    if (rightBackHits[i].distance > 0)
                    {
                        closestHit = i;
                    }
                }
                else if ((rightBackHits[i].distance > 0) && (rightBackHits[i].distance < rightBackHits[closestHit].distance))
                {
                    closestHit = i;
                }

                if (rightBackHits[i].distance > 0)
                {
                    rTChecker[i] = true;
                }
                else
                {
                    rTChecker[i] = false;
                }
            }

            if (closestHit > -1)
            {
                if (rTChecker[0] == false && rTChecker[1] == false)
                {
                    if (rTChecker[2] == true || rTChecker[3] == true || rTChecker[4] == true)
                    {
                        rightTIncr = 1;
                    }
                }
                if (rTChecker[0] == true && rTChecker[1] == true && rTChecker[2] == true && rTChecker[3] == true && rTChecker[4] == true)
                {
                    rightTIncr = 2;
                }

                float backDistanceW = rightBackHits[closestHit].distance - sidecPointDist - backColliderHalfWidth;

                if (rightBackHits[closestHit].transform.gameObject.layer == Config.Layers.AIVehicleLayer ||
                    rightBackHits[closestHit].transform.gameObject.layer == Config.Layers.OpponentVehicleLayer)
                {
					// The 1 marks a right-side entry for Update.
					collisionInfos.Add(new Config.CollisionInfo(Vector3.zero, 0, 1500f, 1, rightTIncr, rightBackHits[closestHit].collider, backDistanceW));
                }
            }
        }

		return collisionInfos;
	}
}
