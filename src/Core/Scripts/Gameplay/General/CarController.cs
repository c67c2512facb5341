/*
 * Simulates a drivable car on top of Unity wheel colliders, and also drives the wheel visuals of
 * cars that are not simulated here. Awake and Start decide whether the car is physical: it is,
 * unless a CarPlayer is attached or its CarEntity is not local. Only physical cars get sound,
 * recording, turbo and setup state. Input setters store clamped throttle, brake, steer and
 * handbrake values and may request gear changes through ShiftGear, which can wait for a hand
 * animation. FixedUpdate turns those inputs into brake, steer and motor torque for
 * CarWheelController, running an engine RPM model fed by wheel RPM, and collisions raise cone and
 * drift-failed events and count crashes.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using Recording;

public class CarController : MonoBehaviour
{
    /// <summary>
    /// The four wheel colliders supply steer angle, rpm, suspension distance and radius, which
    /// place the matching wheel meshes (FrontLeftWheelT and the others) on every physics step.
    /// </summary>
    public WheelCollider WheelCollFL;
    public WheelCollider WheelCollFR;
    public WheelCollider WheelCollRL;
    public WheelCollider WheelCollRR;
    public Transform FrontLeftWheelT;
    public Transform FrontRightWheelT;
    public Transform RearLeftWheelT;
    public Transform RearRightWheelT;
    /// <summary>
    /// COM's local position, multiplied per axis by this object's local scale, becomes the
    /// rigidbody centre of mass in Start and after each suspension, ride height or anti-roll
    /// setting change.
    /// </summary>
    public Transform COM;
    public Transform DriverPos;
    public Transform HoodPos;

    /// <summary>
    /// Engine model limits: throttle torque is cut above MaxEngineRPM, RPM is floored at
    /// MinEngineRPM, and EngineTorqueConstant scales engine torque into wheel motor torque together
    /// with the gear and final ratios.
    /// </summary>
    public float MaxEngineRPM = 3000f;
    public float MinEngineRPM = 1000f;
    public float MaxEngineTorque = 400.0f;
    public float EngineTorqueConstant = 30f;
    public float EngineFriction = 0.2f;
    public float EngineInertia = 0.5f;

    /// <summary>
    /// SteerAngle is the wheel angle for steer input 1; SteerSpeedReducement sets how fast that
    /// angle shrinks above speed 50.
    /// </summary>
    public float SteerAngle = 15;
    public float SteerSpeedReducement = 1;
    /// <summary>
    /// BrakeTorque is multiplied by the summed brake inputs and separately by the handbrake input;
    /// HandleUpgrades rebuilds it from InitialBrakeTorque.
    /// </summary>
    public float BrakeTorque = 100f;

    /// <summary>
    /// Upgrade levels multiply per-level coefficients from Config.Game.Upgrades; set them through
    /// the properties below so that HandleUpgrades runs.
    /// </summary>
    public int TurboUpgradeLevel = 0;
    public int ExhaustUpgradeLevel = 0;
    public int BrakeUpgradeLevel = 0;
    public int SuspensionUpgradeLevel = 0;

    /// <summary>
    /// GetFinalRatio, HandleAntiRollBarSetup and the target-position choice in
    /// HandleSuspensionSetup distinguish only the values 0 to 4. RideHeight and SuspenionStiffness
    /// also enter the suspension formulas linearly.
    /// </summary>
    public int SuspenionStiffness = 2;
    public int AntiRollBarStiffness = 2;
    public int RideHeight = 2;
    public int FinalGearRatioShortness = 2;

    public bool AutomaticTransmission;
    /// <summary>
    /// GearRatio is indexed by mCurrentGear: index 0 is reverse, index 1 is neutral and indices
    /// from 2 upward are forward gears. The array therefore needs at least two entries, because
    /// Start selects index 1 and FixedUpdate reads GearRatio[mCurrentGear].
    /// </summary>
    public float[] GearRatio;
    public float FinalGearRatio;
    /// <summary>
    /// Rwd and Fwd select CarWheelController.DiffType on each physics step: 0 for rear only, 1 for
    /// front only and 2 for both. With neither set, the previous DiffType stays.
    /// </summary>
    public bool Rwd;
    public bool Fwd;

    public bool DemoGUI;

    /// <summary>
    /// When true, FixedUpdate reapplies the suspension, anti-roll and upgrade settings on every
    /// physics step, so changes to the public setup and upgrade fields take effect without going
    /// through the property setters.
    /// </summary>
    public bool HandeCarSetup = false;

    /// <summary>
    /// BrakeLightStartValue is the resting _Intensity of BrakeLightMaterial; HandleLights ramps it
    /// up to about 2 above that while braking.
    /// </summary>
    public Material BrakeLightMaterial;
    public float BrakeLightStartValue;

    public LensFlareControl mLeftBrakeFlareControl;
    public LensFlareControl mRightBrakeFlareControl;

    /// <summary>
    /// Snapshots taken in Awake for physical cars. HandleUpgrades builds the live values from
    /// these, so repeated upgrade changes do not compound, and low-speed lateral stiffness in
    /// FixedUpdate uses InitalHandlingCoefficient directly.
    /// </summary>
    public float InitialMaxEngineTorque;
    public float InitialBrakeTorque;

    public float InitalHandlingCoefficient;
    public float HandlingCoefficient = 1f;

    /// <summary>
    /// DriftCoefficient scales the wheel drift sum returned by GetInstantDirft.
    /// </summary>
    public float DriftCoefficient = 1f;

    public List<GameObject> InterriorList;
    public List<GameObject> ExterriorList;

    private CarEntity mCarEntity;
    private CarRecorder mCarRecorder;
    private CarPlayer mCarPlayer;
    /// <summary>
    /// When true, throttle or brake input above 0.5 moves an automatic gearbox between reverse,
    /// neutral and first gear; see SetThrottle and SetBrake.
    /// </summary>
    private bool mAutoShiftGearFromThrottleAndBrake = true;
    /// <summary>
    /// mCurrentGear is the GearRatio index, with 0 for reverse and 1 for neutral; mCurrentGearStr
    /// is its display label, kept in step by SetGear.
    /// </summary>
    private int mCurrentGear = 1;
    private string mCurrentGearStr = "1";

    private float mInitialAngularDrag = 0f;
    private float mAdditionalAngularDrag = 0f;
    /// <summary>
    /// After a collision without cones, mAdditionalAngularDrag is raised to 2.5, and this timer
    /// counts down 0.2 s in FixedUpdate before both are reset.
    /// </summary>
    private float mCollisionAdditionalAngularDragTimer = 0.2f;

    private float mSpeed = 0.0f;
    private float mSignedSpeed = 0.0f;
    /// <summary>
    /// Previous button states, so that SetIncrementGear and SetDecrementGear shift only when the
    /// button goes down, not on every call while it is held.
    /// </summary>
    private bool mIncGearReq = false;
    private bool mDecGearReq = false;
    private bool mIncGearReq2 = false;
    private bool mDecGearReq2 = false;

    private Vector3 mVelocity;
    private Vector3 mAcceleration;

    /// <summary>
    /// Throttle, brake and extra brake are clamped to 0..1 and steer to -1..1; mInputHandbrake is
    /// stored as given.
    /// </summary>
    private float mInputHandbrake = 0.0f;
    private float mInputBrake = 0.0f;
    private float mInputExtraBrake = 0.0f;
    private float mInputThrottle = 0.0f;
    private float mInputSteer = 0.0f;

    /// <summary>
    /// Steer multiplier written by HandleSteering, recomputed only above speed 50.
    /// </summary>
    private float mSteerReducement = 1;

    /// <summary>
    /// Counters reset in Start and by ResetCounters; distance and time accumulate in FixedUpdate.
    /// </summary>
    private float mDistanceMeters;
    private float mRaceTime;
    private int mCollisionCount;

    /// <summary>
    /// Engine state carried between physics steps: mPreviousEngineRPM feeds both the free-revving
    /// neutral integration and the RPM difference used for inertial torque.
    /// </summary>
    private float mCurrentEngineRPM = 0.0f;
    private float mPreviousEngineRPM = 0.0f;
    private float mEngineDampingTorque;
    private float mEngineProducedTorque;
    private float mEngineInertialTorque;
    private float mEngineEngineRadDiff;
    /// <summary>
    /// mRpmForInternalUsage is the smoothed RPM that GetEngineRPM returns; mClutchRpmSmooth keeps
    /// the smoothing active until RPM is within 50 of the target derived from the wheels.
    /// </summary>
    private float mRpmForInternalUsage;
    private bool mClutchRpmSmooth = false;

    /// <summary>
    /// Accumulated wheel spin angles in degrees, used as the X rotation of each wheel mesh.
    /// </summary>
    private float mRotationValueFL = 0f;
    private float mRotationValueFR = 0f;
    private float mRotationValueRL = 0f;
    private float mRotationValueRR = 0f;

    /// <summary>
    /// Cached layer indices, where -1 means not yet looked up; see VehicleWheelLayer and ConeLayer.
    /// </summary>
    private int mWehicleWheelLayer = -1;
    private int mConeLayer = -1;
    
    private float mBrakeLightItensityValue = 0f;

    private GhostVehicleController mGhostVehicleController;
    private CarWheelController mCarWheelController;
    private CarSoundController mCarSoundController;
    private CarAntiRollBar mCarAntiRollBar;
    private CarTurboCharger mTurboCharger;
    private CarInteriorController mInterriorController;
    private CarDashboardController mDashboardController;
    private HandsAnimator mHands;

    private float mMass;
    private float mGravity;

    /// <summary>
    /// True for cars driven by a CarPlayer or by a non-local CarEntity. Such cars skip the physics
    /// path and report motion taken from those components.
    /// </summary>
    private bool mNonPhysicalVehicle = false;

    /// <summary>
    /// Set by every applied gear change, so the following GetEngineRPM calls blend RPM toward the
    /// new target instead of jumping.
    /// </summary>
    private bool mClutchEffect = false;

    /// <summary>
    /// Visual steering angle of the front-left mesh; the right front uses this value plus 180
    /// degrees.
    /// </summary>
    private float mLeftSteerAngleVisual;
    private float mRightSteerAngleVisual;

    #region Control
    /// <summary>
    /// OnConeHitEvent and OnDriftFailedEvent are raised from OnCollisionEnter, OnShiftGear and
    /// OnIntendedDirectionChangedEvent from WaitHandAndShiftGear, and OnTurboDischargedEvent relays
    /// the turbo charger's discharge.
    /// </summary>
    public event System.Action OnConeHitEvent;
    public event System.Action<Vector3, List<CollisionInfo>> OnCrashEvent;
    public event System.Action OnDriftFailedEvent;
    public event System.Action OnVehicleStoppedEvent;
    public event System.Action<int> OnShiftGear;
    public event System.Action<float> OnTurboDischargedEvent;
    public event System.Action<bool> OnIntendedDirectionChangedEvent;


    /// <summary>
    /// Sets the gear index directly, without the checks, clutch smoothing or events of ShiftGear.
    /// Index 1 shows "N", index 0 shows "R", and an index n above 1 shows n - 1, so index 2 shows
    /// "1".
    /// </summary>
    public void SetGear(int gear)
    {
        mCurrentGear = gear;

        if(gear == 1)
        {
            mCurrentGearStr = "N";
        }
        else if(gear == 0)
        {
            mCurrentGearStr = "R";
        }
        else
        {
            mCurrentGearStr = "" + (gear - 1);
        }
    }

    /// <summary>
    /// With an automatic gearbox, what the throttle does depends on the gear. In reverse (index 0)
    /// it acts as the brake, and input above 0.5 below speed 5 shifts to neutral. In neutral the
    /// throttle is stored, and input above 0.5 requests first gear (index 2) at any speed. Any
    /// shift here goes through ShiftGear and may be refused or delayed.
    /// </summary>
    public void SetThrottle(float aThrottle)
    {
        aThrottle = Mathf.Clamp01(aThrottle);
        if (AutomaticTransmission)
        {
            //R,N,G1,G2,...,G6
            if (mCurrentGear < 1)
            {
                mInputBrake = aThrottle;
                if (mAutoShiftGearFromThrottleAndBrake && mSpeed < 5f && aThrottle > 0.5f)
                    ShiftGear(1);
            }
            else if (mCurrentGear == 1)
            {
                mInputThrottle = aThrottle;
                if (mAutoShiftGearFromThrottleAndBrake && aThrottle > 0.5f)
                    ShiftGear(2);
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
    }

    /// <summary>
    /// Mirrors SetThrottle. In a forward gear, brake above 0.5 below speed 5 drops to neutral, and
    /// continued brake input from neutral then selects reverse. In reverse the brake input is
    /// written to mInputThrottle, so it feeds the engine through GearRatio[0].
    /// </summary>
    public void SetBrake(float aBrake)
    {
        aBrake = Mathf.Clamp01(aBrake);
        if (AutomaticTransmission)
        {
            //R,N,G1,G2,...,G6
            if (mCurrentGear > 1)
            {
                mInputBrake = aBrake;
                if (mAutoShiftGearFromThrottleAndBrake && mSpeed < 5f && aBrake > 0.5f)
                    ShiftGear(1);
            }
            else if (mCurrentGear == 1)
            {
                mInputBrake = aBrake;
                if (mAutoShiftGearFromThrottleAndBrake && mSpeed < 5f && aBrake > 0.5f)
                    ShiftGear(0);
            }
            else
            {
                mInputThrottle = aBrake;
            }
        }
        else
        {
            mInputBrake = aBrake;
        }
    }

    public void SetExtraBrake(float aExtraBrake)
    {
        aExtraBrake = Mathf.Clamp01(aExtraBrake);
        mInputExtraBrake = aExtraBrake;
    }

    /// <summary>
    /// The handbrake value takes effect immediately through mInputHandbrake; only the interior
    /// lever and hand animation are staged. If a hand animator exists and the hand is not on the
    /// handbrake, a pull above 0.05 first animates the hand and moves the interior lever in the
    /// callback, while a release moves the lever at once.
    /// </summary>
    public void SetHandBrake(float aHandBrake)
    {
        if (mHands != null)
        {
            bool handIsInCorrectPosition = mHands.IsHandOnHandbrake();
            if (!handIsInCorrectPosition)
            {
                bool handsIsMoving = aHandBrake > 0.05f;
                if (handsIsMoving)
                {

                    mHands.Handbrake(handsIsMoving, () =>
                    {
                        if (mInterriorController != null)
                        {
                            mInterriorController.SetHandbrake(aHandBrake);
                        }
                    });


                }
                else
                {
                    if (mInterriorController != null)
                    {
                        mInterriorController.SetHandbrake(aHandBrake);
                    }
                }

            }
            else
            {
                if (mInterriorController != null)
                {
                    mInterriorController.SetHandbrake(aHandBrake);
                }

                mHands.Handbrake(aHandBrake > 0.05f);

            }
        }

        mInputHandbrake = aHandBrake;
    }

    /// <summary>
    /// The clamped steer goes to the interior wheel and the hands; the physical steer angle is
    /// applied later by HandleSteering.
    /// </summary>
    public void SetSteer(float aSteer)
    {
        aSteer = Mathf.Clamp(aSteer, -1f, 1f);
        mInputSteer = aSteer;

        if (mInterriorController != null)
        {
            mInterriorController.SetSteer(mInputSteer);
        }

        if (mHands != null)
        {
            mHands.SetSteer(mInputSteer);
        }
    }

    /// <summary>
    /// Acts only when aGear changes from false to true. An automatic gearbox only steps from
    /// reverse to neutral and from neutral to first here, leaving forward gears to AutomaticGear.
    /// In manual mode, ShiftGear rejects a gear + 1 beyond the last GearRatio index.
    /// </summary>
    public void SetIncrementGear(bool aGear)
    {
        if (aGear && !mIncGearReq)
        {
            if (AutomaticTransmission)
            {
                if (mCurrentGear == 0)
                    ShiftGear(1);
                else if (mCurrentGear == 1)
                    ShiftGear(2);
            }
            else
            {
                ShiftGear(mCurrentGear + 1);
            }
        }
        mIncGearReq = aGear;
    }

    /// <summary>
    /// Same press rule. In automatic mode any forward gear drops straight to neutral and neutral
    /// goes to reverse; in manual mode, ShiftGear rejects a gear - 1 below 0.
    /// </summary>
    public void SetDecrementGear(bool aGear)
    {
        if (aGear && !mDecGearReq)
        {
            if (AutomaticTransmission)
            {
                if (mCurrentGear == 1)
                    ShiftGear(0);
                else if (mCurrentGear > 1)
                    ShiftGear(1);
            }
            else
            {
                ShiftGear(mCurrentGear - 1);
            }
        }
        mDecGearReq = aGear;
    }

    public void SetAutoShiftGearFromThrottleAndBrake(bool aValue)
    {
        mAutoShiftGearFromThrottleAndBrake = aValue;
    }

    public void ResetCounters()
    {
        mDistanceMeters = 0;
        mRaceTime = 0;
        mCollisionCount = 0;
    }

    public float GetRPM()
    {
        return mCurrentEngineRPM;
    }

    /// <summary>
    /// For physical cars these getters return values computed in FixedUpdate; for non-physical cars
    /// they read the CarPlayer or the remote CarEntity.
    /// </summary>
    public Vector3 GetLocalAcceleration()
    {
        if (mNonPhysicalVehicle)
            return GetNonPhysicalLocalAcceleration();
        return mAcceleration;
    }

    public Vector3 GetLocalVelocity()
    {
        if (mNonPhysicalVehicle)
            return GetNonPhysicalLocalVelociy();
        return mVelocity;
    }

    public float GetSpeed()
    {
        if (mNonPhysicalVehicle)
            return GetNonPhysicalSpeed();
        return mSpeed;
    }

    /// <summary>
    /// FixedUpdate multiplies mSpeed by 3.6, and this divides that back out. Unlike GetSpeed, it
    /// does not switch on mNonPhysicalVehicle.
    /// </summary>
    public float GetSpeedMs()
    {
        return mSpeed / 3.6f;
    }

    public float GetSignedSpeed()
    {
        if (mNonPhysicalVehicle)
            return GetNonPhysicalSignedSpeed();
        return mSignedSpeed;
    }

    /// <summary>
    /// Converts the index into a signed gear number: -1 for reverse, 0 for neutral, 1 and up for
    /// forward gears.
    /// </summary>
    public int GetGear()
    {
        return mCurrentGear - 1;
    }

    public string GetGearStr()
    {
        return mCurrentGearStr;
    }

    public int GetDistanceMeters()
    {
        return ((int)mDistanceMeters);
    }

    /// <summary>
    /// The sum of all wheels' drift values from CarWheelController, scaled by DriftCoefficient.
    /// </summary>
    public float GetInstantDirft()
    {
        return mCarWheelController.GetAllWheelDriftSum() * DriftCoefficient;
    }

    public float GetRaceTime()
    {
        return mRaceTime;
    }

    public int GetCollisionCount()
    {
        return mCollisionCount;
    }

    public void SetParticleEmissionsEnabled(bool enabled)
    {
        mCarWheelController.SetParticleEmissionsEnabled(enabled);
    }

    /// <summary>
    /// Null entries in InterriorList are skipped, and the interior controller component is switched
    /// together with the objects.
    /// </summary>
    public void SetInterriorEnabled(bool enabled)
    {
        for(int i=0;i<InterriorList.Count;i++)
        {
            if (InterriorList[i] != null)
            {
                InterriorList[i].SetActive(enabled);
            }
        }

        if (mInterriorController != null)
        {
            mInterriorController.enabled = enabled;
        }
    }

    public void SetExterriorEnabled(bool enabled)
    {
        for(int i=0;i<ExterriorList.Count;i++)
        {
            if(ExterriorList[i] !=null)
            {
                ExterriorList[i].SetActive(enabled);
            }
        }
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
        return HoodPos;
    }
    #endregion

    #region Upgrades

    /// <summary>
    /// Setting any upgrade level immediately recomputes MaxEngineTorque, BrakeTorque and
    /// HandlingCoefficient from the Initial fields, which Awake fills for physical cars.
    /// </summary>
    public int TurboUpgrade
    {
        set
        {
            TurboUpgradeLevel = value;
            HandleUpgrades();
        }
        get
        {
            return TurboUpgradeLevel;
        }
    }

    public int ExhaustUpgrade
    {
        set
        {
            ExhaustUpgradeLevel = value;
            HandleUpgrades();
        }
        get
        {
            return ExhaustUpgradeLevel;
        }
    }

    public int BrakeUpgrade
    {
        set
        {
            BrakeUpgradeLevel = value;
            HandleUpgrades();
        }
        get
        {
            return BrakeUpgradeLevel;
        }
    }

    public int SuspensionUpgrade
    {
        set
        {

            SuspensionUpgradeLevel = value;
            HandleUpgrades();
        }
        get
        {
            return SuspensionUpgradeLevel;
        }
    }

    #endregion

    #region Setup

    /// <summary>
    /// Only stores the value. GetFinalRatio reads it on every physics step, so the new final drive
    /// applies on the next step with no further setup.
    /// </summary>
    public int FinalDriveAdjustment
    {
        set
        {
            FinalGearRatioShortness = value;
        }
        get
        {
            return FinalGearRatioShortness;
        }
    }

    /// <summary>
    /// Recomputes spring, damper, travel and target position for all four wheels, then reapplies
    /// the centre of mass derived from COM, as Start does.
    /// </summary>
    public int SuspensionStringAdjustment
    {
        set
        {
            SuspenionStiffness = value;

            HandleSuspensionSetup();

            GetComponent<Rigidbody>().centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        }
        get
        {
            return SuspenionStiffness;
        }
    }

    /// <summary>
    /// Picks the anti-roll strength from the table for 0 to 4, then reapplies the centre of mass
    /// derived from COM.
    /// </summary>
    public int AntiRollBarStiffnessAdjustment
    {
        set
        {
            AntiRollBarStiffness = value;

            HandleAntiRollBarSetup();

            GetComponent<Rigidbody>().centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        }
        get
        {
            return AntiRollBarStiffness;
        }
    }

    /// <summary>
    /// Ride height changes suspension travel and target position, so the whole suspension setup is
    /// recomputed.
    /// </summary>
    public int RideHeightAdjusment
    {
        set
        {
            RideHeight = value;

            HandleSuspensionSetup();

            GetComponent<Rigidbody>().centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
        }
        get
        {
            return RideHeight;
        }
    }
    #endregion

    #region Visual
    public float GetLeftSteerAngleVisual()
    {
        return mLeftSteerAngleVisual;
    }

    public float GetThrottleInput()
    {
        return mInputThrottle;
    }
    #endregion

    #region Audio
    public void SetEnableSoundState(bool enable)
    {
        mCarSoundController.SetEnableState(enable);
    }

    public void SetSoundEffectLevel(float level)
    {
        mCarSoundController.SetSoundEffectLevel(level);
    }
    #endregion

    #region Recording
    /// <summary>
    /// Only physical cars can record, because Awake looks up mCarRecorder only for them.
    /// </summary>
    public void StartRecord()
    {
        if(mCarRecorder!=null)
        {
            mCarRecorder.StartRecord();
        }
    }

    /// <summary>
    /// Saving to disk requires aSaveToDiskEnabled, and then happens when the caller asks for it or
    /// when the recorder reports no earlier record. Returns null when there is no recorder.
    /// </summary>
    public RecordData StopRecord(bool aSaveToDisk, bool aSaveToDiskEnabled)
    {
        if(mCarRecorder!=null)
        {
            bool newRecordShouldBeSaved = !mCarRecorder.IsRecordedBefore();
            return mCarRecorder.StopRecord(aSaveToDiskEnabled && (aSaveToDisk || newRecordShouldBeSaved), GetDistanceMeters());
        }
        return null;
    }

    public RecordData CurrentRecordData { get { return mCarRecorder.RecordData; } }
    #endregion

    #region Private
    /// <summary>
    /// Each of these helpers writes the same value to all four wheels through CarWheelController's
    /// per-wheel objects.
    /// </summary>
    private void SetSuspensionSpring(float val)
    {
        mCarWheelController.mWheelDravatroFL.SetSuspensionSpring(val);
        mCarWheelController.mWheelDravatroFR.SetSuspensionSpring(val);
        mCarWheelController.mWheelDravatroRL.SetSuspensionSpring(val);
        mCarWheelController.mWheelDravatroRR.SetSuspensionSpring(val);
    }

    private void SetSuspensionDamper(float val)
    {
        mCarWheelController.mWheelDravatroFL.SetSuspensionDamper(val);
        mCarWheelController.mWheelDravatroFR.SetSuspensionDamper(val);
        mCarWheelController.mWheelDravatroRL.SetSuspensionDamper(val);
        mCarWheelController.mWheelDravatroRR.SetSuspensionDamper(val);
    }

    private void SetSuspensionDistance(float val)
    {
        mCarWheelController.mWheelDravatroFL.SetSuspensionDistance(val);
        mCarWheelController.mWheelDravatroFR.SetSuspensionDistance(val);
        mCarWheelController.mWheelDravatroRL.SetSuspensionDistance(val);
        mCarWheelController.mWheelDravatroRR.SetSuspensionDistance(val);
    }

    private void SetSuspensionTargetPosition(float val)
    {
        mCarWheelController.mWheelDravatroFL.SetSuspensionTargetPosition(val);
        mCarWheelController.mWheelDravatroFR.SetSuspensionTargetPosition(val);
        mCarWheelController.mWheelDravatroRL.SetSuspensionTargetPosition(val);
        mCarWheelController.mWheelDravatroRR.SetSuspensionTargetPosition(val);
    }

    /// <summary>
    /// Lookup order for non-physical cars: the CarPlayer first, then a non-local CarEntity,
    /// otherwise a zero vector.
    /// </summary>
    private Vector3 GetNonPhysicalLocalAcceleration()
    {
        if (mCarPlayer != null)
            return mCarPlayer.GetLocalAcceleration();
        else if (mCarEntity != null && !mCarEntity.IsLocal)
            return mCarEntity.LocalAcceleration;
        else
            return new Vector3(0, 0, 0);
    }

    private Vector3 GetNonPhysicalLocalVelociy()
    {
        if (mCarPlayer != null)
            return mCarPlayer.GetLocalVelocity();
        else if (mCarEntity != null && !mCarEntity.IsLocal)
            return mCarEntity.LocalVelocity;
        else
            return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Same lookup order as the acceleration and velocity getters, but with no source the speed
    /// getters return 1.
    /// </summary>
    private float GetNonPhysicalSpeed()
    {
        if (mCarPlayer != null)
            return mCarPlayer.GetSpeed();
        else if (mCarEntity != null && !mCarEntity.IsLocal)
            return mCarEntity.Speed;
        else
            return 1;
    }

    private float GetNonPhysicalSignedSpeed()
    {
        if (mCarPlayer != null)
            return mCarPlayer.GetSignedSpeed();
        else if (mCarEntity != null && !mCarEntity.IsLocal)
            return mCarEntity.SignedSpeed;
        else
            return 1;
    }

    /// <summary>
    /// Only a CarPlayer supplies a steer angle; in every other case the visual steer angle is 0.
    /// </summary>
    private float GetNonPhysicalSteerAngle()
    {
        if (mCarPlayer != null)
            return mCarPlayer.GetSteerAngle();
        else
            return 0;
    }

    /// <summary>
    /// Classifies the car: a CarPlayer makes it non-physical, and otherwise a CarEntity that is not
    /// local does. Only physical cars connect the four wheel sound events to CarSoundController,
    /// create the turbo charger, and capture the initial torque, brake, handling, angular drag,
    /// mass and gravity that later calculations build on.
    /// </summary>
    void Awake()
    {
        mCarEntity = GetComponent<CarEntity>();
        mCarPlayer = GetComponent<CarPlayer>();
        mCarWheelController = GetComponent<CarWheelController>();
        if (mCarWheelController != null)
        {
            mCarWheelController.Init(this);
        }

        mNonPhysicalVehicle = false;
        if (mCarPlayer != null)
        {
            mNonPhysicalVehicle = true;
            mGhostVehicleController = GetComponent<GhostVehicleController>();
        }
        else if (mCarEntity != null)
        {
            mNonPhysicalVehicle = !mCarEntity.IsLocal;
        }

        if (!mNonPhysicalVehicle)
        {
            mCarSoundController = GetComponent<CarSoundController>();
            mInterriorController = GetComponent<CarInteriorController>();
            mHands = GetComponentInChildren<HandsAnimator>();
            // Physical cars need both CarWheelController and CarSoundController, because both are
            // dereferenced here.
            mCarWheelController.mWheelDravatroFL.WheelSoundEvent += mCarSoundController.FLWhelSound;
            mCarWheelController.mWheelDravatroRL.WheelSoundEvent += mCarSoundController.RLWhelSound;
            mCarWheelController.mWheelDravatroFR.WheelSoundEvent += mCarSoundController.FRWhelSound;
            mCarWheelController.mWheelDravatroRR.WheelSoundEvent += mCarSoundController.RRWhelSound;
            mCarAntiRollBar = GetComponent<CarAntiRollBar>();
            mCarRecorder = GetComponent<CarRecorder>();

            mTurboCharger = new CarTurboCharger();
            mTurboCharger.OnDischargeEvent += OnTurboDischarged;

            InitialMaxEngineTorque = MaxEngineTorque;
            InitialBrakeTorque = BrakeTorque;
            InitalHandlingCoefficient = HandlingCoefficient;

            // The rigidbody's own angular drag becomes the base that FixedUpdate raises with speed
            // and after collisions.
            mInitialAngularDrag = GetComponent<Rigidbody>().angularDrag;
            mAdditionalAngularDrag = 0f;
            mCollisionAdditionalAngularDragTimer = 0.2f;

            // Mass and gravity are captured once and feed the spring and damper formulas of
            // HandleSuspensionSetup.
            mMass = GetComponent<Rigidbody>().mass;
            mGravity = Physics.gravity.magnitude;
        }

    }

    /// <summary>
    /// Repeats the component lookups for any that Awake did not find, and recomputes the physical
    /// flag with the same rule. A physical car starts in neutral through SetGear, so no shift
    /// events fire, and gets its centre of mass, reset counters, initial brake light and sound
    /// setup.
    /// </summary>
    void Start()
    {

        if (mCarEntity == null)
        {
            mCarEntity = GetComponent<CarEntity>();
        }

        if (mCarPlayer == null)
        {
            mCarPlayer = GetComponent<CarPlayer>();
        }

        if (mCarWheelController == null)
        {
            mCarWheelController = GetComponent<CarWheelController>();
            if (mCarWheelController != null)
            {
                mCarWheelController.Init(this);
            }
        }

        mNonPhysicalVehicle = false;
        if (mCarPlayer != null)
        {
            mNonPhysicalVehicle = true;
            if (mGhostVehicleController == null)
            {
                mGhostVehicleController = GetComponent<GhostVehicleController>();
            }
        }
        else if (mCarEntity != null)
        {
            mNonPhysicalVehicle = !mCarEntity.IsLocal;
        }

        if (!mNonPhysicalVehicle)
        {
            SetGear(1);
            GetComponent<Rigidbody>().centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
            mDistanceMeters = 0f;
            mRaceTime = 0f;
            mCollisionCount = 0;
            Vector3 intertiaTensor = GetComponent<Rigidbody>().inertiaTensor;
            // Reduces the rigidbody's inertia about its local Y axis to 70 percent and keeps X and
            // Z as they were, so the car turns about its vertical axis more easily.
            GetComponent<Rigidbody>().inertiaTensor = new Vector3(intertiaTensor.x, intertiaTensor.y * 0.7f, intertiaTensor.z);

            if (BrakeLightMaterial != null)
            {
                BrakeLightMaterial.SetFloat("_Intensity", BrakeLightStartValue);
                mBrakeLightItensityValue = 0f;
            }

            mCarSoundController.Init();
        }
    }

    /// <summary>
    /// Runs in two modes. A non-physical car only updates wheel visuals and, if it is a replay or a
    /// remote entity, ticks the wheel controller, then returns before any rigidbody work. A
    /// physical car with a kinematic rigidbody does nothing. Otherwise it derives velocity, speed
    /// and counters, applies a drive aid, then runs gearbox, wheel visuals, brakes, steering,
    /// engine and lights in that order, and finally pushes motor torque and ticks the wheels and
    /// sound.
    /// </summary>
    void FixedUpdate()
    {

        if (mNonPhysicalVehicle)
        {
            UpdateWheelTransforms(true);
            // A ghost counts as a replay only if its type is REPLAY; without a ghost controller,
            // only a remote CarEntity ticks.
            bool tick = false;

            if (mGhostVehicleController != null)
            {
                if (mGhostVehicleController.NonPhysicalVehicleType == GhostVehicleController.ENonPhysicalVehicleType.REPLAY)
                    tick = true;
            }
            else if (mCarEntity != null)
            {
                tick = !mCarEntity.IsLocal;
            }

            if (tick)
            {
                mCarWheelController.TickNonPhysical(Time.fixedDeltaTime);
            }

            return;
        }

        if (GetComponent<Rigidbody>().isKinematic == true)
        {
            return;
        }

        if (Rwd && !Fwd)
        {
            mCarWheelController.DiffType = 0; // RWD
        }
        else if (!Rwd && Fwd)
        {
            mCarWheelController.DiffType = 1; // FWD
        }
        else if (Rwd && Fwd)
        {
            mCarWheelController.DiffType = 2; // AWD
        }
        // Velocity is taken in local space and scaled by 1.2 before anything else uses it, so
        // speed, distance and acceleration all come from the scaled value. For example, a local
        // speed of 10 becomes 12, and mSpeed becomes 12 * 3.6 = 43.2. mSignedSpeed takes the sign
        // of the forward (z) component.
        Vector3 previousVelocity = mVelocity;
        mVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity) * 1.2f;
        mAcceleration = (mVelocity - previousVelocity) / Time.fixedDeltaTime;
        mSpeed = mVelocity.magnitude * 3.6f;
        mSignedSpeed = mSpeed * Mathf.Sign(mVelocity.z);
        // Distance grows by the scaled speed times the step; for example, mSpeed 43.2 over a 0.02
        // s step adds 43.2 * 0.02 / 3.6 = 0.24.
        mDistanceMeters += (mSpeed * Time.fixedDeltaTime) / 3.6f;
        mRaceTime += Time.fixedDeltaTime;

        // Above a forward speed of 2, adds a forward push proportional to lateral over forward
        // speed. For example, vx 5, vz 20 and mass 1200 give 5 * 2400 / 20 = 600, times 0.01 = 6
        // along transform.forward. The absolute value keeps the push pointing forward even when
        // reversing.
        if ((Mathf.Abs(mVelocity.z) > 2f))
        {
            float permpendicularForce = Mathf.Abs((mVelocity.x) * (GetComponent<Rigidbody>().mass * 2f) / (mVelocity.z));
            GetComponent<Rigidbody>().AddForce(transform.forward * (permpendicularForce) * 0.01f);
        }

        // AutomaticGear runs before the engine update, so a shift that is applied immediately has
        // already set mClutchEffect and zeroed the throttle for this step.
        if (AutomaticTransmission) AutomaticGear();

        UpdateWheelTransforms(false);
        HandleBraking();
        HandleSteering();
        HandleEngineSimulation(Time.fixedDeltaTime);
        HandleLights();

        // The collision drag boost lasts about 0.2 s: the timer counts down only while the boost
        // is non-zero, and both reset when it runs out.
        if (mAdditionalAngularDrag != 0)
        {
            mCollisionAdditionalAngularDragTimer -= Time.fixedDeltaTime;
            if (mCollisionAdditionalAngularDragTimer < 0)
            {
                mCollisionAdditionalAngularDragTimer = 0.2f;
                mAdditionalAngularDrag = 0;
            }

        }

        // Above speed 50, angular drag grows linearly with speed; for example, a base drag of 0.05
        // at speed 100 becomes 0.05 + 0.05 * 50 * 0.2 = 0.55, plus any collision boost.
        if (mSpeed < 50f)
        {
            GetComponent<Rigidbody>().angularDrag = mInitialAngularDrag + mAdditionalAngularDrag;
        }
        else
        {
            GetComponent<Rigidbody>().angularDrag = mInitialAngularDrag + mInitialAngularDrag * (mSpeed - 50f) * 0.2f + mAdditionalAngularDrag;
        }

        // Below speed 8.5 the wheels use the unupgraded handling coefficient, so the suspension
        // upgrade changes lateral stiffness only above that speed.
        if (mSpeed < 8.5f)
        {
            mCarWheelController.mWheelDravatroFL.AdditionalLatStiffness = InitalHandlingCoefficient;
            mCarWheelController.mWheelDravatroRL.AdditionalLatStiffness = InitalHandlingCoefficient;
            mCarWheelController.mWheelDravatroFR.AdditionalLatStiffness = InitalHandlingCoefficient;
            mCarWheelController.mWheelDravatroRR.AdditionalLatStiffness = InitalHandlingCoefficient;
        }
        else
        {
            mCarWheelController.mWheelDravatroFL.AdditionalLatStiffness = HandlingCoefficient;
            mCarWheelController.mWheelDravatroFR.AdditionalLatStiffness = HandlingCoefficient;
            mCarWheelController.mWheelDravatroRL.AdditionalLatStiffness = HandlingCoefficient;
            mCarWheelController.mWheelDravatroRR.AdditionalLatStiffness = HandlingCoefficient;
        }

        if (HandeCarSetup)
        {
            HandleSuspensionSetup();
            HandleAntiRollBarSetup();
            HandleUpgrades();
        }

        // Motor torque is this step's engine torque times the current gear ratio, the adjusted
        // final ratio and EngineTorqueConstant; for example, 400 * 3.5 * 3.5 * 30 = 147000 with
        // both ratios at 3.5. In neutral the result is scaled by GearRatio[1].
        mTurboCharger.FeedTurbo(Time.fixedDeltaTime, mInputThrottle, 10f);
        mCarWheelController.SetMotorTorque(mEngineProducedTorque * GearRatio[mCurrentGear] * GetFinalRatio() * EngineTorqueConstant);
        mCarWheelController.Tick(Time.fixedDeltaTime);
        mCarSoundController.Tick(Time.fixedDeltaTime);
    }

    /// <summary>
    /// Final drive shortness 0 to 4 maps to multipliers 1.25, 1.12, 1, 0.90 and 0.83, and any other
    /// value uses 1. With FinalGearRatio 3.5 and shortness 0 the result is 4.375, so lower settings
    /// give shorter gearing.
    /// </summary>
    private float GetFinalRatio()
    {
        float coefShortness = 1f;
        if (FinalGearRatioShortness == 0)
        {
            coefShortness = 1.25f;
        }
        else if (FinalGearRatioShortness == 1)
        {
            coefShortness = 1.12f;
        }
        else if (FinalGearRatioShortness == 2)
        {
            coefShortness = 1f;
        }
        else if (FinalGearRatioShortness == 3)
        {
            coefShortness = 0.90f;
        }
        else if (FinalGearRatioShortness == 4)
        {
            coefShortness = 0.83f;
        }

        return FinalGearRatio * coefShortness;
    }

    /// <summary>
    /// In neutral the engine revs freely: torque over inertia times dt gives a change in angular
    /// speed, which is converted to RPM and added to the last step's RPM. For example, 400 / 0.5 *
    /// 0.02 = 16 rad/s, about 153 RPM per step. In gear, RPM comes from wheel RPM through the gear
    /// and final ratios, blended when it would jump.
    /// </summary>
    private float GetEngineRPM(float dt)
    {
        float res = 0.0f;

        if (mCurrentGear == 1)
        {
            float accelRadPS = RdsToRpm(mEngineProducedTorque / (EngineInertia) * dt);
            res = accelRadPS + mPreviousEngineRPM;
            mRpmForInternalUsage = res;
        }
        else
        {

            res = mCarWheelController.GetTotalRPM() * GearRatio[mCurrentGear] * GetFinalRatio();

            // A change under 1000 RPM is taken directly unless a shift or an earlier large jump is
            // still being smoothed. Otherwise RPM moves toward the target by fixedDeltaTime * 3 of
            // the gap per step (6 percent at 0.02 s) until it is within 50 RPM, which ends both
            // the smoothing and the clutch effect.
            if ((Mathf.Abs(res - mRpmForInternalUsage) < 1000f) && (!mClutchRpmSmooth) && (!mClutchEffect))
            {

                mRpmForInternalUsage = res;
            }
            else
            {
                mRpmForInternalUsage = Mathf.Lerp(mRpmForInternalUsage, res, Time.fixedDeltaTime * 3.0f);
                mClutchRpmSmooth = true;
                if (Mathf.Abs(res - mRpmForInternalUsage) < 50f)
                {
                    mClutchRpmSmooth = false;
                    if (mClutchEffect)
                    {
                        mClutchEffect = false;
                    }
                }
            }
        }

        return mRpmForInternalUsage;
    }

    /// <summary>
    /// Damping torque is EngineFriction * (rad/s + 1), so it grows with engine speed, and it is
    /// zeroed below MinEngineRPM + 20 so that it does not pull RPM down near idle. In gear,
    /// inertial torque is 30 per rad/s of RPM change between steps, and throttle is ignored above
    /// MaxEngineRPM.
    /// </summary>
    private float CalculateEngineTorque(float dt)
    {
        float inertialRad = rpmToRds(mCurrentEngineRPM);
        mEngineDampingTorque = EngineFriction * inertialRad + EngineFriction * 1.0f;
        if (mCurrentEngineRPM < MinEngineRPM + 20f && mCurrentEngineRPM > -MinEngineRPM)
        {
            mEngineDampingTorque = 0f;
        }

        if (mCurrentGear == 1)
        {
            mEngineInertialTorque = 0f;
        }
        else
        {
            mEngineInertialTorque = mEngineEngineRadDiff * 30f;
        }

        float extTorque = mInputThrottle;
        if (mCurrentEngineRPM > MaxEngineRPM)
        {
            extTorque = 0f;
        }

        // Full throttle yields MaxEngineTorque minus inertial torque; zero throttle yields minus
        // damping minus inertial torque. For example, 3000 RPM is about 314.2 rad/s, damping is
        // 0.2 * 315.2 = 63.0, and half throttle gives (400 + 63.0) * 0.5 - 63.0 = 168.5 before
        // inertial torque.
        return (MaxEngineTorque + mEngineDampingTorque) * extTorque - mEngineDampingTorque - mEngineInertialTorque;
    }

    /// <summary>
    /// Order matters: the new RPM comes from the previous step's torque and is floored at
    /// MinEngineRPM. Its change from the previous RPM feeds the inertial term, clamped to ±10 rad/s
    /// and zero in neutral, before the new torque is computed and the RPM is stored for the next
    /// step.
    /// </summary>
    private void HandleEngineSimulation(float dt)
    {
        mCurrentEngineRPM = GetEngineRPM(dt);
        if (mCurrentEngineRPM < MinEngineRPM)
        {
            mCurrentEngineRPM = MinEngineRPM;
        }

        if (mCurrentGear == 1)
        {
            mEngineEngineRadDiff = 0f;
        }
        else
        {
            mEngineEngineRadDiff = Mathf.Clamp(rpmToRds(mCurrentEngineRPM - mPreviousEngineRPM), -10f, 10f);
        }

        mEngineProducedTorque = CalculateEngineTorque(Time.fixedDeltaTime);
        mPreviousEngineRPM = mCurrentEngineRPM;
    }

    private void OnTurboDischarged(float val)
    {
        if (OnTurboDischargedEvent != null)
        {
            OnTurboDischargedEvent(val);
        }
    }

    /// <summary>
    /// Acts only in forward gears, and only when wheel RPM times the final ratio exceeds 10. ngr is
    /// the largest gear ratio that keeps the engine at MaxEngineRPM - 100; with ratios falling by
    /// index, the loop picks the lowest forward gear whose ratio does not exceed it.
    /// </summary>
    private void AutomaticGear() {
        if (mCurrentGear > 1)
        {//forward

            float fgr = mCarWheelController.GetTotalRPM() * GetFinalRatio();
            if (fgr > 10f)
            {
                float ngr = (MaxEngineRPM - 100) / fgr;
                int newGear = 2;
                // Example with ratios [R, N, 3.5, 2.5, 1.8, 1.3, 1.0], MaxEngineRPM 3000 and fgr
                // 1000: ngr is 2.9, indices 5, 4 and 3 are not above it, and index 2 (3.5) is, so
                // index 3 is chosen at about 2500 RPM. If no index from Length-2 down to 2 exceeds
                // ngr, index 2 is kept, and ShiftGear ignores the same gear.
                for (int i = GearRatio.Length - 2; i > 1; i--)
                { // i--; i > 1; means last to first skip Reverse(0) gear
                    if ((GearRatio[i] > ngr))
                    {
                        newGear = i + 1;
                        break;
                    }
                }
                ShiftGear(newGear);
            }
        }            
        
    }

    /// <summary>
    /// A shift is accepted only for an index inside GearRatio, with the handbrake under 0.1 and a
    /// gear different from the current one; any other request is dropped. If a hand animator's hand
    /// is not on the lever, the change is applied in the animation callback, so the gear can lag
    /// behind the request.
    /// </summary>
    private void ShiftGear(int gear)
    {
        bool neededHandPositionOnGear = true;

        if (gear < GearRatio.Length && gear >= 0 && mInputHandbrake < 0.1f && gear != mCurrentGear)
        {
            if (mHands != null)
            {
                bool handIsInCorrectPosition = mHands.IsHandOnGear() == neededHandPositionOnGear;
                if (!handIsInCorrectPosition)
                {
                    mHands.ShiftGear(mCurrentGear, () => { WaitHandAndShiftGear(gear); });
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

    /// <summary>
    /// Applies a shift. It marks the clutch effect for GetEngineRPM, reports a direction change
    /// when entering reverse or when going from reverse or neutral into a forward gear, moves the
    /// interior lever, sets the gear, and sets the throttle to zero until the next SetThrottle.
    /// </summary>
    private void WaitHandAndShiftGear(int gear)
    {
        mClutchEffect = true;

        if (gear == 0)
        {
            if (OnIntendedDirectionChangedEvent != null)
            {
                OnIntendedDirectionChangedEvent(false);
            }
        }
        else if (gear > 1 && mCurrentGear < 2)
        {
            if (OnIntendedDirectionChangedEvent != null)
            {
                OnIntendedDirectionChangedEvent(true);
            }
        }


        if (mInterriorController != null)
        {
            if (gear > mCurrentGear)
            {
                mInterriorController.ShiftGearUp();
            }
            else if (gear < mCurrentGear)
            {
                mInterriorController.ShiftGearDown();
            }
        }

        SetGear(gear);

        // Values of mCurrentGear - 1: -1 == R, 0 == N , 1,2,3 etc.
        if (mHands != null)
        {
            mHands.ShiftGear(mCurrentGear - 1);
        }

        mInputThrottle = 0;

        if (OnShiftGear != null)
        {
            OnShiftGear(gear);
        }
    }

    /// <summary>
    /// Spring and damper scale with mass times gravity divided by 8. With mass 1200 and gravity
    /// 9.81, sc is 1471.5, so stiffness 2 gives spring 4414.5 and damper about 551.8. Ride height 2
    /// gives travel 0.05 + 0.14 = 0.19 and, with stiffness 2, target position 0.14 - 0.14 * 2 / 12,
    /// about 0.117. A stiffness outside 0 to 4 leaves the target position unchanged.
    /// </summary>
    private void HandleSuspensionSetup()
    {
        float distance = 0.05f + 0.07f * RideHeight;
        float sc = mGravity * mMass / 8f;
        float temp = sc + sc * SuspenionStiffness;
        float damper = temp / 8f;
        float targetPos = 0;
        if (SuspenionStiffness == 0)
        {
            float trgPosAmt = 0.43f;
            targetPos = trgPosAmt - trgPosAmt * RideHeight / 12f;
            SetSuspensionTargetPosition(targetPos);

        }
        else if (SuspenionStiffness == 1)
        {
            float trgPosAmt = 0.22f;
            targetPos = trgPosAmt - trgPosAmt * RideHeight / 12f;
            SetSuspensionTargetPosition(targetPos);
        }
        else if (SuspenionStiffness == 2)
        {
            float trgPosAmt = 0.14f;
            targetPos = trgPosAmt - trgPosAmt * RideHeight / 12f;
            SetSuspensionTargetPosition(targetPos);
        }
        else if (SuspenionStiffness == 3)
        {
            float trgPosAmt = 0.09f;
            targetPos = trgPosAmt - trgPosAmt * RideHeight / 12f;
            SetSuspensionTargetPosition(targetPos);
        }
        else if (SuspenionStiffness == 4)
        {
            float trgPosAmt = 0.06f;
            targetPos = trgPosAmt - trgPosAmt * RideHeight / 12f;
            SetSuspensionTargetPosition(targetPos);
        }

        SetSuspensionDistance(distance);
        SetSuspensionDamper(damper);
        SetSuspensionSpring(temp);
    }

    /// <summary>
    /// Anti-roll strength table: 0 to 4 map to 300, 600, 900, 1300 and 2000, and any other value
    /// uses 1000.
    /// </summary>
    private void HandleAntiRollBarSetup()
    {
        float as_ = 1000;
        if (AntiRollBarStiffness == 0)
        {
            as_ = 300;
        }
        else if (AntiRollBarStiffness == 1)
        {
            as_ = 600;
        }
        else if (AntiRollBarStiffness == 2)
        {
            as_ = 900;
        }
        else if (AntiRollBarStiffness == 3)
        {
            as_ = 1300;
        }
        else if (AntiRollBarStiffness == 4)
        {
            as_ = 2000;
        }
        mCarAntiRollBar.AntiRoll = as_;
    }

    /// <summary>
    /// Each value is rebuilt from its Initial snapshot; for example, InitialMaxEngineTorque 400
    /// with turbo level 2, a coefficient of 0.1 and no exhaust upgrade gives 400 + 400 * 0.1 * 2 =
    /// 480.
    /// </summary>
    void HandleUpgrades()
    {
        HandlingCoefficient = (SuspensionUpgradeLevel * Config.Game.Upgrades.SuspensionUpgradeCoefficient) + InitalHandlingCoefficient;
        MaxEngineTorque = InitialMaxEngineTorque + (InitialMaxEngineTorque) * Config.Game.Upgrades.TurboUpgradeCoefficient * TurboUpgradeLevel
                                       + (InitialMaxEngineTorque) * Config.Game.Upgrades.ExhaustUpgradeCoefficient * ExhaustUpgradeLevel;
        BrakeTorque = InitialBrakeTorque + (InitialBrakeTorque) * Config.Game.Upgrades.BrakeUpgradeCoefficient * BrakeUpgradeLevel;
    }

    /// <summary>
    /// Positions and spins the four wheel meshes. For non-physical cars the spin rate in degrees
    /// per second comes from the reported speed: none below 0.025, a fixed ±30 below 0.06, a fixed
    /// ±900 below 40, and signedSpeed * 22.5 above that, which also gives 900 at speed 40. Physical
    /// cars use WheelCollider.rpm * 6, which turns revolutions per minute into degrees per second.
    /// </summary>
    private void UpdateWheelTransforms(bool nonPhysical)
    {
        float rpmFromSpeed = 0f;
        if (nonPhysical)
        {
            float speed = GetNonPhysicalSpeed();
            float signedSpeed = GetNonPhysicalSignedSpeed();
            if (speed < 0.025)
                rpmFromSpeed = 0f;
            else if (speed < 0.06)
                rpmFromSpeed = signedSpeed / speed * 30f;
            else if (speed < 40)
                rpmFromSpeed = signedSpeed / speed * 900f;
            else
                rpmFromSpeed = signedSpeed * 22.5f;
        }
        // Each wheel is placed one radius above the ground point found by a ray cast down from the
        // collider centre, over suspension travel plus radius; with no hit it hangs at full
        // suspension travel. The hit is passed to the wheel's controller object in both cases.
        RaycastHit hit;
        Vector3 wheelPosFL = WheelCollFL.transform.TransformPoint(WheelCollFL.center);
        if (Physics.Raycast(wheelPosFL, -WheelCollFL.transform.up, out hit, WheelCollFL.suspensionDistance + WheelCollFL.radius))
        {
            FrontLeftWheelT.transform.position = hit.point + (WheelCollFL.transform.up * WheelCollFL.radius);
        }
        else
        {
            FrontLeftWheelT.transform.position = wheelPosFL - (WheelCollFL.transform.up * WheelCollFL.suspensionDistance);
        }

        mCarWheelController.mWheelDravatroFL.SetWheelTransformRaycastHit(ref hit);

        if (nonPhysical)
        {
            mLeftSteerAngleVisual = GetNonPhysicalSteerAngle();
        }
        else
        {
            // Moves toward the collider's steer angle at a rate scaled by the player's controller
            // sensitivity; inside FixedUpdate, Time.deltaTime returns the fixed step.
            mLeftSteerAngleVisual = Mathf.Lerp(mLeftSteerAngleVisual, WheelCollFL.steerAngle, Time.deltaTime * (DRAVATROSingletone<PlayerData>.Instance.ControllerSensitivity) * 1.5f);
        }

        FrontLeftWheelT.transform.rotation = WheelCollFL.transform.rotation * Quaternion.Euler(mRotationValueFL, mLeftSteerAngleVisual, 0);


        if (nonPhysical)
        {
            mRotationValueFL += rpmFromSpeed * Time.deltaTime;
        }
        else
        {
            mRotationValueFL += WheelCollFL.rpm * 6 * Time.deltaTime;
        }

        Vector3 wheelPosFR = WheelCollFR.transform.TransformPoint(WheelCollFR.center);
        if (Physics.Raycast(wheelPosFR, -WheelCollFR.transform.up, out hit, WheelCollFR.suspensionDistance + WheelCollFR.radius))
        {
            FrontRightWheelT.transform.position = hit.point + (WheelCollFR.transform.up * WheelCollFR.radius);
        }
        else
        {
            FrontRightWheelT.transform.position = wheelPosFR - (WheelCollFR.transform.up * WheelCollFR.suspensionDistance);
        }

        mCarWheelController.mWheelDravatroFR.SetWheelTransformRaycastHit(ref hit);


        // The right-side meshes are yawed 180 degrees and spun with the opposite sign from the
        // left side.
        mRightSteerAngleVisual = mLeftSteerAngleVisual + 180;
        FrontRightWheelT.transform.rotation = WheelCollFR.transform.rotation * Quaternion.Euler(mRotationValueFR, mRightSteerAngleVisual, 0);


        if (nonPhysical)
        {
            mRotationValueFR += -rpmFromSpeed * Time.deltaTime;
        }
        else
        {
            mRotationValueFR += -WheelCollFR.rpm * 6 * Time.deltaTime;
        }

        Vector3 wheelPosRL = WheelCollRL.transform.TransformPoint(WheelCollRL.center);
        if (Physics.Raycast(wheelPosRL, -WheelCollRL.transform.up, out hit, WheelCollRL.suspensionDistance + WheelCollRL.radius))
        {
            RearLeftWheelT.transform.position = hit.point + (WheelCollRL.transform.up * WheelCollRL.radius);
        }
        else
        {
            RearLeftWheelT.transform.position = wheelPosRL - (WheelCollRL.transform.up * WheelCollRL.suspensionDistance);
        }

        mCarWheelController.mWheelDravatroRL.SetWheelTransformRaycastHit(ref hit);

        RearLeftWheelT.transform.rotation = WheelCollRL.transform.rotation * Quaternion.Euler(mRotationValueRL, 0, 0);

        if (nonPhysical)
        {
            mRotationValueRL += rpmFromSpeed * Time.deltaTime;
        }
        else
        {
            mRotationValueRL += WheelCollRL.rpm * 6 * Time.deltaTime;
        }

        Vector3 wheelPosRR = WheelCollRR.transform.TransformPoint(WheelCollRR.center);
        if (Physics.Raycast(wheelPosRR, -WheelCollRR.transform.up, out hit, WheelCollRR.suspensionDistance + WheelCollRR.radius))
        {
            RearRightWheelT.transform.position = hit.point + (WheelCollRR.transform.up * WheelCollRR.radius);
        }
        else
        {
            RearRightWheelT.transform.position = wheelPosRR - (WheelCollRR.transform.up * WheelCollRR.suspensionDistance);
        }

        mCarWheelController.mWheelDravatroRR.SetWheelTransformRaycastHit(ref hit);

        RearRightWheelT.transform.rotation = WheelCollRR.transform.rotation * Quaternion.Euler(mRotationValueRR, WheelCollRR.steerAngle + 180, 0);

        if (nonPhysical)
        {
            mRotationValueRR += -rpmFromSpeed * Time.deltaTime;
        }
        else
        {
            mRotationValueRR += -WheelCollRR.rpm * 6 * Time.deltaTime;
        }
    }

    /// <summary>
    /// Above speed 50, steer authority drops by SteerSpeedReducement percent per unit of speed; for
    /// example, speed 100 with SteerSpeedReducement 1 gives 0.5, and it reaches zero at 150. Below
    /// 50, mSteerReducement is left as it was.
    /// </summary>
    private void HandleSteering()
    {
        if (mSpeed > 50f)
        {
            mSteerReducement = Mathf.Clamp01(1f - ((mSpeed - 50f) * SteerSpeedReducement * 0.01f));
        }

        mCarWheelController.SetSteer(SteerAngle * mInputSteer * mSteerReducement);
    }

    /// <summary>
    /// Handbrake torque is set separately from the service brake. Service brake torque is
    /// BrakeTorque times the sum of brake, extra brake and a hold term, so it can reach three times
    /// BrakeTorque. Below speed 5 the hold term is 1, which keeps the car still, except in a gear
    /// other than neutral with throttle above 0.4, which lets it pull away.
    /// </summary>
    private void HandleBraking()
    {
        mCarWheelController.SetHandBrakeTorque(BrakeTorque * mInputHandbrake);


        float autobrakeTorqueOnN = 0f;

        if (Mathf.Abs(mSpeed) < 5f)
        {
            autobrakeTorqueOnN = 1f;
            if (mCurrentGear != 1 && mInputThrottle > 0.4f)
            {

                autobrakeTorqueOnN = 0f;
            }
        }
        else
        {
            autobrakeTorqueOnN = 0f;
        }

        mCarWheelController.SetBrakeTorque(BrakeTorque * (mInputBrake + autobrakeTorqueOnN + mInputExtraBrake));
    }

    /// <summary>
    /// While either brake input exceeds 0.01, intensity climbs by Time.deltaTime / 0.03 per step
    /// (about 0.67 at a 0.02 s step) until it reaches BrakeLightStartValue + 2, possibly
    /// overshooting by one step. On release it falls back the same way, and the flares follow the
    /// brake state on every step.
    /// </summary>
    private void HandleLights()
    {
        if (BrakeLightMaterial)
        {
            if (mInputBrake > 0.01f || mInputExtraBrake > 0.01f)
            {
                if (mBrakeLightItensityValue < BrakeLightStartValue + 2f)
                {
                    mBrakeLightItensityValue += Time.deltaTime / 0.03f;
                    BrakeLightMaterial.SetFloat("_Intensity", mBrakeLightItensityValue);
                }

                mLeftBrakeFlareControl.SetExtraFlare(true);
                mRightBrakeFlareControl.SetExtraFlare(true);
            }
            else
            {
                if (mBrakeLightItensityValue > BrakeLightStartValue)
                {
                    mBrakeLightItensityValue -= Time.deltaTime / 0.03f;
                    BrakeLightMaterial.SetFloat("_Intensity", mBrakeLightItensityValue);
                }

                mLeftBrakeFlareControl.SetExtraFlare(false);
                mRightBrakeFlareControl.SetExtraFlare(false);
            }
        }
    }

    /// <summary>
    /// 9.5493 is 60 / (2 * pi), the factor between revolutions per minute and radians per second.
    /// </summary>
    private float rpmToRds(float rpm)
    {
        return rpm / 9.5493f;
    }

    private float RdsToRpm(float rds)
    {
        return rds * 9.5493f;
    }

    /// <summary>
    /// LayerMask.NameToLayer returns -1 for an unknown name, so a missing layer is looked up again
    /// on every access.
    /// </summary>
    private int VehicleWheelLayer
    {
        get
        {
            if (mWehicleWheelLayer == -1)
            {
                mWehicleWheelLayer = LayerMask.NameToLayer("VehicleWheel");
            }
            return mWehicleWheelLayer;
        }
    }
    
    private int ConeLayer
    {
        get
        {
            if (mConeLayer == -1)
            {
                mConeLayer = LayerMask.NameToLayer("Cone");
            }
            return mConeLayer;
        }
    }

    /// <summary>
    /// Contacts are classified: any contact touching the VehicleWheel layer counts as self, a cone
    /// on the other side counts as a cone, and any other layer on the other side counts as an
    /// obstacle. OnDriftFailedEvent fires at most once per call, either for cone hits without an
    /// obstacle or for obstacle hits with no wheel-layer contact.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {


        bool collideWithSelf = false;
        bool collideWithCone = false;
        bool collideWithBarrierOrCarOrMasha = false;

        foreach (var contact in collision.contacts)
        {
            collideWithSelf |= (contact.thisCollider.gameObject.layer== VehicleWheelLayer) || (contact.otherCollider.gameObject.layer == VehicleWheelLayer);
            collideWithCone |= (contact.otherCollider.gameObject.layer == ConeLayer);
            collideWithBarrierOrCarOrMasha |= ((contact.otherCollider.gameObject.layer != ConeLayer) && (contact.otherCollider.gameObject.layer != VehicleWheelLayer));
        }

        if (collideWithCone)
        {
            if (OnConeHitEvent != null) OnConeHitEvent();

            if (!collideWithBarrierOrCarOrMasha && OnDriftFailedEvent!=null)
            {
                OnDriftFailedEvent();
            }
        }

        // Any wheel-layer contact suppresses the drag boost and the crash count, even when an
        // obstacle is also touched, and cone hits never add the drag boost.
        if (!collideWithSelf)
        {
            if (!collideWithCone)
            {
                mAdditionalAngularDrag = 2.5f;
            }

            if (collideWithBarrierOrCarOrMasha)
            {
                mCollisionCount++;

                if (OnDriftFailedEvent != null) OnDriftFailedEvent();
            }
        }
    }

    /// <summary>
    /// Debug overlay, drawn only when DemoGUI is set, showing engine torques, speed, and per-wheel
    /// rpm, torque, brake and slip. The gear button shows the raw GearRatio index, and the two bars
    /// grow upward with brake (blue) and throttle (red).
    /// </summary>
    private void OnGUI()
    {
        if (DemoGUI)
        {
            float val = mInputBrake;
            float val1 = mInputThrottle;

            GUI.backgroundColor = Color.black;
            GUI.Box(new Rect(10, Screen.height - 195, 600, 180), string.Empty);
            GUI.Label(new Rect(12, Screen.height - 190, 400, 150), "Mot Tor : " + Mathf.CeilToInt(mEngineProducedTorque));
            GUI.Label(new Rect(12, Screen.height - 170, 400, 150), "Int Tor : " + Mathf.CeilToInt(mEngineInertialTorque));
            GUI.Label(new Rect(12, Screen.height - 150, 400, 150), "Dmp Tor : " + Mathf.CeilToInt(mEngineDampingTorque));

            GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 170, 400, 150), "Speed : " + Mathf.CeilToInt(mSpeed));
            GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 170, 400, 150), "Speed : " + Mathf.CeilToInt(mSpeed));

            if (Fwd)
            {
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 150 + 150, 400, 150), "Left Wheel RPM : " + Mathf.CeilToInt(WheelCollFL.rpm));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 130 + 150, 400, 150), "Right Wheel RPM : " + Mathf.CeilToInt(WheelCollFR.rpm));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 110 + 150, 400, 150), "Left Wheel Torque : " + Mathf.CeilToInt(WheelCollFL.motorTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 90 + 150, 400, 150), "Right Wheel Torque : " + Mathf.CeilToInt(WheelCollFR.motorTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 70 + 150, 400, 150), "Left Wheel Brake : " + Mathf.CeilToInt(WheelCollFL.brakeTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 50 + 150, 400, 150), "Right Wheel Brake : " + Mathf.CeilToInt(WheelCollFR.brakeTorque));
            }
            if (Rwd)
            {
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 150, 400, 150), "Left Wheel RPM : " + Mathf.CeilToInt(WheelCollRL.rpm));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 130, 400, 150), "Right Wheel RPM : " + Mathf.CeilToInt(WheelCollRR.rpm));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 110, 400, 150), "Left Wheel Torque : " + Mathf.CeilToInt(WheelCollRL.motorTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 90, 400, 150), "Right Wheel Torque : " + Mathf.CeilToInt(WheelCollRR.motorTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 70, 400, 150), "Left Wheel Brake : " + Mathf.CeilToInt(WheelCollRL.brakeTorque));
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height - 50, 400, 150), "Right Wheel Brake : " + Mathf.CeilToInt(WheelCollRR.brakeTorque));
            }

            WheelHit wheelHitFL;
            WheelCollFL.GetGroundHit(out wheelHitFL);
            WheelHit wheelHitFR;
            WheelCollFR.GetGroundHit(out wheelHitFR);
            WheelHit wheelHitRL;
            WheelCollRL.GetGroundHit(out wheelHitRL);
            WheelHit wheelHitRR;
            WheelCollRR.GetGroundHit(out wheelHitRR);

            GUI.Label(new Rect(Screen.width / 2, Screen.height - 210, 400, 150), "FL Wheel Lat Slip : " + wheelHitFL.sidewaysSlip);
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 190, 400, 150), "FR Wheel Lat Slip : " + wheelHitFR.sidewaysSlip);
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 170, 400, 150), "RL Wheel Lat Slip : " + wheelHitRL.sidewaysSlip);
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 150, 400, 150), "RR Wheel Lat Slip : " + wheelHitRR.sidewaysSlip);

            GUI.Label(new Rect(Screen.width / 2, Screen.height - 120, 400, 150), "FL Wheel Lat Slip : " + Mathf.CeilToInt(wheelHitFL.forwardSlip));
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 100, 400, 150), "FR Wheel Lat Slip : " + Mathf.CeilToInt(wheelHitFR.forwardSlip));
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 80, 400, 150), "RL Wheel Lat Slip : " + Mathf.CeilToInt(wheelHitRL.forwardSlip));
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 60, 400, 150), "RR Wheel Lat Slip : " + Mathf.CeilToInt(wheelHitRR.forwardSlip));

            GUI.Label(new Rect(Screen.width / 2, Screen.height - 40, 400, 150), "RL Wheel Lon Force : " + wheelHitRL.force);
            GUI.Label(new Rect(Screen.width / 2, Screen.height - 20, 400, 150), "RR Wheel Lon Force : " + wheelHitRR.force);

            GUI.Box(new Rect(Screen.width - 105, Screen.height - 160, 100, 150), " ");
            GUI.Button(new Rect(Screen.width - 100, Screen.height - 110, 50, 50), string.Empty + mCurrentGear);
            GUI.backgroundColor = Color.blue;
            GUI.Button(new Rect(Screen.width - 30, Screen.height - 35, 10, Mathf.Clamp(val * 100, -100, 0)), " ");
            GUI.backgroundColor = Color.red;
            GUI.Button(new Rect(Screen.width - 50, Screen.height - 35, 10, Mathf.Clamp(val1 * 100, -100, 0)), " ");
        }
    }
    #endregion
}
