using UnityEngine;

public class AIVehicle : MonoBehaviour, IVehicleInterface
{
    public AIVehicleBackLights mBackLightController;

    public Transform ForwardWheels;
    public Transform BackwardWheels;
    public Transform[] OtherWheels;

    public Transform ColliderTransform;

    public Transform FrontOvertakeColliderTransform;
    public Transform BackOvertakeColliderTransform;

    public Transform RotationTransform;

    private float mBrake = 0.0f;
    private float mSteer = 0.0f;
    private float mGas = 0.0f;
    private float mBrakeUnflickered = 0.0f;

    public RoadInfo mCurrentRoad;

    private VehicleManager mManager;

    private float mCurrentSpeed = 0.0f;
    private float mTargetSpeed = 0.0f;
    public float mMaxSpeed = 100.0f;
    public float mMinSpeed = 50.0f;
    public float mMultiplayerSpeed = (60.0f)*1000.0f/(3600.0f);

    private float mCurrentLateralSpeed = 0.0f;

    private float mCurrentAcceleration = 0.0f;

    public float mLength = 5.0f;
    public float mWidth = 2.0f;
    public float mHeight = 3.0f;
    public float mMass = 1500.0f;

    private float mChangeTargetSpeedTimer = 0;

    private float mLimitMinSpeed = (40.0f*1000.0f)/(3600.0f); // 40 km/h in m/s

    private Vector3 mCurrentVelocity = new Vector3(0.0f, 0.0f, 0.0f);

    private int mID;

    public GameObject ShadowPlane;

    private float mFrontObsticleDistance = 500.0f;
    private float mFrontObsticleSpeed = 0.0f;

    private AIVehicle mFrontAIVehicle = null;

    private bool mExternalBraked = false;
    private float mExternalBrakedResetTime = 0.5f;

    private bool mEngagedMode = false;
    private bool mEngagedByMode = false;
    private int mEnagagedByModeCancelCount = 0;
    private bool mForceChangeLine = false;
    private bool mImmediateChangeLine = false;
    private IVehicleInterface mEngagedByVehicle;
    
    private float mEnabledTime = 0.0f;

    private Transform mMainCameraTransform;

    public int mMajorLineIndex = 0;

    public AudioSource HornaSound;
    public float HornaSoundVolume = 1.0f;
    private float mSoundEffectVolume;


    private float mTargetAverageSpeed = 0.0f;

    private Vector3 mCurrentPosition;
    private bool mIsMultiplayer = false;
    private float mDt = 0.0f;
    private bool mHeadToHead = false;
    private float crashStartThreshold = 0.0f;
    public bool TruckHorn = false;

    private float mHornDashedTimer = 0.0f;
    private DRAVATROOffDelayTimer mHornDelay;
    private int mHornType = 0;

    private bool mDoingSelector = false;
    private bool mDoingSelector2 = false;

    private float oldError = 0.0f;
    private float oldError2 = 0.0f;

    private float mSelectorTimer = 0.0f;
    private float mChangeLineSignalTime = 1.2f;
    private float mTimerChangeLine = 0.0f;
    private float mSteerControlTimer = 0.0f;
    private float mChangeLineSignalTimer = 0.0f;
    private bool mChangingLine = false;
    private int mLineIndex = 0;
    private bool mIsInverse = false;
    private int mTargetLineIndex = 0;
    private float mTargetLinePosition = 0.0f;

    // if distance is 0.0 external collision is true
    private float mExternalLateralCollisionDistance = 100.0f;
    private int mExternalLateralCollisionSide = 0;
    private int mExternalCollisionResetCount = 0;
    private bool mLateralCollision = false;
    private float mLateralCollisionStickyConstant = 0.0f;

    private bool mBackCollisiion = false;
    // start zero
    private float mBackCollisionTimer = -1.0f;

    // start not set
    private float mCollisionFlashorTimer = -1.0f;
    private float mCollisionFlashorTimerStartValue = 2.5f;

    private float mFrontWheelRotation = 0.0f;

    void Awake()
    {
        mEnabledTime = Time.unscaledTime;

        BoxCollider bc = ColliderTransform.gameObject.GetComponent<BoxCollider>();
        mWidth = bc.size.x * ColliderTransform.localScale.x;
        mLength = bc.size.z * ColliderTransform.localScale.z;
        mHeight = bc.size.y * ColliderTransform.localScale.y;
        mMass = mLength * mWidth * mHeight * 35.0f;
        IsInverse = false;
        DoubleTicked = false;

        mMainCameraTransform = Camera.main.transform;        
    }

    void Start()
    {
        if(DRAVATROSingletone<PlayerData>.Instance.SoundLevel < 0.05f)
        {
            HornaSound = null;
        }
        else
        {
            mSoundEffectVolume = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;
        }

        mIsMultiplayer = (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER);

        if (!mIsMultiplayer)
        {
            mTargetAverageSpeed = (mManager.AverageSpeedKmh) / 3.6f;

            float midSpeed = (mMinSpeed + mMaxSpeed) / 2.0f;
            mMinSpeed += mTargetAverageSpeed - midSpeed;
            mMaxSpeed += mTargetAverageSpeed - midSpeed;
        }
        else
        {
            mTargetAverageSpeed = mMultiplayerSpeed;
            mMinSpeed = mTargetAverageSpeed;
            mMaxSpeed = mTargetAverageSpeed;
        }

        Init();
    }

    void OnEnable()
    {
        mEnabledTime = Time.unscaledTime;
        Init();
    }

    private void InitSpeed()
    {
        if (mIsInverse)
        {
            if (!mIsMultiplayer)
            {
                mTargetSpeed = Random.Range(mMinSpeed * 0.9f, mMaxSpeed * 0.7f);
            }
            else
            {
                mTargetSpeed = mTargetAverageSpeed;
            }
        }
        else
        {
            mTargetSpeed = mTargetAverageSpeed;
        }

        mCurrentSpeed = mTargetSpeed;
    }

    private void Init()
    {
        InitSpeed();

        mCurrentLateralSpeed = 0.0f;
        mCurrentAcceleration = 0.0f;
        mCurrentAcceleration = 0.0f;

        mTargetLineIndex = mLineIndex;
        mTargetLinePosition = Config.Game.Lines[mTargetLineIndex] + Random.Range(-0.3f, 0.3f);

        mHeadToHead = false;

        mEngagedMode = false;
        mEngagedByMode = false;
        mEnagagedByModeCancelCount = 0;
        mEngagedByVehicle = null;

        mFrontObsticleDistance = 500.0f;
        mFrontObsticleSpeed = 0.0f;
        mFrontAIVehicle = null;

        mCurrentPosition = this.transform.position;
    }

    public float CurrentSpeedMs
    {
        get
        {
            return mCurrentSpeed;
        }

        set
        {
            mCurrentSpeed = value;
            if(mEngagedByMode)
            {
                mEngagedByVehicle.CurrentSpeedMs = value;
            }
        }
    }

