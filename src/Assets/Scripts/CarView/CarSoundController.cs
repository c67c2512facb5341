/*
 * Drives a car's looping and one-shot audio from its CarController. Awake silences every source
 * and reads the player's sound level. Init subscribes to the controller's gear-shift, turbo and
 * cone-hit events and configures the sources, and each Tick reads the speed and then updates
 * engine and wheel sounds. Wheel data arrives between ticks: the four per-wheel callbacks add each
 * wheel's ground, slip and rpm into per-surface accumulators, and HandleWheelSound turns those
 * totals into volumes and then zeroes them. Each volume is a per-sound setting times a category
 * level times the shared effect level, and nothing is started while the enabled flag is false.
 */
using UnityEngine;

public class CarSoundController : MonoBehaviour
{
    [Tooltip("If 'Skip Init Sound' is disabled, Car Controller will be (or not) turned off before the 'Init Sound' method is called, depending on 'InitAlways' value.")]
    [SerializeField]
    public bool InitAlways = false;
	
    [Tooltip("Sound of all car engine sources.")]
    public float EngineSoundLevel;

    [Tooltip("Sound of all wheel tires, wheel skids and bumps.")]
    public float WheelSoundLevel;

    [Tooltip("Sound of crashes and collisions.")]
    public float OtherSoundLevel;

    [Space(10)]
    [Tooltip("Always play engine throttle sound loop.")]
    public AudioSource EngineThrottleSource;
    /// <summary>
    /// Throttle, low and high RPM pitch and volume pairs are mapped linearly across the
    /// controller's MinEngineRPM to MaxEngineRPM span in HandleEngineSound.
    /// </summary>
    public float EngineThrottleMaxPitch;
    public float EngineThrottleMinPitch;
    public float EngineThrottleMaxVol;
    public float EngineThrottleMinVol;

    [Space(10)]
    [Tooltip("Engine sound for low rpm.")]
    public AudioSource EngineLowRPMSource;
    public float EngineLowRPMMaxPitch;
    public float EngineLowRPMMinPitch;
    public float EngineLowRPMMaxVol;
    public float EngineLowRPMMinVol;

    [Space(10)]
    [Tooltip("Engine sound for high rpm, usually has backfire.")]
    public AudioSource EngineHighRPMSource;
    public float EngineHighRPMMaxPitch;
    public float EngineHighRPMMinPitch;
    public float EngineHighRPMMaxVol;
    public float EngineHighRPMMinVol;

    [Space(10)]
    [Tooltip("Gear shift.")]
    public AudioSource GearShiftSource;
    public float GearShiftPitch;
    public float GearShiftVol;

    [Space(10)]
    [Tooltip("Decompress turbo.")]
    public AudioSource TurboDischargeSource;
    public float TurboDischargePitch;
    public float TurboDischargeVol;

    [Space(10)]
    [Tooltip("The tyres are on a gravel loop.")]
    public AudioSource GravelSource;
    public float GravelVol;

    [Space(5)]
    [Tooltip("The tyres are on an asphalt loop.")]
    public AudioSource AsphaltSource;
    public float AsphaltVol;
    
    [Space(5)]
    [Tooltip("The tyres are on a grass loop.")]
    public AudioSource GrassSource;
    public float GrassVol;

    [Space(10)]
    [Tooltip("Skids when cornering at low speeds, when vehicle is drifting.")]
    public AudioSource SkidAsphaltSource;
    public float SkidAsphaltVol;

    [Space(5)]
    public AudioSource SkidGravelSource;
    public float SkidGravelVol;

    [Space(10)]
    [Tooltip("Collisions with vehicles, obstacles.")]
    public AudioSource Crash1Source;
    public float Crash1Vol;

    [Space(5)]
    public AudioSource Crash2Source;
    public float Crash2Vol;

    [Tooltip("Plays when traffic cone was hit.")]
    public AudioSource Crash3Source;
    public float Crash3Vol;

    [Space(10)]
    [Tooltip("Transmition sound at high speed.")]
    public AudioSource TransmissionSource;
    /// <summary>
    /// Speeds are compared with the absolute vehicle speed from Tick, so reversing counts the same
    /// as driving forward.
    /// </summary>
    public float TransmissionMaxSpeed;
    public float TransmissionMinSpeed;
    public float TransmissionMaxVol;
    public float TransmissionMinVol;
    public float TransmissionMaxPitch;
    public float TransmissionMinPitch;

