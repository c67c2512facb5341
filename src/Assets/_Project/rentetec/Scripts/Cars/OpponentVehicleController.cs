/*
 * Moves and presents a remote opponent car whose position comes from an RtmPlayerSync on the same
 * object. Awake collects sibling components and hands itself to the exhaust adjuster, and Start
 * measures the collider and reads the sound and time-of-day settings. Until StartSync is called,
 * Update pushes the car forward at its current speed and tracks how far the synced position lies
 * ahead of it; StartSync then passes that offset to the sync component. Callers drive speed,
 * lights, horn, nitro, exhaust and explosion through the public setters. Pausing stops movement
 * and wheel simulation but not distance tracking.
 */
using UnityEngine;

public class OpponentVehicleController : MonoBehaviour
{
    public Transform LateralRotationPoint;
    public Transform LongitudalRotationPoint;
    public Transform SteeringRotationPoint;
 
    public ExhaustFireParticleAdjuster Exhaust;

    public Transform RightParticles;
    public Transform LeftParticles;
    
    public Transform ExplostionTransform;
    public AudioSource HornaSound;
	public float HornaSoundVolume = 1f;

    public BoxCollider MainCollider;
    public MeshRenderer[] BodyRenderers;
    public MeshRenderer[] RimRenderers;
    public UILabel[] Plates;
    
    private WheelController mWheelController;
    private PlayerVehicleLightController mLightController;
    private PlayerVehiclePartEnabler mPartEnabler;

    private RtmPlayerSync mPlayerSync;
    
    private Transform mThisTransform;
    private float mSyncPositionOffset;

    private float mCurrentSpeedMs;
    private float mCurrentLateralSpeedMs;
    
    private float mDistanceMeters;
    private float mStartRaceDistanceMeters;

    private bool mRaceStarted;
    private bool mPausedState;
    
	private float mExplosionStartOffset;
	  
    private float mWidth;
    private float mLength;
    private float mHeight;

    private float mSoundEffectVolume = 0f;

    private static class Conf
    {
        /// <summary>
        /// Awake uses this as the car's initial speed.
        /// </summary>
        public static float MinSpeedMs = 11.111f;
        public static float AwakeSpeedMS = 17f;
    }
    
    void Awake()
    {
        mSyncPositionOffset = 0f;
        mThisTransform = transform;
        mRaceStarted = false;

        mPlayerSync = GetComponent<RtmPlayerSync>();
        
        mCurrentSpeedMs = Conf.MinSpeedMs;
        mCurrentLateralSpeedMs = 0f;
        mStartRaceDistanceMeters = 0f;
      
        mPartEnabler = GetComponent<PlayerVehiclePartEnabler>();
        
        mLightController = GetComponent<PlayerVehicleLightController>();
		mLightController.IsOpponent = true;
        mLightController.ChangeLayersForOpponent();

        Exhaust = GetComponentInChildren<ExhaustFireParticleAdjuster>();
		Exhaust.InitOpponent (this);

        mWheelController = GetComponent<WheelController>();
        mWheelController.SetRadius(0.36f);
    }

	void Start ()
	{
        // Each collider size is multiplied by the local scale of the collider's own transform;
        // parent scales are not applied.
        mWidth = MainCollider.size.x * MainCollider.transform.localScale.x;
        mLength = MainCollider.size.z * MainCollider.transform.localScale.z;
        mHeight = MainCollider.size.y * MainCollider.transform.localScale.y;

        if (ExplostionTransform != null)
        {
            if (ExplostionTransform.gameObject.activeInHierarchy)
            {
                ExplostionTransform.gameObject.SetActive(false);
            }

            // Kept so that SetExplosion can place the explosion relative to its authored z every
            // time it is shown.
            mExplosionStartOffset = ExplostionTransform.localPosition.z;
        }

        mLightController.SetLights(NeedToOpenLamps());

		// Below 0.05 the horn is dropped, so SetSelector skips all horn work; otherwise this level
		// scales the horn volume.
		if (DRAVATROSingletone<PlayerData>.Instance.SoundLevel < 0.05f)
		{
			HornaSound = null;
		}
		else
		{
			mSoundEffectVolume = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;
		}
    }

    public void StartSync()
    {
		mPausedState = false;
        mRaceStarted = true;
        mPlayerSync.StartSync(mSyncPositionOffset);
        // Only the first call records the start z, so later calls keep measuring distance from the
        // first start.
        if (mStartRaceDistanceMeters == 0f)
        {
            mStartRaceDistanceMeters = mThisTransform.position.z;
        }
    }

	public void SetMultiplayerExterriorEnabled (bool enabled)
	{
		mPartEnabler.SetMultiplayerExterriorEnabled (enabled);
	}

    public void PauseRace()
    {
        mPausedState = true;
    }

    public void StartRace()
    {
      mPausedState = false;
    }
    
    private bool NeedToOpenLamps()
    {
        bool result = !(DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMORNING);
        return result;
    }