    public float Mass
    {
        get
        {
            return mMass;
        }
    }

    public bool DoubleTicked
    {
        get;
        set;
    }

    public int ID
    {
        get
        {
            return mID;
        }
        set
        {
            mID = value;
        }
    }

    public VehicleManager Manager
    {
        set
        {
            mManager = value;
        }
    }

    public float CurrentSpeed
    {
        get
        {
            return mCurrentSpeed;
        }
    }

    public Vector3 CurrentVelocity
    {
        get
        {
            return mCurrentVelocity;
        }
    }

    public int LineIndex
    {
        get
        {
            return mLineIndex;
        }
        set
        {
            mLineIndex = value;
            mTargetLineIndex = value;
            mTargetLinePosition = Config.Game.Lines[mTargetLineIndex] + Random.Range(-0.3f, 0.3f);
        }
    }

    public bool IsInverse
    {
        get
        {
            return mIsInverse;
        }
        set
        {
            mIsInverse = value;

            if (BackOvertakeColliderTransform != null)
            {
                BackOvertakeColliderTransform.gameObject.SetActive(mIsInverse);
            }

            if (FrontOvertakeColliderTransform != null)
            {
                FrontOvertakeColliderTransform.gameObject.SetActive(!mIsInverse);
            }

            if (ShadowPlane != null)
            {
                Vector3 shadowPos = ShadowPlane.transform.localPosition;
                Vector3 shadowScale = ShadowPlane.transform.localScale;
                if (mIsInverse)
                {
                    if (shadowPos.x > 0.0f)
                    {
                        ShadowPlane.transform.localPosition = new Vector3(-shadowPos.x, shadowPos.y, shadowPos.z);
                        ShadowPlane.transform.localScale = new Vector3(-shadowScale.x, shadowScale.y, shadowScale.z);
                    }
                }
                else
                {
                    if (shadowPos.x < 0.0f)
                    {
                        ShadowPlane.transform.localPosition = new Vector3(-shadowPos.x, shadowPos.y, shadowPos.z);
                        ShadowPlane.transform.localScale = new Vector3(-shadowScale.x, shadowScale.y, shadowScale.z);
                    }
                }
            }

            InitSpeed();
        }
    }