    CarController mCarController;
    /// <summary>
    /// Absolute speed refreshed at the start of every Tick; both handlers read it.
    /// </summary>
    float mVehicleSPeedKMH;
    bool mVehicleSoundEnabled;
    /// <summary>
    /// Shared multiplier under all three category levels, taken from PlayerData in Awake.
    /// </summary>
    float mSoundEffectLevel;

    /// <summary>
    /// Sums collected by AddWheelSoundStates and reset at the end of HandleWheelSound. Each wheel
    /// on a surface adds 0.25 to its coefficient, so four wheels give 1.0, while slips are added up
    /// rather than averaged.
    /// </summary>
    float mAsphaltRPM;
    float mAsphaltSlip;
    float mGrvelRPM;
    float mGavelSlip;
    float mGrassRPM;
    float mGrassSlip;
    float mAsphatCoeff;
    float mGravelCoeff;
    float mGrassCoeff;


    /// <summary>
    /// Only affects volumes computed after this call; playing sources keep their volume until the
    /// next Tick or event recalculates it.
    /// </summary>
    public void SetSoundEffectLevel( float val )
    {
        mSoundEffectLevel = val;
    }

    /// <summary>
    /// Disabling stops every source at once, which needs all sources except EngineThrottleSource
    /// assigned. Enabling only sets the flag, and sound resumes when the next Tick or event calls
    /// Play.
    /// </summary>
    public void SetEnableState( bool enable )
    {
        mVehicleSoundEnabled = enable;
        if ( !enable )
        {
            EngineHighRPMSource.Stop();
            EngineLowRPMSource.Stop();
            if ( EngineThrottleSource != null )
            {
                EngineThrottleSource.Stop();
            }

            TransmissionSource.Stop();
            SkidGravelSource.Stop();
            SkidAsphaltSource.Stop();

            Crash1Source.Stop();
            Crash2Source.Stop();
            Crash3Source.Stop();
            GravelSource.Stop();
            AsphaltSource.Stop();
            GrassSource.Stop();

            TurboDischargeSource.Stop();
            GearShiftSource.Stop();
        }
    }

    /// <summary>
    /// Each level getter multiplies the shared level by one category setting, e.g. 0.8 × 0.5 = 0.4.
    /// </summary>
    private float GetEngineSoundLevel()
    {
        return mSoundEffectLevel * EngineSoundLevel;
    }

    private float GetWheelSoundLevel()
    {
        return mSoundEffectLevel * WheelSoundLevel;
    }

    private float GetOtherSoundLevel()
    {
        return mSoundEffectLevel * OtherSoundLevel;
    }

    void Awake()
    {
        // Starting disabled means the car stays silent until something calls SetEnableState(true).
        SetEnableState(false);

        SetSoundEffectLevel( DRAVATROSingletone<PlayerData>.Instance.SoundLevel );
    }

    public void Init()
    {
        // Init must run before Tick, which dereferences mCarController. Calling Init again adds
        // the handlers a second time, so each event would then play its sound twice.
        mCarController = GetComponent<CarController>();
        mCarController.OnShiftGear += OnShiftGearSound;
        mCarController.OnTurboDischargedEvent += OnTurboDischargedSound;
        mCarController.OnConeHitEvent += OnConeHitSound;

        InitSound();
    }

    public void Tick( float dt )
    {
        // Speed is read first because both handlers below depend on it.
        mVehicleSPeedKMH = Mathf.Abs( mCarController.GetSpeed() );
        HandleEngineSound();
        HandleWheelSound( dt );
    }

    void InitSound()
    {
        // The one-shot sources get their base volume and pitch here; the event handlers overwrite
        // the volume each time they play.
        GearShiftSource.volume = GearShiftVol;
        GearShiftSource.pitch = GearShiftPitch;
        TurboDischargeSource.volume = TurboDischargeVol;
        TurboDischargeSource.pitch = TurboDischargePitch;

        EngineHighRPMSource.loop = true;
        EngineLowRPMSource.loop = true;

        if ( EngineThrottleSource != null )
        {
            EngineThrottleSource.loop = true;
        }
    }

