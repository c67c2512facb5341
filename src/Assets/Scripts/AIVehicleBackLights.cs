/*
 * Drives an AI vehicle's lens flares for back, brake, signal and head lamps, plus two head light
 * planes. Public setters and the blinker timers only record switch and lamp states.
 * AdjustBrightness, called through ILensFlareAdjust after Awake registers the component with
 * EnvManager, turns those states into enabled flares whose brightness is scaled by the distance to
 * the main camera. The blinker runs as a chain of 0.6-second DelayedInvoke steps for as long as
 * any signal or the hazard switch is on. Init resets everything on Awake and on each enable,
 * switching back and short lamps on at any time of day except morning.
 */
using UnityEngine;

public class AIVehicleBackLights : MonoBehaviour, ILensFlareAdjust
{
    public AIVehicle AIVehicle;
    public LensFlare[] BackLights;
    public LensFlare[] LeftSignals;
    public LensFlare[] RightSignals; 
    public LensFlare[] HeadLamps;

    public float BrakeLightMultiplier = 2.0F;
    public float LongHeadLampMultiplier = 2.0F;
    public Transform HeadLightPlaneShort;
    public Transform HeadLightPlaneLong;
	
	/// <summary>
	/// Authored brightness of each flare, captured in Awake as the base that the distance
	/// multipliers scale.
	/// </summary>
	float[] mBackLightsInitial;
	float[] mLeftSignalsInitial;
	float[] mRightSignalsInitial;
	float[] mHeadLampsInitial;
	
	float mDistanceMultiplier = 1.0F;
	
	/// <summary>
	/// Lamp states are what AdjustBrightness shows; the switch fields below hold what was
	/// requested. They differ while the blinker is in its dark half.
	/// </summary>
	bool mLeftSignalLampState;
	bool mRightSignalLampState;
	bool mBackLightState;
	bool mBrakeLightState;
	
	bool mFlashorSwitch;
	bool mLeftSignalSwitch;
	bool mRightSignalSwitch;
	bool mShortHeadLightState;
	bool mLongHeadLightState;
	
	/// <summary>
	/// Tracks the last far/near mode, so that AdjustBrightness can force a flare refresh when it
	/// flips.
	/// </summary>
	bool mFarMode = true;
	
	
	DelayedInvoke mOffDelay;
	DelayedInvoke mOnDelay;
	bool mBlinkerState = false;	
	bool mBlinkerOutput = false;
	
	/// <summary>
	/// Off always goes through; on only starts a new blink chain if none is running, so repeated on
	/// requests don't stack timers.
	/// </summary>
	void SetBlinkerState(bool on)
	{	
		if(on == false)
		{
			mBlinkerState = on;
			Blink(on);
		}
		else if(mBlinkerState == false && on == true)
		{
			mBlinkerState = on;
			Blink(on);
		}
    }
	