    void OnDisable()
    {
        if(mCurrentRoad != null)
        {
            if(mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].ContainsKey(mID))
            {
                mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].Remove(mID);
            }
            mCurrentRoad = null;
        }

        mDoingSelector = false;
        mDoingSelector2 = false;
        
        mHornDashedTimer = 0.0f;

        mExternalBraked = false;

        // if distance is 0.0 external collision is true
        mExternalLateralCollisionDistance = 100.0f;
        mLateralCollision = false;
        mLateralCollisionStickyConstant = 0.0f;
        mExternalCollisionResetCount = 0;
    }

    public void PauseTick(float dT)
    {
        mCurrentPosition = this.transform.position;

        CloseToPlayerVehicle_();

        Horna(dT);
    }

    public void Advance(float dT)
    {
        float m = mCurrentSpeed * dT;
        if (IsInverse)
        {
            this.transform.position = this.transform.position - new Vector3(0.0f, 0.0f, m);
        }
        else
        {
            this.transform.position = this.transform.position + new Vector3(0.0f, 0.0f, m);
        }

        mCurrentPosition = this.transform.position;
    }

    public void Tick(float dT)
    {
        mDt = dT;

        mCurrentPosition = this.transform.position;

        CloseToPlayerVehicle_();

        FrontObsticleData(170.0f, dT);
        mEngagedMode = false;

        bool crash = CrashBehaivour(dT);
        if (!crash)
        {

            bool backCrash = ExternalBackCrashBehaviour(dT);
            if (!backCrash)
            {
                bool braked = ExternalBrakedBehaviour();
                if (!braked)
                {
                    bool obsticle = ObstacleBehaivour(dT);
                    if (!obsticle)
                    {
                        FollowBehaivour();

                        if (!mChangingLine && !mIsMultiplayer)
                        {
                            UpdateTargetSpeed(dT);
                        }
                    }
                }
            }
        }

        if (!mLateralCollision)
        {
            if (!mIsMultiplayer)
            {
                SteerControl(dT);
            }
        }

        bool eng = IsEngaged(dT);

        UnflicerBrake(dT);

        Move(dT, eng);

        UpdateWheelTransforms(dT);

        FlashorBehaviour(dT);

        Horna(dT);

        if (mBackLightController != null)
        {
            mBackLightController.SetBrakeLights(mBrakeUnflickered > 0.03f);
        }

        // reset contacts with some inertion/delay
        if (mExternalCollisionResetCount == 0)
        {
            mExternalLateralCollisionDistance = 100.0f;
            mLateralCollision = false;
            mBackCollisiion = false;
            mLateralCollisionStickyConstant = 0.0f;
        }
        else
        {
            mExternalCollisionResetCount--;
        }

        if (mExternalBrakedResetTime <= 0.0f)
        {
            mExternalBraked = false;
        }
        else
        {
            mExternalBrakedResetTime -= dT;
        }

        if(mEnagagedByModeCancelCount == 0)
        {
            mEngagedByMode = false;
        }
        else
        {
            mEnagagedByModeCancelCount--;
        }
    }

    private bool IsEngaged(float dT)
    {
        bool eng = false;
        if (mEngagedByMode && mEngagedMode)
        {
            eng = true;
        }
        else if (mEngagedByMode)
        {
            // control if back tricky detected
            if (mTargetSpeed > mCurrentSpeed && mBrake < 0.05f)
            {
                float tcs =  mCurrentSpeed + (mGas - 0.1f) * dT;

                if (tcs < mCurrentSpeed + 0.02f)
                {
                    eng = true;
                }
            }
            else
            {
                eng = true;
            }
        }
        else if (mEngagedMode)
        {
            eng = true;
        }

        if (eng)
        {
            mBrake = 0.5f;
        }

        return eng;
    }

    private void UnflicerBrake(float dT)
    {
        if (mBrake > mBrakeUnflickered)
        {
            mBrakeUnflickered = mBrake;
        }
        else
        {
            mBrakeUnflickered = Mathf.Lerp(mBrakeUnflickered, mBrake, dT * 4.0f);
        }
    }

    public void RaycastOperations()
    {
        if (Time.unscaledTime - mEnabledTime > 1.0f)
        {
            if (!CheckOnRoad())
            {
                if (mCurrentRoad != null)
                {
                    if (mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].ContainsKey(mID))
                    {
                        mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].Remove(mID);
                    }

                    mCurrentRoad = null;
                }

                mManager.DeleteVehicle(this);
            }
        }
    }

    private void FollowBehaivour()
    {
        float followTime = 2.0f;
        if (mCurrentSpeed > 0.0f)
        {
            followTime = mFrontObsticleDistance / mCurrentSpeed;
        }

        if (followTime < 1.5f)
        {
            if (followTime < 0.9f)
            {
                mGas = 0.0f;
            }
            else if (followTime > 1.3f)
            {
                mGas = 0.2f;
            }
            else
            {
                mGas = 0.1f;
            }
        }

        if (Mathf.Abs(mTargetSpeed - mCurrentSpeed) < 0.0001f)
        {
            mGas = 0.1f;
            mBrake = 0.0f;
        }
        else if (mTargetSpeed < mCurrentSpeed)
        {
            if (mCurrentSpeed - mTargetSpeed < 1.0f)
            {
                mGas = 0.0f;
                mBrake = 0.0f;
            }
            else
            {
                mGas = 0.0f;
                mBrake = Mathf.Clamp((mCurrentSpeed - mTargetSpeed) * 0.2f, 0.0f, 1.0f);
            }
        }
        else if (mTargetSpeed > mCurrentSpeed)
        {
            mGas = Mathf.Clamp((mTargetSpeed - mCurrentSpeed) * 0.8f, 0.025f, 0.9f) + 0.1f;
            mBrake = 0.0f;
        }
    }

    private bool CrashBehaivour(float dT)
    {
        float backTrickOffset = (mCurrentSpeed - mFrontObsticleSpeed) * dT;
        backTrickOffset = Mathf.Clamp(backTrickOffset, 0.0f, 100.0f);
        if (mFrontObsticleDistance < crashStartThreshold && mFrontObsticleDistance > (-0.3f - backTrickOffset))
        {
            crashStartThreshold = 0.05f;
            mBrake = 1.0f;

            if (mFrontObsticleSpeed <= 0.0f)
            {
                mCurrentSpeed = 0.0f;
                mHeadToHead = true;
            }
            else if(mEngagedByMode && mFrontAIVehicle != null)
            {
                float newConstrainedSpeed = (mFrontAIVehicle.mMass * mFrontAIVehicle.CurrentSpeed + mCurrentSpeed * mMass * 2.0f) / (mFrontAIVehicle.mMass + mMass * 2.0f);

                newConstrainedSpeed = Mathf.Clamp(newConstrainedSpeed, 0.0f, mCurrentSpeed);

                float frontReturnSpeed = mFrontAIVehicle.SetExternalBackCollision(newConstrainedSpeed);

                float constractDif = newConstrainedSpeed - frontReturnSpeed;

                if (constractDif > 1.5f)
                {
                    mCurrentSpeed = (newConstrainedSpeed * 2.0f + frontReturnSpeed) / 3.0f;
                    mEngagedByVehicle.CurrentSpeedMs = mCurrentSpeed;
                }
                else if (constractDif > 0.75f)
                {
                    mCurrentSpeed = newConstrainedSpeed;
                    mEngagedByVehicle.CurrentSpeedMs = mCurrentSpeed;
                }
                else
                {
                    float mFrontObsticleDistance_ = (mFrontObsticleDistance + 0.04f);
                    if (mFrontObsticleDistance_ < 0.0f)
                        mFrontObsticleDistance_ = Mathf.Sqrt(mFrontObsticleDistance_ * (-1.0f)) * (-1.0f);
                    else
                        mFrontObsticleDistance_ = Mathf.Sqrt(mFrontObsticleDistance_);
                    mFrontAIVehicle.SetEngagedByMode(mCurrentSpeed - mFrontObsticleDistance_, this);
                    mEngagedMode = true;
                }
            }
            else if (mFrontObsticleSpeed <= CurrentSpeed)
            {
                mCurrentSpeed = mFrontObsticleSpeed - 0.01f;
            }

            mCurrentAcceleration = 0.0f;
            mCurrentSpeed = Mathf.Clamp(mCurrentSpeed, 0.0f, 100.0f);

            return true;
        }
        else
        {
            crashStartThreshold = 0.0f;
        }

        return false;
    }

    bool ExternalBackCrashBehaviour(float dT)
    {
        if (mBackCollisionTimer > 0.0f)
        {
            mBackCollisionTimer -= dT;

            mBrake = 1.0f;
            mCurrentLateralSpeed = 0.0f;
            return true;
        }
        else
        {
            mBackCollisionTimer = -1.0f;
        }

        return false;
    }

    void FlashorBehaviour(float dT)
    {
        if (mCollisionFlashorTimer > 0.0f)
        {
            mCollisionFlashorTimer -= dT;
            mBackLightController.SetFlashor(true);
        }
        else
        {
            mCollisionFlashorTimer = -1.0f;
            if(!mEngagedByMode)
            {
                mBackLightController.SetFlashor(false);
            }
        }
    }

    void Horna(float dT)
    {
        if(mHornDelay == null)
        {
            mHornDelay = new DRAVATROOffDelayTimer(0.8f);
        }
        bool longSelector = mHornDelay.Run(mDoingSelector2, dT);

        bool horna = (((mCollisionFlashorTimer > 1.0f && mCollisionFlashorTimer < mCollisionFlashorTimerStartValue - 0.3f) || longSelector) && mCloseToPlayerVehicle && !mManager.PlayerVehicleCrahsed);

        if (HornaSound != null)
        {
            HornaSound.maxDistance = mManager.HornMaxDistance;
            HornaSound.minDistance = mManager.HornMinDistance;
            HornaSound.spread = mManager.HornSpread;
            HornaSound.pitch = mManager.HornPitch;
            HornaSound.spatialBlend = mManager.HornSpitialBlend;

            if (horna)
            {
                if (longSelector)
                {
                    HornaSound.dopplerLevel = mManager.HornDopplerLevel;
                }
                else
                {
                    HornaSound.dopplerLevel = 0.0f;
                }

                if (HornaSound.isPlaying)
                {
                    if (mHornDashedTimer == 0.0f)
                    {
                        if (longSelector)
                        {
                            mHornType = Random.Range(1, 5);
                        }
                        else
                        {
                            mHornType = Random.Range(0, 5);
                        }
                    }
                    mHornDashedTimer += dT;

                    float ns = HornaSoundVolume * mSoundEffectVolume;
                    float ns_ = ns;

                    if (!TruckHorn)
                    {
                        if (mHornType == 0)
                        {
                            if (mHornDashedTimer >= 0.3f && mHornDashedTimer < 0.4f)
                            {
                                ns_ = 0.0f;
                            }
                            else if (mHornDashedTimer >= 0.4f && mHornDashedTimer < 1.0f)
                            {
                                ns_ = ns;
                            }
                            else if (mHornDashedTimer > 1.0f)
                            {
                                ns_ = 0.0f;
                            }
                        }
                        else if (mHornType == 1)
                        {
                            if (mHornDashedTimer >= 0.3f && mHornDashedTimer < 0.5f)
                            {
                                ns_ = 0.0f;
                            }
                            else if (mHornDashedTimer >= 0.5f)
                            {
                                ns_ = ns;
                            }
                        }
                        else if (mHornType == 2)
                        {
                            if (mHornDashedTimer >= 0.35f && mHornDashedTimer < 0.45f)
                            {
                                ns_ = 0.0f;
                            }
                            else if (mHornDashedTimer >= 0.45f && mHornDashedTimer < 0.6f)
                            {
                                ns_ = ns;
                            }
                            else if (mHornDashedTimer >= 0.6f && mHornDashedTimer < 0.75f)
                            {
                                ns_ = 0.0f;
                            }
                            else if (mHornDashedTimer >= 0.75f)
                            {
                                ns_ = ns;
                            }
                        }
                        else
                        {
                            ns_ = ns;
                        }
                    }

                    HornaSound.volume = Mathf.MoveTowards(HornaSound.volume, ns_, dT / 0.020f) * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();
                }

                if (!HornaSound.isPlaying)
                {
                    mHornDashedTimer = 0.0f;
                    HornaSound.volume = 0.0f;
                    HornaSound.Play();
                }
            }
            else
            {
                mHornDashedTimer = 0.0f;
                if (HornaSound.isPlaying)
                {
                    if (HornaSound.volume <= 0.01f)
                    {
                        HornaSound.Stop();
                    }
                    else
                    {
                        HornaSound.volume = Mathf.MoveTowards(HornaSound.volume, 0.0f, dT / 0.4f);
                    }
                }
            }
        }
    }

    private void DoSelector()
    {
        if (mDoingSelector)
        {
            return;
        }

        mDoingSelector = true;

        if (Random.Range(0, 100) < 100)
        {
            mDoingSelector2 = true;

            int selectorType = Random.Range(0, 2);
            if (selectorType == 0)
            {
                mBackLightController.SetLongLamps(true);
                new DelayedInvoke(this, 0.8f, () =>
                {
                    mBackLightController.SetLongLamps(false);

                    new DelayedInvoke(this, 0.2f, () =>
                    {
                        mBackLightController.SetLongLamps(true);
                        new DelayedInvoke(this, 0.8f, () =>
                        {
                            mBackLightController.SetLongLamps(false);

                            new DelayedInvoke(this, 0.2f, () =>
                            {
                                mBackLightController.SetLongLamps(true);

                                new DelayedInvoke(this, 0.8f, () =>
                                {
                                    mBackLightController.SetLongLamps(false);

                                    new DelayedInvoke(this, 0.2f, () =>
                                    {
                                        mDoingSelector = false;
                                        mDoingSelector2 = false;
                                    });
                                });
                            });
                        });
                    });
                });
            }

            if (selectorType == 1)
            {
                mBackLightController.SetLongLamps(true);
                new DelayedInvoke(this, 0.5f, () =>
                {
                    mBackLightController.SetLongLamps(false);

                    new DelayedInvoke(this, 0.2f, () =>
                    {
                        mBackLightController.SetLongLamps(true);
                        new DelayedInvoke(this, 0.2f, () =>
                        {
                            mBackLightController.SetLongLamps(false);

                            new DelayedInvoke(this, 0.2f, () =>
                            {
                                mBackLightController.SetLongLamps(true);
                                new DelayedInvoke(this, 0.2f, () =>
                                {
                                    mBackLightController.SetLongLamps(false);

                                    new DelayedInvoke(this, 0.2f, () =>
                                    {
                                        mBackLightController.SetLongLamps(true);
                                        new DelayedInvoke(this, 0.8f, () =>
                                        {
                                            mBackLightController.SetLongLamps(false);

                                            new DelayedInvoke(this, 0.2f, () =>
                                            {
                                                mBackLightController.SetLongLamps(true);
                                                new DelayedInvoke(this, 0.2f, () =>
                                                {
                                                    mBackLightController.SetLongLamps(false);

                                                    new DelayedInvoke(this, 0.2f, () =>
                                                    {
                                                        mBackLightController.SetLongLamps(true);
                                                        new DelayedInvoke(this, 0.8f, () =>
                                                        {
                                                            mBackLightController.SetLongLamps(false);

                                                            new DelayedInvoke(this, 0.2f, () =>
                                                            {
                                                                mDoingSelector = false;
                                                                mDoingSelector2 = false;
                                                            });
                                                        });
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            }

            if (selectorType == 2)
            {
                mBackLightController.SetLongLamps(true);
                new DelayedInvoke(this, 0.7f, () =>
                {
                    mBackLightController.SetLongLamps(false);

                    new DelayedInvoke(this, 0.2f, () =>
                    {
                        mBackLightController.SetLongLamps(true);
                        new DelayedInvoke(this, 1.2f, () =>
                        {
                            mBackLightController.SetLongLamps(false);

                            new DelayedInvoke(this, 0.1f, () =>
                            {
                                mBackLightController.SetLongLamps(true);
                                new DelayedInvoke(this, 0.7f, () =>
                                {
                                    mBackLightController.SetLongLamps(false);

                                    new DelayedInvoke(this, 0.2f, () =>
                                    {
                                        mBackLightController.SetLongLamps(true);
                                        new DelayedInvoke(this, 1.2f, () =>
                                        {
                                            mBackLightController.SetLongLamps(false);

                                            new DelayedInvoke(this, 0.1f, () =>
                                            {
                                                mDoingSelector = false;
                                                mDoingSelector2 = false;
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            }
        }
    }

    private bool ObstacleBehaivour(float dT)
    {
        bool obsticle = false;

        if (mFrontObsticleDistance < 170.0f && mFrontObsticleDistance > 20.0f && mFrontObsticleSpeed < 0.0f && !mChangingLine)
        {
            mSelectorTimer += dT;
            if (mSelectorTimer > 0.4f)
            {
                DoSelector();
            }
        }
        else if (mCurrentSpeed > 0.0f)
        {
            mSelectorTimer = 0.0f;

            mDoingSelector = false;

            float deltaSpeed = (mCurrentSpeed - mFrontObsticleSpeed);
            float followDistance = 100.0f;
            if (deltaSpeed > 0.01f)
            {
                followDistance = mFrontObsticleDistance / (mCurrentSpeed - mFrontObsticleSpeed);
            }

            float followTime = mFrontObsticleDistance / mCurrentSpeed;

            if ((followTime < ((mCurrentSpeed / 10.0f) + oldError) && followTime > 0.01f && deltaSpeed > 0.1f) || mFrontObsticleDistance < 1.5f + oldError2)
            {
                oldError = 1.0f;
                mGas = 0.0f;

                mBrake = (mCurrentSpeed / followDistance) / 10.0f - ((mFrontObsticleDistance * mFrontObsticleDistance) / 3000.0f);

                mBrake = Mathf.Clamp(mBrake, 0.0f, 1.0f);

                if (mFrontObsticleDistance < 0.7f)
                {
                    mBrake = 1.0f;
                }
                else if (mFrontObsticleDistance < 1.5f + oldError2)
                {
                    oldError2 = 0.3f;
                    mBrake += 0.1f;
                }

                obsticle = true;
            }
            else
            {
                oldError = 0.0f;
                oldError2 = 0.0f;
            }


            mBrake = Mathf.Clamp(mBrake, 0.0f, 1.0f);
        }

        return obsticle;
    }

    private bool ChangeLine(float dT)
    {
        if (!IsInverse)
        {
            if (mForceChangeLine)
            {
                mForceChangeLine = false;
                mTimerChangeLine = 0.0f;
                mChangeLineSignalTime = 0.3f;
                mImmediateChangeLine = true;

                return true;
            }
            else
            {

                mTimerChangeLine += dT;
            }

            if (mTimerChangeLine > 10.0f)
            {
                mTimerChangeLine = 0.0f;

                if (Random.Range(0, 100) < 30 && !mChangingLine)
                {
                    mChangeLineSignalTime = 1.2f;
                    mImmediateChangeLine = false;

                    return true;
                }
            }
        }

        return false;
    }

    private bool ExternalBrakedBehaviour()
    {
        if (mExternalBraked)
        {
            mBrake = 5.0f;
            mBrakeUnflickered = 5.0f;

            return true;
        }

        return false;
    }

    private int GetNextLine(int type, int aCurrentLineIndex)
    {
        if (DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eONE_WAY)
        {
            if (aCurrentLineIndex == 0)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(true, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 1;
                }
            }
            else if (aCurrentLineIndex == 1 || aCurrentLineIndex == 2)
            {
                if (type == -1 || type == 1)
                {
                    float soDist = Mathf.Clamp(SideObstacleData(type != 1, true), 0.01f, 100.0f);
                    if (soDist >= 2.5f)
                    {
                        return aCurrentLineIndex - type;
                    }

                    soDist = Mathf.Clamp(SideObstacleData(type != -1, true), 0.01f, 100.0f);
                    if (soDist >= 2.5f)
                    {
                        return aCurrentLineIndex + type;
                    }
                }
                else
                {
                    bool firstRight = Random.Range(0, 1000) < 500;

                    float soDist = Mathf.Clamp(SideObstacleData(firstRight, true), 0.01f, 100.0f);
                    if (soDist >= 2.5f)
                    {
                        if (firstRight)
                        {
                            return aCurrentLineIndex + 1;
                        }
                        else
                        {
                            return aCurrentLineIndex - 1;
                        }
                    }

                    soDist = Mathf.Clamp(SideObstacleData(!firstRight, true), 0.01f, 100.0f);
                    if (soDist >= 2.5f)
                    {
                        if (!firstRight)
                        {
                            return aCurrentLineIndex + 1;
                        }
                        else
                        {
                            return aCurrentLineIndex - 1;
                        }
                    }
                }
            }

            if (aCurrentLineIndex == 3)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(false, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 2;
                }
            }
        }
        else
        {
            if (aCurrentLineIndex == 3)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(false, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 2;
                }
            }
            else if (aCurrentLineIndex == 2)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(true, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 3;
                }
            }

            if (aCurrentLineIndex == 1)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(true, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 0;
                }
            }
            else if (aCurrentLineIndex == 0)
            {
                float distanceR = Mathf.Clamp(SideObstacleData(false, true), 0.01f, 100.0f);
                if (distanceR >= 2.5f)
                {
                    return 1;
                }
            }
        }

        return -1;
    }

    public bool CloseToPlayerVehicle
    {
        get
        {
            return mCloseToPlayerVehicle;
        }
    }

    void SteerControl(float dT)
    {
        mSteerControlTimer += dT;

        if (mChangingLine)
        {
            mChangeLineSignalTimer += dT;
        }

        float currDiffLinePos = mCurrentPosition.x - mTargetLinePosition;
        if (mIsInverse)
        {
            currDiffLinePos = -currDiffLinePos;
        }

        bool goneLeft = false;
        bool goneRight = false;
        bool sideCollision = false;
        if (mExternalLateralCollisionDistance < 0.2f)
        {
            if (mExternalLateralCollisionSide == -1)
            {
                if (mSteer < 0.0f)
                {
                    sideCollision = true;
                }
            }

            if (mExternalLateralCollisionSide == 1)
            {
                if (mSteer > 0.0f)
                {
                    goneRight = true;
                }
            }
        }

        float srcp = Config.Game.Lines[1] - Config.Game.Lines[0];

        if (currDiffLinePos > 0.15f)
        {
            sideCollision = true;
        }
        if (currDiffLinePos < -0.15f)
        {
            goneRight = true;
        }

        float obsticleDistance_ = 10.0f;

        if (goneRight && sideCollision)
        {
            Debug.Log("Problem Steering");
        }

        if (sideCollision)
        {
            obsticleDistance_ = Mathf.Clamp(SideObstacleData(false), 0.01f, 100.0f);

            if (obsticleDistance_ < 0.4)
            {
                goneLeft = true;
            }
        }
        if (goneRight)
        {
            obsticleDistance_ = Mathf.Clamp(SideObstacleData(true), 0.01f, 100.0f);

            if (obsticleDistance_ < 0.4)
            {
                goneLeft = true;
            }
        }
        if (goneLeft)
        {
            mSteer = 0.0f;
            mCurrentLateralSpeed = Mathf.Lerp(mCurrentLateralSpeed, mSteer, dT * 2.0f / obsticleDistance_);
        }
        else if (mEngagedByMode)
        {
            mSteer = 0.0f;
            mCurrentLateralSpeed = Mathf.Lerp(mCurrentLateralSpeed, mSteer, dT * 3.0f);
        }
        else
        {
            if (ChangeLine(dT))
            {
                int ls = GetNextLine(0, mLineIndex);
                if (ls >= 0)
                {
                    if (!IsInverse)
                    {
                        mBackLightController.SetLeftSignal(ls < mLineIndex);
                        mBackLightController.SetRightSignal(ls > mLineIndex);
                    }
                    else
                    {
                        mBackLightController.SetLeftSignal(ls > mLineIndex);
                        mBackLightController.SetRightSignal(ls < mLineIndex);
                    }

                    mChangingLine = true;
                    mChangeLineSignalTimer = 0.0f;

                    mTargetLineIndex = ls;
                }
            }

            if (mChangingLine)
            {
                if (mChangeLineSignalTimer < mChangeLineSignalTime)
                {
                    currDiffLinePos = mCurrentPosition.x - Config.Game.Lines[mTargetLineIndex];
                    if (mIsInverse)
                    {
                        currDiffLinePos = -currDiffLinePos;
                    }

                    if (currDiffLinePos > (srcp / 2.0f - 0.3f))
                    {
                        sideCollision = true;
                    }

                    if (currDiffLinePos < (-srcp / 2.0f + 0.3f))
                    {
                        goneRight = true;
                    }

                    if (sideCollision)
                    {
                        obsticleDistance_ = Mathf.Clamp(SideObstacleData(false, true), 0.01f, 100.0f);

                        if (obsticleDistance_ < 2.5f)
                        {
                            mChangingLine = false;
                            mForceChangeLine = false;

                            mTargetLineIndex = mLineIndex;

                            mBackLightController.SetLeftSignal(false);
                            mBackLightController.SetRightSignal(false);
                        }
                    }
                    else if (goneRight)
                    {
                        obsticleDistance_ = Mathf.Clamp(SideObstacleData(true, true), 0.01f, 100.0f);

                        if (obsticleDistance_ < 2.5)
                        {
                            mChangingLine = false;
                            mForceChangeLine = false;

                            mTargetLineIndex = mLineIndex;

                            mBackLightController.SetLeftSignal(false);
                            mBackLightController.SetRightSignal(false);
                        }
                    }
                }
                else
                {
                    mTargetLinePosition = Config.Game.Lines[mTargetLineIndex];

                    currDiffLinePos = mCurrentPosition.x - mTargetLinePosition;
                    if (mIsInverse)
                    {
                        currDiffLinePos = -currDiffLinePos;
                    }

                    if (currDiffLinePos < 0.1f && currDiffLinePos > -0.1f)
                    {
                        mBackLightController.SetLeftSignal(false);
                        mBackLightController.SetRightSignal(false);
                        LineIndex = mTargetLineIndex;
                        mChangingLine = false;
                        mChangeLineSignalTimer = 0.0f;

                        mForceChangeLine = false;
                    }
                    else if (currDiffLinePos >= 0.1f)
                    {
                        mSteer = -0.7f + (mImmediateChangeLine ? -0.3f : 0.0f);
                    }
                    else if (currDiffLinePos <= -0.1f)
                    {
                        mSteer = 0.7f + (mImmediateChangeLine ? 0.3f : 0.0f);
                    }
                }
            }
            else
            {
                float offty = 0.1f;
                if (mWidth > 2.2f)
                {
                    offty = 0.035f;
                }

                if (currDiffLinePos > offty || currDiffLinePos < -offty)
                {
                    mSteer = -currDiffLinePos * offty * 3.0f;
                }

                if (mSteerControlTimer > 10.0f)
                {
                    mSteerControlTimer = 0.0f;

                    mTargetLinePosition = Config.Game.Lines[mTargetLineIndex] + Random.Range(-offty * 4.0f, offty * 4.0f);
                }
            }

            mCurrentLateralSpeed = Mathf.Lerp(mCurrentLateralSpeed, mSteer, dT * 5.0f);
        }
    }

    private bool mCloseToPlayerVehicle = false;
    private bool mCheckOnRoadVal = false;

    private void Move(float dT, bool engaged)
    {
        float mCurrentAccelerationCapDT = 15.0f * dT;

        if (!mHeadToHead && !mExternalBraked)
        {
            mCurrentSpeed = Mathf.Clamp(mCurrentSpeed, mLimitMinSpeed, 100.0f);
        }

        if (engaged)
        {
            mCurrentAccelerationCapDT = mCurrentSpeed * dT;
        }
        else
        {
            if (mBrake > 0.0f)
            {
                if (mCurrentSpeed > 0.0f)
                {
                    mCurrentAcceleration = mBrakeUnflickered * -10.0f;
                }
            }
            else
            {
                mCurrentAcceleration = (mGas - 0.1f) / 1.5f;
            }


            mCurrentAcceleration = mCurrentAcceleration / Time.timeScale;

            mCurrentAccelerationCapDT = mCurrentSpeed * dT + mCurrentAcceleration * dT * dT * 0.5f;
            mCurrentSpeed = mCurrentSpeed + mCurrentAcceleration * dT;
        }

        float latMov = mCurrentLateralSpeed * dT;

        mCurrentVelocity = this.transform.TransformVector(new Vector3(mCurrentLateralSpeed, 0.0f, mCurrentSpeed));
        if (IsInverse)
        {
            this.transform.position = mCurrentPosition - new Vector3(latMov, 0.0f, mCurrentAccelerationCapDT);
        }
        else
        {
            this.transform.position = mCurrentPosition + new Vector3(latMov, 0.0f, mCurrentAccelerationCapDT);
        }

        float rota = Mathf.Clamp(mCurrentLateralSpeed * 2.0f, -4.5f, 4.5f);

        Quaternion qt = Quaternion.Euler(0.0f, rota, 0.0f);

        RotationTransform.localRotation = Quaternion.Slerp(RotationTransform.localRotation, qt, dT * 2.0f);
    }

    private void UpdateTargetSpeed(float dT)
    {
        mChangeTargetSpeedTimer += dT;
        if (mChangeTargetSpeedTimer > 8.0f)
        {
            mChangeTargetSpeedTimer = 0.0f;
            UpdateTargetSpeedImmediate();
        }
    }

    private void UpdateTargetSpeedImmediate(bool increase = false)
    {
        float val = mMinSpeed;
        if (increase)
        {
            if (mIsInverse)
            {
                val = Random.Range(mCurrentSpeed, mMaxSpeed * 0.7f);
            }
            else
            {
                val = Random.Range(mCurrentSpeed, mMaxSpeed);
            }
        }
        else if (mIsInverse)
        {
            val = Random.Range(mMinSpeed * 0.9f, mMaxSpeed * 0.7f);
        }
        else
        {
            val = Random.Range(mMinSpeed, mMaxSpeed);
        }

        int t = Mathf.FloorToInt(val / 2.0f);

        mTargetSpeed = t * 2;
    }

    private void CloseToPlayerVehicle_()
    {
        bool close = true;

        if (mManager != null)
        {
            if (mMainCameraTransform.position.z < mCurrentPosition.z - mManager.ClosePlayerVehicleFront_)
            {
                close = false;
            }
            else if (mMainCameraTransform.position.z > mCurrentPosition.z + mManager.ClosePlayerVehicleBack_)
            {
                close = false;
            }
        }

        if (close)
        {
            if (!ForwardWheels.gameObject.activeInHierarchy)
            {
                ForwardWheels.gameObject.SetActive(true);
                BackwardWheels.gameObject.SetActive(true);
                ShadowPlane.gameObject.SetActive(true);
                if (OtherWheels != null)
                {
                    foreach (Transform t in OtherWheels)
                    {
                        t.gameObject.SetActive(true);
                    }
                }
            }
        }

        if (!close)
        {
            if (ForwardWheels.gameObject.activeInHierarchy)
            {
                ForwardWheels.gameObject.SetActive(false);
                BackwardWheels.gameObject.SetActive(false);
                ShadowPlane.gameObject.SetActive(false);
                if (OtherWheels != null)
                {
                    foreach (Transform t in OtherWheels)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }
        }

        mCloseToPlayerVehicle = close;
    }

    public bool BehindOfPlayerVehicle()
    {
        if (mManager != null)
        {
            if (mManager.PlayerVehicle.position.z + 2.0f > mCurrentPosition.z)
            {
                return true;
            }
        }
        return false;
    }

    public bool FrontOfPlayerVehicle()
    {
        if (mManager != null)
        {
            if (mManager.PlayerVehicle.position.z - 2.0f < mCurrentPosition.z)
            {
                return true;
            }
        }
        return false;
    }

    bool CheckOnRoad()
    {
        Vector3 fwd = this.transform.TransformDirection(Vector3.down);
        Ray ray = new Ray(mCurrentPosition + new Vector3(0, 1.0f, 0), fwd);

        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 20.0f, Config.Layers.RoadLayerMask))
        {
            if (!RoadManager.RoadsByColliders.ContainsKey(hit.collider))
            {
                if (mCheckOnRoadVal)
                {
                    mCheckOnRoadVal = false;
                    return true;
                }
                return false;
            }

            RoadInfo road = RoadManager.RoadsByColliders[hit.collider];

            if (mCurrentRoad == null)
            {
                if (!road.mVehiclesOnThisByID[mMajorLineIndex].ContainsKey(mID))
                {
                    road.mVehiclesOnThisByID[mMajorLineIndex].Add(mID, mID);
                }
            }
            else
            if (mCurrentRoad != road)
            {
                if (!road.mVehiclesOnThisByID[mMajorLineIndex].ContainsKey(mID))
                {
                    road.mVehiclesOnThisByID[mMajorLineIndex].Add(mID, mID);
                }

                if (mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].ContainsKey(mID))
                {
                    mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].Remove(mID);
                }
            }

            bool notMulti = (!mIsMultiplayer);

            if (notMulti)
            {
                int vlc = Mathf.Clamp(mManager.VehicleCreationCount / 4, 1, mManager.VehicleCreationCount);
                if (mCurrentRoad != null && (mCurrentRoad.mVehiclesOnThisByID[mMajorLineIndex].Count < vlc))
                {
                    mManager.CreateVehicle(mCurrentRoad, vlc, false, mMajorLineIndex + 1, mDt);
                }
            }

            mCurrentRoad = road;

            mCheckOnRoadVal = true;

            return true;
        }
        else
        {
            if (mCheckOnRoadVal)
            {
                mCheckOnRoadVal = false;
                return true;
            }
        }

        return false;
    }

    public void OpenLamps(bool open)
    {
        mBackLightController.OpenLamps(open);
    }

    public bool LampState()
    {
        return mBackLightController.LampState();
    }

    public void Overtake()
    {

    }

    void FrontObsticleData(float maxDistance, float dT)
    {
        int ql = Config.Layers.AIVehicleLayerMask | Config.Layers.PlayerVehicleLayerMask | Config.Layers.OpponentVehicleLayerMask;
        float dist = maxDistance;

        float front_offset = 3.5f;

        float deltaPos = dT * mCurrentSpeed;

        float crspeed = dT * mCurrentLateralSpeed;

        Vector3 fwd = ColliderTransform.TransformDirection(Vector3.forward);
        RaycastHit hit = new RaycastHit();

        if (mCloseToPlayerVehicle)
        {
            Ray ray0 = new Ray(ColliderTransform.TransformPoint(new Vector3(-mWidth / 2.0f + crspeed, -mHeight / 2.0f + 0.4f, mLength / 2.0f - front_offset + deltaPos)), fwd);
            Ray ray1 = new Ray(ColliderTransform.TransformPoint(new Vector3(crspeed, -mHeight / 2.0f + 0.4f, mLength / 2.0f - front_offset + deltaPos)), fwd);
            Ray ray2 = new Ray(ColliderTransform.TransformPoint(new Vector3(mWidth / 2.0f + crspeed, -mHeight / 2.0f + 0.4f, mLength / 2.0f - front_offset + deltaPos)), fwd);
            Debug.DrawRay(ray0.origin, ray0.direction * maxDistance / 3.0f);
            Debug.DrawRay(ray1.origin, ray1.direction * maxDistance);
            Debug.DrawRay(ray2.origin, ray2.direction * maxDistance / 3.0f);


            DRAVATROSingletone<DRAVATROUtils>.Instance.RaycastMulti(new Ray[3] { ray0, ray1, ray2 }, ref hit, new float[3] { maxDistance / 3.0f, maxDistance, maxDistance / 3.0f }, ql);
        }
        else
        {
            Ray ray = new Ray(ColliderTransform.TransformPoint(new Vector3(0.0f, -mHeight / 2.0f + 0.7f, mLength / 2.0f - front_offset + deltaPos)), fwd);
            hit.distance = -1.0f;
            Physics.Raycast(ray, out hit, dist, ql);
            Debug.DrawRay(ray.origin, ray.direction * 20.0f);
        }

        mFrontObsticleDistance = 500.0f;
        mFrontObsticleSpeed = 0.0f;

        if (hit.distance > 0.0f && hit.distance < dist)
        {
            mFrontObsticleDistance = hit.distance - front_offset;

            mFrontAIVehicle = VehicleManager.GetAIVehicleByCollider(hit.collider);
            if (mFrontAIVehicle != null)
            {
                mFrontObsticleSpeed = mFrontAIVehicle.CurrentSpeed;
                if (mFrontAIVehicle.IsInverse && !IsInverse)
                {
                    mFrontObsticleSpeed = -mFrontObsticleSpeed;
                }
            }
            else
            {
                mFrontObsticleSpeed = VehicleManager.GetVehicleSpeedByCollider(hit.collider);
                if (IsInverse)
                {
                    mFrontObsticleSpeed = -mFrontObsticleSpeed;
                }
            }
        }
    }


    float SideObstacleData(bool isRight, bool forLineChange = false)
    {
        float rayOffset = 0.3f;
        float maxDist = 2.5f;

        float rightMult = 1.0f;
        if (isRight)
        {
            rightMult = -1.0f;
        }

        Vector3[] rayVec;

        if (forLineChange)
        {
            rayVec = new Vector3[5] {ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 2.0f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 0.9f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 0.0f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * -0.9f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * -2.0f))};
        }
        else
        {
            maxDist = 0.9f;
            rayVec = new Vector3[5] {ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 0.4f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 0.2f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * 0.0f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * -0.15f)),
				ColliderTransform.TransformDirection(new Vector3(-maxDist * rightMult, 0.0f, maxDist * -0.4f))};
        }

        float[] maxDistArray = new float[5] { rayVec[0].magnitude, rayVec[1].magnitude, rayVec[2].magnitude, rayVec[3].magnitude, rayVec[4].magnitude };

        Ray[] rayArray = new Ray[5] {new Ray(ColliderTransform.TransformPoint(new Vector3((-mWidth / 2.0f + rayOffset)*rightMult, -mHeight / 2.0f + 0.7f, mLength / 2.0f)), rayVec[0]),
                                     new Ray(ColliderTransform.TransformPoint(new Vector3((-mWidth / 2.0f + rayOffset)*rightMult, -mHeight / 2.0f + 0.7f, mLength / 4.0f)), rayVec[1]),
                                     new Ray(ColliderTransform.TransformPoint(new Vector3((-mWidth / 2.0f + rayOffset)*rightMult, -mHeight / 2.0f + 0.7f, 0.0f)), rayVec[2]),
                                     new Ray(ColliderTransform.TransformPoint(new Vector3((-mWidth / 2.0f + rayOffset)*rightMult, -mHeight / 2.0f + 0.7f, -mLength / 4.0f)), rayVec[3]),
                                     new Ray(ColliderTransform.TransformPoint(new Vector3((-mWidth / 2.0f + rayOffset)*rightMult, -mHeight / 2.0f + 0.7f, -mLength / 2.0f)), rayVec[4])};

        Debug.DrawRay(rayArray[0].origin, rayVec[0]);
        Debug.DrawRay(rayArray[1].origin, rayVec[1]);
        Debug.DrawRay(rayArray[2].origin, rayVec[2]);
        Debug.DrawRay(rayArray[3].origin, rayVec[3]);
        Debug.DrawRay(rayArray[4].origin, rayVec[4]);

        RaycastHit hit = new RaycastHit();

        int ql = Config.Layers.AIVehicleLayerMask | Config.Layers.PlayerVehicleLayerMask | Config.Layers.RoadBarrierLayerMask;

        int i = DRAVATROSingletone<DRAVATROUtils>.Instance.RaycastMulti(rayArray, ref hit, maxDistArray, ql);

        if (i >= 0)
        {
            Vector3 backVec = ColliderTransform.InverseTransformDirection(rayVec[i]);
            backVec.Normalize();
            backVec *= hit.distance;

            maxDist = Mathf.Abs(backVec.x) - rayOffset;
        }

        return maxDist;
    }

    public float SetExternalLateralCollision(float aLateralSpeed, float distance, int side, bool engaged = false)
    {
        mExternalLateralCollisionDistance = distance;
        mExternalCollisionResetCount = 3;
        mExternalLateralCollisionSide = side;
        float retVal = 0.0f;
        mLateralCollision = false;
        if (distance < 0.2f + mLateralCollisionStickyConstant)
        {
            if (distance < 0.08)
            {
                mLateralCollisionStickyConstant = 0.05f;
                mLateralCollision = true;
                mCollisionFlashorTimer = mCollisionFlashorTimerStartValue;
            }

            if (!mIsMultiplayer)
            {
                if (side == 1)
                {
                    float sd = SideObstacleData(false);
                    if (sd > 0.15f && aLateralSpeed <= 0.0f)
                    {
                        if (distance < 0.08 + mLateralCollisionStickyConstant)
                        {
                            mCurrentLateralSpeed = aLateralSpeed;
                        }
                    }
                    else
                    {
                        mCurrentLateralSpeed = 0.0f;
                    }

                    retVal = mCurrentLateralSpeed;
                }
                else if (side == -1)
                {
                    float sd = SideObstacleData(true);

                    if (sd > 0.15f && aLateralSpeed >= 0.0f)
                    {
                        if (distance < 0.08 + mLateralCollisionStickyConstant)
                        {
                            mCurrentLateralSpeed = aLateralSpeed;
                        }
                    }
                    else
                    {
                        mCurrentLateralSpeed = 0.0f;
                    }

                    retVal = mCurrentLateralSpeed;
                }
            }
        }

        return retVal;
    }

    public float SetExternalBackCollision(float aSpeed)
    {
        float retVal = mCurrentSpeed;

        if (!mIsMultiplayer)
        {
            mCurrentSpeed = aSpeed;
            mBackCollisiion = true;

            mBackCollisionTimer = 1.2f;
        }

        mCollisionFlashorTimer = mCollisionFlashorTimerStartValue;

        mBackLightController.SetFlashor(true);

        return retVal;
    }

    public void SetEngagedByMode(float aSpeed, IVehicleInterface aVehicle)
    {
        if (!mIsMultiplayer)
        {
            if (aSpeed >= mCurrentSpeed - 0.3f)
            {
                mCurrentSpeed = aSpeed;
            }

            mEngagedByMode = true;
            mEngagedByVehicle = aVehicle;
            mEnagagedByModeCancelCount = 20;
        }
    }

    public void SetExtrenalBrake()
    {
        mExternalBraked = true;
        mExternalBrakedResetTime = 2.5f;
    }

    public void ForceChangeLine()
    {
        if (!mChangingLine)
        {
            mForceChangeLine = true;
        }

        UpdateTargetSpeedImmediate(true);
    }

    public float GetRotationAngle()
    {
        if (RotationTransform != null)
        {
            return RotationTransform.localRotation.eulerAngles.y;
        }

        return 0.0f;
    }

    public float GetEngagedByFriction()
    {
        if (mEngagedMode)
        {
            return mFrontAIVehicle.GetEngagedByFriction() + 8.0f;
        }

        return 8.0f;
    }

    public float GetEngagedByMass()
    {
        if (mEngagedMode)
        {
            return mFrontAIVehicle.GetEngagedByMass() + Mass;
        }

        return Mass;
    }

    float getFwdDistance()
    {
        Vector3 fwd = this.transform.TransformDirection(Vector3.forward);
        Vector3 upp = mCurrentPosition + new Vector3(0.0f, 0.5f, 0.0f);
        Ray ray = new Ray(upp, fwd);

        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, mCurrentSpeed * 0.5f, Config.Layers.AIVehicleLayerMask))
        {
            return hit.distance;
        }
        else
        {
            return -1.0f;
        }
    }

    Vector3 getPathDirection()
    {
        return this.transform.TransformDirection(Vector3.forward);
    }

    private void UpdateWheelTransforms(float dT)
    {
        if(mCloseToPlayerVehicle)
        {
            mFrontWheelRotation += mCurrentSpeed * 50.0f * dT;
            Quaternion qt = Quaternion.Euler(mFrontWheelRotation, 0.0f, 0.0f);
            ForwardWheels.transform.localRotation = qt;
            BackwardWheels.transform.localRotation = qt;

            if(OtherWheels != null)
            {
                foreach(Transform t in OtherWheels)
                {
                    t.transform.localRotation = qt;
                }
            }
        }
    }
}