    void HandleWheelSound(float dt)
    {
        // Returning early also skips the reset at the end, so wheel sums keep growing while sound
        // is disabled.
        if ( !mVehicleSoundEnabled ) return;

        // Update Asphalt

        if ( mAsphatCoeff != 0f && mVehicleSPeedKMH > 2f )
        {
            // Surface volume rises with wheel count and speed, e.g. four wheels at 100 km/h give
            // 0.25 + 0.25 + 0.4 = 0.9 before the level and AsphaltVol scaling. Below 2 km/h the
            // loop stops.
            float vol = ( 0.25f + mAsphatCoeff * 0.25f + mVehicleSPeedKMH / 250f );
            vol *= GetWheelSoundLevel() * AsphaltVol;
            AsphaltSource.volume = vol;
            if ( !AsphaltSource.isPlaying )
            {
                AsphaltSource.Play();
            }
        }
        else if ( AsphaltSource.isPlaying )
        {
            AsphaltSource.Stop();
        }

        // Update Gravel

        if ( mGravelCoeff != 0f && mVehicleSPeedKMH > 2f )
        {
            float vol = ( 0.25f + mGravelCoeff * 0.25f + mVehicleSPeedKMH / 250f );
            vol *= GetWheelSoundLevel() * GravelVol;
            GravelSource.volume = vol;
            if ( !GravelSource.isPlaying )
            {
                GravelSource.Play();
            }
        }
        else if ( GravelSource.isPlaying )
        {
            GravelSource.Stop();
        }

        // Update Grass

        if ( mGrassCoeff != 0f && mVehicleSPeedKMH > 2f )
        {
            // Grass divides speed by 400, so at 100 km/h speed adds only 0.25 instead of 0.4.
            float vol = (0.25f + mGrassCoeff * 0.25f + mVehicleSPeedKMH/400f );
            vol *= GetWheelSoundLevel() * GrassVol;
            GrassSource.volume = vol;
            if ( !GrassSource.isPlaying )
            {
                GrassSource.Play();
            }
        }
        else if ( GrassSource.isPlaying )
        {
            GrassSource.Stop();
        }

        // Update skids

        if ( mAsphaltSlip > 25f )
        {
            // Threshold and volume use the slip summed over all asphalt wheels; a total of 30
            // gives (30 − 25) / 5 = 1 times the levels.
            SkidAsphaltSource.volume = GetWheelSoundLevel() * SkidAsphaltVol * (mAsphaltSlip - 25f) / 5f;
            if ( !SkidAsphaltSource.isPlaying )
            {
                SkidAsphaltSource.Play();
            }
        }
        else if ( SkidAsphaltSource.isPlaying )
        {
            SkidAsphaltSource.Stop();
        }

        // Gravel and grass share one skid source, and grass slip wins when it is over the
        // threshold.
        if ( mGavelSlip > 25f || mGrassSlip > 25f )
        {
            float slip = mGavelSlip;
            if ( mGrassSlip > 25f )
            {
                slip = mGrassSlip;
            }

            // A summed slip of 70 gives (70 − 25) / 45 = 1 times the wheel level and
            // SkidGravelVol.
            float newVol = GetWheelSoundLevel() * SkidGravelVol * (slip - 25f) / 45f;
            if ( newVol > SkidGravelSource.volume )
            {
            }
            else
            {
                SkidGravelSource.volume = newVol;
            }
            SkidGravelSource.volume = Mathf.Lerp( SkidGravelSource.volume, newVol, dt );
            SkidGravelSource.volume = newVol;
            if ( !SkidGravelSource.isPlaying )
            {
                SkidGravelSource.Play();
            }
        }
        else
        {
            if ( SkidGravelSource.isPlaying )
            {
                SkidGravelSource.Stop();
            }
            // After stopping, the stored volume keeps easing toward zero by 0.5 × dt of the gap
            // per tick.
            SkidGravelSource.volume = Mathf.Lerp( SkidGravelSource.volume, 0f, 0.5f * dt );
        }

        // Clearing here makes each tick use only the wheel reports received since the previous
        // tick.
        mAsphaltRPM = 0f;
        mAsphaltSlip = 0f;
        mGrvelRPM = 0f;
        mGavelSlip = 0f;
        mGrassRPM = 0f;
        mGrassSlip = 0f;
        mAsphatCoeff = 0f;
        mGravelCoeff = 0f;
        mGrassCoeff = 0f;
    }