	void Update ()
	{
        // Distance is updated before the pause check, so GetDistanceMeters stays current while
        // paused.
        mDistanceMeters = mThisTransform.position.z - mStartRaceDistanceMeters;

		if (mPausedState)
		{
			return;
		}

        if (! mRaceStarted)
        {
            var dT = Time.deltaTime;
            StartupMove(dT);
        }

        mWheelController.Simulate (Time.deltaTime, mCurrentSpeedMs, 
             0f, false );
	}

    
    void StartupMove(float dT)
    {
        var delta = mCurrentSpeedMs * dT;

        // With a maximum step of 100, the full delta is applied unless it exceeds 100 units in one
        // frame.
        mThisTransform.localPosition = Vector3.MoveTowards(
            transform.position,
            transform.position + new Vector3(0f, 0f, delta),
            100f);

        var offset = mPlayerSync.SmoothetPosition.z - mThisTransform.localPosition.z;
		if (mSyncPositionOffset == 0f)
		{
			mSyncPositionOffset = offset;
		}
		else{
			// Blends 20% new with 80% old: an old offset of 10 and a new one of 5 give (10 + 80) /
			// 10 = 9. While the stored offset is still zero, the raw value is taken.
			mSyncPositionOffset = (offset * 2f + mSyncPositionOffset * 8f) / 10f;
		}
    }

	public void UseNitro (bool aUse)
	{
		Exhaust.UseNitroOpponent (aUse);
	}

	public void SetLamp (bool aEnabled)
	{
		if (mLightController != null)
		{
			mLightController.SetLights (aEnabled);
		}
	}

	public void SetBrakeLights (bool aEnabled)
	{
		if (mLightController != null)
		{
			mLightController.SetBrakeLights (aEnabled);
		}
	}

	public void SetSelector (bool aEnabled)
	{
		if (mLightController != null)
		{
			mLightController.SetSelector (aEnabled);
		}
		
		if (aEnabled) //включение сигнала
		{
			if (HornaSound != null)
			{
				if (HornaSound.isPlaying)
				{
					// The volume is refreshed only while the horn is already playing; a fresh Play
					// starts at whatever volume it last had.
					float volume = HornaSoundVolume * mSoundEffectVolume * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel ();
					HornaSound.volume = volume;
				}
				if (! HornaSound.isPlaying)
				{
					HornaSound.Play();
				}
			}
		}
		else //выключение сигнала
		{
			if (HornaSound != null)
			{
				HornaSound.volume = 0f;
				HornaSound.Stop();
			}
		}
	}

	public void SetExhaust (bool aEnabled)
	{
		Exhaust.SetExhaustOpponent (aEnabled);
	}

    public void SetExplosion(bool aEnabled)
    {
        if (ExplostionTransform != null)
        {
            if (aEnabled)
            {
                if (! ExplostionTransform.gameObject.activeInHierarchy)
                {
					// Places the explosion further forward at higher speed: at 20 m/s it sits 20 *
					// 0.12 - 0.3 = 2.1 units ahead of its stored z. It is placed only when it
					// becomes visible, so a call while it is already shown leaves it where it is.
					ExplostionTransform.localPosition = new Vector3 (
						ExplostionTransform.localPosition.x, 
						ExplostionTransform.localPosition.y, 
						mExplosionStartOffset + mCurrentSpeedMs * 0.12f - 0.3f);
					
                    ExplostionTransform.gameObject.SetActive(true);
                }                 
            }
            else
            {
                ExplostionTransform.gameObject.SetActive(false);
            }
        }
    }

    public float GetNitroLevel ()
	{
		// Reports only a full or an empty tank, because the sync component exposes nitro as a
		// flag.
		return mPlayerSync.HasNitro ? 100 : 0;
	}

    public float GetSpeedMs ()
    {
        return mCurrentSpeedMs;
    }

    public void SetSpeedMs (float val)
    {
        mCurrentSpeedMs = val;
    }
    
	public float GetLateralSpeedMs ()
	{
		return mCurrentLateralSpeedMs;
	}

	public void SetLateralSpeedMs (float val)
	{
		mCurrentLateralSpeedMs = val;
	}
    
    public int GetDistanceMeters ()
    {
        // The cast truncates toward zero, so 12.9 m gives 12 and -0.5 m gives 0.
        return (int) mDistanceMeters;
    }

    public Transform GetTransform ()
    {
        return mThisTransform;
    }

    public float GetRotationAngle ()
    {
        if (SteeringRotationPoint != null)
        {
            return SteeringRotationPoint.localRotation.eulerAngles.y;
        }

        return 0f;
    }

    public string Plate 
	{
        set
        {
            foreach (var plate in Plates)
            {
                plate.text = value;
            }
        }
    }
    
    public Color RimColor
    {
        set {
            // Colors apply only when at least four rim renderers are assigned; with fewer, nothing
            // changes. Writing through material gives each renderer its own material instance.
            if (RimRenderers != null && RimRenderers.Length >= 4)
            {
                foreach (var rim in RimRenderers)
                {
                    rim.material.color = value;
                }
            }
        }
    }
    
    public Color BodyColor
    {
        set {
            // With no body renderers assigned, the color is ignored.
            if (BodyRenderers != null && BodyRenderers.Length >= 1)
            {
              foreach (var body in BodyRenderers)
              {
                  body.material.color = value;
              }
            }
        }
    }
    
    public float Width
    {
        get
        {
            return mWidth;
        }
    }
    
    public float Height
    {
        get
        {
            return mHeight;
        }
    }
}