	/// <summary>
	/// One on-phase: lamps lit for 0.6 s, dark for 0.6 s, then it calls itself again if the blinker
	/// is still on, giving a 1.2 s cycle. Switch changes made mid-cycle take effect at the next
	/// phase.
	/// </summary>
	void Blink(bool on)
	{
		if(on)
		{
			mBlinkerOutput = true;
			LeftSignalLamp((mLeftSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
            RightSignalLamp((mRightSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
			
			mOffDelay = new DelayedInvoke(this, 0.6F, new System.Action(() => 
			{
				mBlinkerOutput = false;
				LeftSignalLamp((mLeftSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
            	RightSignalLamp((mRightSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
				
				mOnDelay = new DelayedInvoke(this, 0.6F, new System.Action(() => 
				{
					if(mBlinkerState)
						Blink(true);
				}));
			}));
		}
		else
		{
			mBlinkerState = false;
			mBlinkerOutput = false;
			LeftSignalLamp((mLeftSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
            RightSignalLamp((mRightSignalSwitch || mFlashorSwitch) && mBlinkerOutput);
		}
	}
	
	bool mPreviousBackLightFlareState;
	/// <summary>
	/// Acts only when the enabled state changes, unless ignoreToggle forces it. The remembered
	/// state updates either way.
	/// </summary>
	void SetBackLightFlares(bool enabled, bool farMode = false, bool ignoreToggle = false)
	{
		if(enabled != mPreviousBackLightFlareState || ignoreToggle)
		{
			for(int i = 0; i < BackLights.Length; i++)
			{
				if(enabled == false)
				{
					BackLights[i].brightness = 0.0F;
				}
				// In far mode only the first two flares of the array light up.
				BackLights[i].enabled = enabled && (farMode == false || i < 2);
			}
		}
		mPreviousBackLightFlareState = enabled;
	}
	
	bool mPreviousHeadLampFlareState;
	void SetHeadLampFlares(bool enabled, bool farMode = false, bool ignoreToggle = false)
	{
		if(enabled != mPreviousHeadLampFlareState || ignoreToggle)
		{
			for(int i = 0; i < HeadLamps.Length; i++)
			{
				if(enabled == false)
				{
					HeadLamps[i].brightness = 0.0F;
				}
				HeadLamps[i].enabled = enabled && (farMode == false || i < 2);
			}
		}
		mPreviousHeadLampFlareState = enabled;
	}
	
	bool mPreviousLeftSignalState;
	void SetLeftSignalFlares(bool enabled, bool ignoreToggle = false)
	{
		if(enabled != mPreviousLeftSignalState || ignoreToggle)
		{
			for(int i = 0; i < LeftSignals.Length; i++)
			{
				if(enabled == false)
				{
					LeftSignals[i].brightness = 0.0F;
				}
				LeftSignals[i].enabled = enabled;
			}
		}
		mPreviousLeftSignalState = enabled;
	}
		
	bool mPreviousRightSignalState;
	void SetRightSignalFlares(bool enabled, bool ignoreToggle = false)
	{
		if(enabled != mPreviousRightSignalState || ignoreToggle)
		{
			for(int i = 0; i < RightSignals.Length; i++)
			{
				if(enabled == false)
				{
					RightSignals[i].brightness = 0.0F;
				}
				RightSignals[i].enabled = enabled;
			}
		}
		mPreviousRightSignalState = enabled;
	}
	
	public void SetFlashor(bool on)
	{
		mFlashorSwitch = on;
        SetBlinkerState(mFlashorSwitch || mLeftSignalSwitch || mRightSignalSwitch);	
	}
	
	/// <summary>
	/// Left and right signals exclude each other; the hazard switch is independent and blinks both
	/// sides.
	/// </summary>
	public void SetLeftSignal(bool on)
	{
		mLeftSignalSwitch = on;
        if (mLeftSignalSwitch) {
            mRightSignalSwitch = false;
        }
        SetBlinkerState(mFlashorSwitch || mLeftSignalSwitch || mRightSignalSwitch);
	}
	
	public void SetRightSignal(bool on)
	{
		mRightSignalSwitch = on;
        if (mRightSignalSwitch) {
            mLeftSignalSwitch = false;
        }
        SetBlinkerState(mFlashorSwitch || mLeftSignalSwitch || mRightSignalSwitch);
	}
	
	void RightSignalLamp(bool on)
	{
		mRightSignalLampState = on;
	}
		
	void LeftSignalLamp(bool on)
	{
		mLeftSignalLampState = on;
	}

    public void SetBackLights(bool on)
    {
		mBackLightState = on;
    }
		
	public void SetBrakeLights(bool on)
    {
		mBrakeLightState = on;
    }
	
	public void SetShortLamps(bool on)
	{		
		mShortHeadLightState = on;
		SetLightPlanes();
	}
	
	public void SetLongLamps(bool on)
	{		
		mLongHeadLightState = on;
		SetLightPlanes();
	}
	
	public void SetLightMeshRenderer(bool on)
	{

	}
	
	/// <summary>
	/// The short plane follows the short lamp state and the long plane follows the long lamp state;
	/// each is skipped if unassigned.
	/// </summary>
	void SetLightPlanes()
	{
		bool highBeamEnabled = true;
		if(HeadLightPlaneLong != null)
			HeadLightPlaneLong.gameObject.SetActive(mLongHeadLightState);
		if(HeadLightPlaneShort != null)
			HeadLightPlaneShort.gameObject.SetActive(mShortHeadLightState == highBeamEnabled);
	}
	
	/// <summary>
	/// Lamps are needed for every time of day except morning.
	/// </summary>
	bool NeedToOpenLamps()
	{
		bool isMorning = DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMORNING;
		return !isMorning;
	}

	void Awake()
    {
		// Brightness is read before Init runs, because Init disables flares and that writes zero
		// brightness.
		mBackLightsInitial = new float[BackLights.Length];
		mLeftSignalsInitial = new float[LeftSignals.Length];
		mRightSignalsInitial = new float[RightSignals.Length];
		mHeadLampsInitial = new float[HeadLamps.Length];
		
		for(int i = 0; i < BackLights.Length; i++)
		{
			mBackLightsInitial[i] = BackLights[i].brightness;
		}
		for(int i = 0; i < LeftSignals.Length; i++)
		{
			mLeftSignalsInitial[i] = LeftSignals[i].brightness;
		}
		for(int i = 0; i < RightSignals.Length; i++)
		{
			mRightSignalsInitial[i] = RightSignals[i].brightness;
		}
		for(int i = 0; i < HeadLamps.Length; i++)
		{
			mHeadLampsInitial[i] = HeadLamps[i].brightness;
		}
		
		Init();
		
		DRAVATROSingleManager<EnvManager>.Instance.Add(this);
    }

    private void OnEnable()
    {
		// Re-running Init here resets lights and blinker each time the object is enabled.
		Init();
		
		AdjustmentEnabled = true;
    }

    private void OnDisable()
    {
		AdjustmentEnabled = false;
    }
	
	void Init()
	{
        mLeftSignalLampState = false;
        mRightSignalLampState = false;
        mBackLightState = false;
        mBrakeLightState = false;
        
		mFlashorSwitch = false;
        mLeftSignalSwitch = false;
        mRightSignalSwitch = false;

		mShortHeadLightState = false;
		mLongHeadLightState = false;
		
		mOffDelay = null;
        mOnDelay = null;
        mBlinkerState = false;	
        mBlinkerOutput = false;
		
		SetLeftSignal(false);
		SetRightSignal(false);
		SetFlashor(false);
		
		LeftSignalLamp(false);
		RightSignalLamp(false);
		SetBrakeLights(false);
		
		SetLongLamps(false);
		
		// Init always assumes far mode and forces the flare states with ignoreToggle, so the first
		// two back and head flares show regardless of earlier remembered states.
		bool openLamps = NeedToOpenLamps();
		mFarMode = true;
		
		SetBackLights(openLamps);
		SetShortLamps(openLamps);
		
		SetBackLightFlares(openLamps, true, true);
		SetHeadLampFlares(openLamps, true, true);
		SetLeftSignalFlares(false, true);
		SetRightSignalFlares(false, true);
	}
	
	public void OpenLamps(bool open)
	{
		// Far mode is used whenever the vehicle is not close to the player.
		bool farMode = !AIVehicle.CloseToPlayerVehicle;
		SetBackLights(open);
		SetShortLamps(open);
			
		SetBackLightFlares(open, farMode, true);
		SetHeadLampFlares(open, farMode, true);
	}
	
	/// <summary>
	/// True only when both back and short head lamps are on.
	/// </summary>
	public bool LampState()
	{
		return mBackLightState && mShortHeadLightState;
	}
	
    private float CheckDistance()
    {
		// Beyond 50 units of depth only the z difference counts; closer in, the full 3D distance
		// is used.
		Vector3 diff = transform.position - Camera.main.transform.position;
        float distanceToScreen = Mathf.Abs(diff.z);
		if(distanceToScreen < 50.0F)
			distanceToScreen = diff.magnitude;
        float distance = Mathf.Clamp(distanceToScreen, 0.8F, 1000.0F);
        // The two curves nearly meet at 13: far gives 3/13^0.78 ≈ 0.41 and near gives
        // 4.6/13.5^0.78 - 0.2 ≈ 0.40. At the 0.8 clamp it gives ≈ 3.55; at 100 it gives ≈ 0.083.
        if (distance > 13.0F)
        {
            float multiplier = 3.0F / Mathf.Pow(distance, 0.78F);
            return multiplier;
        }
        else
        {
            float multiplier = 4.6F / Mathf.Pow(distance + 0.5F, 0.78F) - 0.2F;
            return multiplier;	
        }
    }
	
	public bool AdjustmentEnabled
    {
        get;
        set;
    }
	
	public void AdjustBrightness()
	{
		if(AdjustmentEnabled == false)
			return;
		float multiplier = CheckDistance();
        mDistanceMultiplier = multiplier;
		bool farMode = !AIVehicle.CloseToPlayerVehicle;
		// A mode flip is passed on as ignoreToggle, so the far-mode flare subset is recomputed
		// even when the enabled state didn't change.
		bool modeChanged = farMode != mFarMode;
		mFarMode = farMode;

        if (mLeftSignalLampState)
        {
			SetLeftSignalFlares(true);
            for(int i = 0; i < LeftSignals.Length; i++)
			{
                LeftSignals[i].brightness = mDistanceMultiplier * mLeftSignalsInitial[i];
			}
        }
        else
        {
            SetLeftSignalFlares(false);
        }
        if (mRightSignalLampState)
        {
			SetRightSignalFlares(true);
            for (int i = 0; i < RightSignals.Length; i++)
			{
                RightSignals[i].brightness = mDistanceMultiplier * mRightSignalsInitial[i];
			}
        }
        else
        {
            SetRightSignalFlares(false);
        }
        float backLightBrightnessReal = 1.0F;
		
		if(mBrakeLightState)
		{
			// The brake multiplier replaces the tail light factor; it is not added on top.
			backLightBrightnessReal = BrakeLightMultiplier;
		}
		
        if (mBackLightState || mBrakeLightState)
        {
			// Back lights are hidden for a vehicle with IsInverse set that is not behind the
			// player.
			if(AIVehicle.IsInverse && !AIVehicle.BehindOfPlayerVehicle())
			{
				SetBackLightFlares(false);
			}
			else
			{
				SetBackLightFlares(true, farMode, modeChanged);
				float mult = 1.0F;
				// Far mode boosts brightness by 1.4. For example, multiplier 0.41 × brake 2.0 ×
				// initial 1.0 × 1.4 gives ≈ 1.15.
				if(farMode)
					mult = 1.4F;
				for (int i = 0; i < BackLights.Length; i++)
					BackLights[i].brightness = mDistanceMultiplier * backLightBrightnessReal * mBackLightsInitial[i] * mult;
			}
			
        }
        else
        {
			SetBackLightFlares(false);
        }
		
		float headLightBrightnessReal = 1.0F;

        if(mLongHeadLightState)
		{
			headLightBrightnessReal = LongHeadLampMultiplier;
		}
		
        if(mShortHeadLightState || mLongHeadLightState)
        {
			// Head lamps are hidden for a vehicle without IsInverse that is ahead of the player.
			if(AIVehicle.IsInverse == false && AIVehicle.FrontOfPlayerVehicle())
            {
                SetHeadLampFlares(false);
            }
            else
			{
				SetHeadLampFlares(true, farMode, modeChanged);
				float mult = 1.0F;
				if(farMode)
					mult = 1.4F;
				for (int i = 0; i < HeadLamps.Length; i++)
				{
					float v = mDistanceMultiplier * headLightBrightnessReal * mHeadLampsInitial[i] * mult;
					// Brightness is rewritten only when the target differs by more than 0.5, so
					// small distance changes leave the current value in place.
					if(Mathf.Abs(v - HeadLamps[i].brightness) > 0.5F)
						HeadLamps[i].brightness = mDistanceMultiplier * headLightBrightnessReal * mHeadLampsInitial[i] * mult;
				}
			}
        }
        else
        {
			SetHeadLampFlares(false);
        }	
	}
}