    /// <summary>
    /// The four wheel entry points behave the same; which wheel reported does not change the
    /// result.
    /// </summary>
    public void FLWhelSound( int groudnID, float slip, float rpm )
    {
        AddWheelSoundStates( groudnID, slip, rpm );
    }

    public void RLWhelSound( int groudnID, float slip, float rpm )
    {
        AddWheelSoundStates( groudnID, slip, rpm );
    }

    public void FRWhelSound( int groudnID, float slip, float rpm )
    {
        AddWheelSoundStates( groudnID, slip, rpm );
    }

    public void RRWhelSound( int groudnID, float slip, float rpm )
    {
        AddWheelSoundStates( groudnID, slip, rpm );
    }

    private void AddWheelSoundStates( int groudnID, float slip, float rpm )
    {
        // Ground IDs other than 23, 24 and 25 add nothing, so a wheel on any other ground is not
        // counted for any surface.
        if ( groudnID == 23 )
        {
            mGravelCoeff += 0.25f;
            mGrvelRPM += rpm;
            mGavelSlip += slip;
        }
        else if ( groudnID == 24 )
        {
            mAsphatCoeff += 0.25f;
            mAsphaltRPM += rpm;
            mAsphaltSlip += slip;
        }
        else if ( groudnID == 25 )
        {
            mGrassCoeff += 0.25f;
            mGrassRPM += rpm;
            mGrassSlip += slip;
        }
    }

    void HandleEngineSound()
    {
        if ( !mVehicleSoundEnabled ) return;

        // MaxEngineRPM must differ from MinEngineRPM, since every mapping below divides by this
        // span.
        float deltaRPM = mCarController.MaxEngineRPM - mCarController.MinEngineRPM;
        float CurRPM = mCarController.GetRPM();

        float highRpmDeltaPitch = EngineHighRPMMaxPitch - EngineHighRPMMinPitch;
        float lowRpmDeltaPitch = EngineLowRPMMaxPitch - EngineLowRPMMinPitch;

        // Example: min 1000, max 7000 and current 4000 RPM is halfway, so pitch = min pitch + 0.5
        // × (max − min pitch).
        EngineHighRPMSource.pitch = EngineHighRPMMinPitch + (CurRPM - mCarController.MinEngineRPM) * highRpmDeltaPitch / deltaRPM;
        EngineLowRPMSource.pitch = EngineLowRPMMinPitch + (CurRPM - mCarController.MinEngineRPM) * lowRpmDeltaPitch / deltaRPM;

        float highRpmDeltaVol = EngineHighRPMMaxVol - EngineHighRPMMinVol;
        float lowRpmDeltaVol = EngineLowRPMMaxVol - EngineLowRPMMinVol;

        EngineHighRPMSource.volume = EngineHighRPMMinVol + (CurRPM - mCarController.MinEngineRPM) * highRpmDeltaVol / deltaRPM;
        // Low-RPM volume is mapped the other way, falling from max volume at idle toward min
        // volume at top RPM while the high-RPM loop rises.
        EngineLowRPMSource.volume = EngineLowRPMMaxVol - (CurRPM - mCarController.MinEngineRPM) * lowRpmDeltaVol / deltaRPM;

        if ( EngineThrottleSource != null )
        {
            float thrDeltaPitch = EngineThrottleMaxPitch - EngineThrottleMinPitch;
            float thrDeltaVol = EngineThrottleMaxVol - EngineThrottleMinVol;
            EngineThrottleSource.pitch = EngineThrottleMinPitch + (CurRPM - mCarController.MinEngineRPM) * thrDeltaPitch / deltaRPM;
            EngineThrottleSource.volume = EngineThrottleMinVol + (CurRPM - mCarController.MinEngineRPM) * thrDeltaVol / deltaRPM;
            // Scaling by throttle input makes this loop silent when no throttle is applied, though
            // it keeps playing.
            EngineThrottleSource.volume *= GetEngineSoundLevel() * mCarController.GetThrottleInput();
            if ( !EngineThrottleSource.isPlaying )
            {
                EngineThrottleSource.Play();
            }
        }

        EngineHighRPMSource.volume *= GetEngineSoundLevel();
        EngineLowRPMSource.volume *= GetEngineSoundLevel();

        float transmitionDeltaSpeed = TransmissionMaxSpeed - TransmissionMinSpeed;
        float transmitionDeltaVol = TransmissionMaxVol - TransmissionMinVol;
        float transmitionDeltaPitch = TransmissionMaxPitch - TransmissionMinPitch;

        // Above the range volume is fixed at maximum and pitch keeps rising by 0.001 per km/h,
        // e.g. 20 km/h over adds 0.02.
        if ( mVehicleSPeedKMH > TransmissionMaxSpeed )
        {
            TransmissionSource.volume = TransmissionMaxVol;
            TransmissionSource.pitch = TransmissionMaxPitch + (mVehicleSPeedKMH - TransmissionMaxSpeed)*0.001f;
        }
        else if ( mVehicleSPeedKMH > TransmissionMinSpeed )
        {
            // Inside the range both values are interpolated, e.g. range 40 to 120 at 80 km/h is
            // halfway between min and max.
            TransmissionSource.volume = (mVehicleSPeedKMH - TransmissionMinSpeed) * transmitionDeltaVol / transmitionDeltaSpeed + TransmissionMinVol;
            TransmissionSource.pitch = (mVehicleSPeedKMH - TransmissionMinSpeed) * transmitionDeltaPitch / transmitionDeltaSpeed + TransmissionMinPitch;
        }
        else
        {
            // Below the minimum speed the source keeps playing but at zero volume and pitch.
            TransmissionSource.volume = 0f;
            TransmissionSource.pitch = 0f;
        }

        TransmissionSource.volume *= GetEngineSoundLevel();

        // Each loop is started only if it is not already playing, so calling this every tick does
        // not restart the clip.
        if ( !TransmissionSource.isPlaying )
        {
            TransmissionSource.Play();
        }

        if ( !EngineHighRPMSource.isPlaying )
        {
            EngineHighRPMSource.Play();
        }

        if ( !EngineLowRPMSource.isPlaying )
        {
            EngineLowRPMSource.Play();
        }
    }

    // Shift Delegate
    void OnShiftGearSound(int gear)
    {
        if ( mVehicleSoundEnabled )
        {
            GearShiftSource.volume = GetEngineSoundLevel() * GearShiftVol;
            // PlayOneShot lets quick successive shifts overlap instead of cutting each other off;
            // its loudness follows the source volume set just before.
            GearShiftSource.PlayOneShot( GearShiftSource.clip );
        }
    }

    // Turbo Delegate
    void OnTurboDischargedSound( float val )
    {
        if ( mVehicleSoundEnabled )
        {
            TurboDischargeSource.volume = GetEngineSoundLevel() * TurboDischargeVol;
            // The discharge sound starts 0.15 s after the event; a new event before then restarts
            // the delay.
            TurboDischargeSource.PlayDelayed( 0.15f );
        }
    }

    // Collider Delegate
    void OnCollisionSound( float val )
    {
        if ( mVehicleSoundEnabled )
        {
            // Impacts above 350 use Crash1 scaled by val / 1000, e.g. 500 gives 0.5 before
            // clamping to 0.9. Lighter ones use Crash2 scaled by val / 400 + 0.35, e.g. 200 gives
            // 0.85.
            if ( val > 350f )
            {
                float vol = GetEngineSoundLevel() * Crash1Vol * val / 1000;
                Crash1Source.volume = Mathf.Clamp( vol, 0f, 0.9f );
                Crash1Source.Play();
            }
            else
            {
                float vol = GetEngineSoundLevel() * Crash2Vol * (val / 400 + 0.35f);
                Crash2Source.volume = Mathf.Clamp( vol, 0f, 0.95f );
                Crash2Source.Play();
            }
        }
    }

    void OnConeHitSound()
    {
        if ( mVehicleSoundEnabled )
        {
            // The cone sound is the only one here scaled by the "other" level rather than the
            // engine level.
            Crash3Source.volume = GetOtherSoundLevel() * Crash3Vol;
            Crash3Source.Play();
        }
    }
}
