using UnityEngine;

/// <summary>
/// Turns throttle, gear and gearbox rpm into wheel torque each step. Gear index 0 is reverse, 1 is
/// neutral, and 2 up to GearRatio.Length - 1 are driving gears.
/// </summary>
public class EngineSimulator : MonoBehaviour {

	public float[] GearRatio;
	public float FinalGearRatio;
	public float GearChangeTime = 0.2f;
	public int FinalGearRatioShortness = 2;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	public float EngineToWheelTorqueLoseRatio = 0.9f;
	public float EngineFriction = 0.2f;
	public float EngineInertia = 0.5f;
	public float[] EngineTorqueCurve;
	public float mNitroLevel = 100.0f;
	public AudioSource GearChangeSound;
	public AudioSource NitrousStartSound;
	public AudioSource NitrousMiddleSound;
	public AudioSource NitrousEndSound;
	public float GearChangeSoundVolume = 1.0f;
	public float NitrousStartSoundVolume = 1.0f;
	public float NitrousMiddleSoundVolume = 1.0f;
	public float NitrousEndSoundVolume = 1.0f;
	private int mCurrentGear = 1;
	private string mCurrentGearStr = "N";
	private PlayerVehicleController.EAutomaticGearMode mAutomaticGearMode = PlayerVehicleController.EAutomaticGearMode.eS;
	private float mOldNitroLevel = 0.0f;
	private float NitroConstant = 1.5f;
	private float mCurrentEngineRPM;
	private float mCurrentEnginePureTorque;
	private float mPreviousEngineRPM;
	private float mEngineDampingTorque;
	private float mEngineProducedTorque;
	private float mEngineEngineRadDiff;
	private float mEngineInertialTorque;
	private float mRpmForInternalUsage;
	private bool mClutchRpmSmooth;
	private bool mClutchEffect;
	public float TorqueCoefficient = 2.0f;
	private float mInputThrottle;
	private float mMotorInput;
	private float mGearboxRpm;
	private bool mGearChange;
	private DRAVATROTimer mHillAndToeTimer = new DRAVATROTimer(0.2f, "hillAndToeTimer", true);
	private bool mAutomaticTransmission;
	private bool mUsingNitro;
	private DRAVATROLerp mGearChangeLerp = new DRAVATROLerp();

	private float mMaxStandartPower;
	private int mMaxStandartPowerRPMIndex;
	private float mMaxStandartTorque;
	public float AdditionalTorque = 0.0f;
	public float AdditionalPower = 0.0f;
	public int EngineCylinderType = 0;
	public int EngineCylinderCount = 8;
	public bool IsTurbo = false;
	public float MaxGaugeRPM = 8000.0f;
	public float RedLineRPM = 7000.0f;
	public string TorqueRPM = string.Empty;
	public string PowerRPM = string.Empty;
	public string EngineType = string.Empty;
	public string EngineCylinder = string.Empty;
	public string EngineSize = string.Empty;

	public event System.Action<bool> OnNitroAvailableEvent;
	public event System.Action<int> OnShiftGearEvent;
	public event System.Action<bool> OnNitroEvent;
	private bool mFirstShot = false;
	private float mSoundEffectVolume = 0.0f;
	private float mAutoGearChangeTime = 0.0f;
	private bool forceMotorInputToZero = false;
	private bool forceMotorInputToOne = false;

	private float mNitriousMiddlePitchStart = 1.0f;
	private float mVal = 0.0f;
	private float mEngineCutOffTimer = 1.0f;
	private float mSimulationTime = 0.0f;
	private bool mSimulateOnly = false;
	private float mUnrealTorque = 0.0f;
	private bool mEngineCutOff = false;

	/// <summary>
	/// Entry i of EngineTorqueCurve is the torque at i * 1000 rpm. aT keeps the largest torque *
	/// index and aP the largest torque. Index 0 is skipped for both.
	/// </summary>
	private void CalculateMaxPowerTorque()
	{
		float aT = 0;
		float aP = 0;

		int aPIndex = 0;

		for(int i = 1; i < EngineTorqueCurve.Length; i++)
		{
			float aTorque = EngineTorqueCurve[i];
			// Torque times rpm in thousands. For example, 300 at index 5 gives 1500.
			float aPower = aTorque * i;
			if(aPower > aT)
			{
				aT = aPower;
				aPIndex = i;
			}

			if(aTorque > aP)
				aP = aTorque;
		}

		// Both peaks are rounded, so GetPower and GetTorque report whole numbers before the
		// additional parts are added.
		mMaxStandartPower = Mathf.Round(aT * 1000.0f / 7120.4785f);
		mMaxStandartPowerRPMIndex = aPIndex;
		mMaxStandartTorque = Mathf.Round(aP);
	}

	public void ApplyAdditionalPower(float aPower)
	{
		AdditionalPower = aPower;
		CalculateMaxPowerTorque();
		// This inverts the formula above at the peak-power rpm. For example, a peak index of 5
		// gives AdditionalPower * 7120.4785 / 5000.
		AdditionalTorque = AdditionalPower * 7120.4785f / (mMaxStandartPowerRPMIndex * 1000);
	}

	public float GetPower()
	{
		return mMaxStandartPower + AdditionalPower;
	}

	public float GetTorque()
	{
		return mMaxStandartTorque + AdditionalTorque;
	}

	public float GetStandartPower()
	{
		return mMaxStandartPower;
	}

	public float GetStandartTorque()
	{
		return mMaxStandartTorque;
	}

	public PlayerVehicleController.EAutomaticGearMode AutomaticGearMode
	{
		get{ return mAutomaticGearMode; }
		set{ mAutomaticGearMode = value; }
	}

	public bool UsingNitro
	{
		get{ return mUsingNitro; }
	}

	public bool AutomaticTransmission
	{
		get{ return mAutomaticTransmission; }
		set{ mAutomaticTransmission = value; }
	}

	public bool ClutchEffect
	{
		get{ return mClutchEffect; }
	}

	public float RPM
	{
		get{ return mCurrentEngineRPM; }
	}

	/// <summary>
	/// The gear string becomes "N" for 1, "R" for 0, and otherwise the gear minus one with an "S"
	/// (automatic) or "M" (manual) prefix. For example, manual gear 3 shows "M2".
	/// </summary>
	public void SetGear(int aGear, bool fromAuto = false, bool silent=false)
	{
		if(aGear == mCurrentGear)
			return;

		// Manual shifts keep 2.0 and always pass. Automatic shifts within 0.6 s of simulation time
		// after the previous shift are dropped, which stops the automatic logic from shifting
		// every step.
		float aCurrentGearChangeTime = 2.0f;
		if(mAutoGearChangeTime > 0.0f && mAutomaticTransmission)
		{
			aCurrentGearChangeTime = mSimulationTime - mAutoGearChangeTime;
		}

		if(aCurrentGearChangeTime <= 0.6f)
		{
			return;
		}
		
		// The throttle override applies only when the target is a driving gear.
		if(aGear > 1)
			HillAndToe(aGear < mCurrentGear);

		// Wheel torque stays at zero in Simulate until GetEngineRPM brings the engine rpm within
		// 50 of the gearbox-derived rpm.
		mClutchEffect = true;
		mCurrentGear = aGear;
		mGearChange = true;
		mAutoGearChangeTime = mSimulationTime;

		if(aGear == 1)
		{
			mCurrentGearStr = "N";
		}
		else if(aGear == 0)
		{
			mCurrentGearStr = "R";
		}
		else
		{
			mCurrentGearStr = (aGear - 1).ToString();
			if(mAutomaticTransmission)
			{
				mCurrentGearStr = "S" + mCurrentGearStr;
			}
			else
			{
				mCurrentGearStr = "M" + mCurrentGearStr;
			}
		}

		if(!silent && !mSimulateOnly)
		{
			if(OnShiftGearEvent != null)
				OnShiftGearEvent.Invoke(mCurrentGear);

			if(GearChangeSound != null)
			{
				GearChangeSound.volume = GearChangeSoundVolume * mSoundEffectVolume;
				if(!GearChangeSound.isPlaying)
					GearChangeSound.Play();
			}
		}

	}

	/// <summary>
	/// A downshift forces full motor input for 0.25 s. An upshift forces zero input for
	/// GearChangeTime, but never less than 0.1 s. Each branch clears the opposite flag so both are
	/// never set at once.
	/// </summary>
	private void HillAndToe(bool shiftDown)
	{
		if(shiftDown)
		{
			forceMotorInputToOne = true;
			forceMotorInputToZero = false;
			new DelayedInvoke(this, 0.25f, ()=>{
				forceMotorInputToOne = false;
			});
		}
		else
		{
			forceMotorInputToZero = true;
			forceMotorInputToOne = false;
			float a = GearChangeTime;
			if(a < 0.1f)
				a = 0.1f;
			new DelayedInvoke(this, a, ()=>{
				forceMotorInputToZero = false;
			});
		}
	}

	public int GetCurrentGear()
	{
		return mCurrentGear;
	}

	public string GetGearStr()
	{
		return mCurrentGearStr;
	}

	public void SetThrottle(float aThrottle)
	{
		mInputThrottle = aThrottle;
	}

	public float GetMotorInput()
	{
		return mMotorInput;
	}

	/// <summary>
	/// This runs repeatedly while the button state is polled. The start sound plays once, and the
	/// middle sound takes over after 0.2 s of it.
	/// </summary>
	public void UseNitro(bool aUse)
	{
		float aEffectVolume = mSoundEffectVolume * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();
		if(mNitroLevel > 0.0f && aUse)
		{
			if(OnNitroEvent != null)
				OnNitroEvent.Invoke(true);
			
			mUsingNitro = true;

			if(NitrousStartSound != null && NitrousMiddleSound != null)
			{
				if(!NitrousStartSound.isPlaying && !NitrousMiddleSound.isPlaying)
				{
					NitrousStartSound.volume = NitrousStartSoundVolume * aEffectVolume;
					NitrousStartSound.Play();
				}

				if(NitrousStartSound.time > 0.2f || NitrousMiddleSound.isPlaying)
				{
					float nitrusMiddleVolumeTo = NitrousMiddleSoundVolume * aEffectVolume;
					NitrousMiddleSound.volume = Mathf.MoveTowards(NitrousMiddleSound.volume, nitrusMiddleVolumeTo, Time.deltaTime);
					// The pitch rises by 1/16 per second, so reaching +0.3 takes 4.8 s. The volume
					// moves at up to 1 per second.
					NitrousMiddleSound.pitch = Mathf.MoveTowards(NitrousMiddleSound.pitch, mNitriousMiddlePitchStart + 0.3f, Time.deltaTime / 16.0f);
					if(!NitrousMiddleSound.isPlaying){
						NitrousMiddleSound.Play();
					}
				}
			}
		}
		else
		{
			if(mUsingNitro)
			{
				if(OnNitroEvent != null)
					OnNitroEvent.Invoke(false);

			}
			mUsingNitro = false;


			if(NitrousEndSound != null && NitrousStartSound != null && NitrousMiddleSound != null)
			{
				if(NitrousMiddleSound.isPlaying)
				{
					// Pitch and volume are reset so the next use fades in again from the inspector
					// pitch.
					NitrousMiddleSound.pitch = mNitriousMiddlePitchStart;
					NitrousMiddleSound.volume = 0;
					NitrousStartSound.Stop();
					NitrousMiddleSound.Stop();
					if(!NitrousEndSound.isPlaying)
					{
						NitrousEndSound.volume = NitrousEndSoundVolume * aEffectVolume;
						NitrousEndSound.Play();
					}
				}
			}
		}
	}

	/// <summary>
	/// The events compare the raw value before clamping to 0..100. False fires on reaching 0, and
	/// true fires when leaving an empty level.
	/// </summary>
	public void SetNitroLevel(float aLevel)
	{
		if(OnNitroAvailableEvent != null){
			if(aLevel == 0.0f)
				OnNitroAvailableEvent.Invoke(false);
			else if(mNitroLevel == 0.0f)
				OnNitroAvailableEvent.Invoke(true);
		}

		mNitroLevel = aLevel;
		mNitroLevel = Mathf.Clamp (mNitroLevel, 0.0f, 100.0f);
	}

	public float GetNitroLevel()
	{
		return mNitroLevel;
	}

	/// <summary>
	/// This reports a shift once, then clears the flag.
	/// </summary>
	public bool IsGearChanged()
	{
		if(mGearChange)
		{
			mGearChange = false;
			return true;
		}

		return false;
	}

	private void Awake()
	{
		mFirstShot = false;
		// Below 0.05 the audio sources are nulled, so every later sound branch is skipped by its
		// null check.
		if(DRAVATROSingletone<PlayerData>.Instance.SoundLevel < 0.05f)
		{
			GearChangeSound = null;
			NitrousStartSound = null;
			NitrousEndSound = null;
			NitrousMiddleSound = null;
		}
		else
		{
			mSoundEffectVolume = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;

			if(NitrousMiddleSound != null)
			{
				mNitriousMiddlePitchStart = NitrousMiddleSound.pitch;
			}
		}
	}

	private void OnEnable()
	{
		mFirstShot = true;
	}

	public float Simulate(float dt, float aGearboxRpm, bool simulateOnly = false)
	{
		if(simulateOnly)
		{
			// This value stays in the field for later calls, including ones without simulateOnly.
			GearChangeTime = 0.03f; //reduce gear change time for simulation only
		}

		mGearboxRpm = aGearboxRpm;
		mSimulateOnly = simulateOnly;

		// The rpm is computed from the previous step's produced torque. Torque is then recomputed
		// from the new rpm.
		mCurrentEngineRPM = GetEngineRPM(dt);
		if(mCurrentEngineRPM < MinEngineRPM)
			mCurrentEngineRPM = MinEngineRPM;
		
		if(mCurrentGear == 1)
		{
			//if gear == 1, then engine isn't attached to the driveshaft and can go to any rpm independent of rpm of the wheels while accelerating
			mEngineEngineRadDiff = 0.0f; 
		}
		else
		{
			// This is the per-step rpm change converted and clamped to ±10 before smoothing. It
			// feeds the inertial torque in CalculateEngineTorque.
			float aRds = Mathf.Clamp(rpmToRds(mCurrentEngineRPM - mPreviousEngineRPM), -10.0f, 10.0f);
			mEngineEngineRadDiff = Mathf.SmoothDamp(mEngineEngineRadDiff, aRds, ref mVal, 0.2f, float.PositiveInfinity, dt);
		}

		mEngineProducedTorque = CalculateEngineTorque(dt);

		//calculated only the produced torque
		//since we don't have a sort of a driveshaft, wheel torque is calculated like that
		float aTorque = mEngineProducedTorque * GearRatio[mCurrentGear] * GetFinalRatio() * EngineToWheelTorqueLoseRatio;
		//since there is no clutch provided by dravatro, user has to shift gear rather fast
		//which result in big torque
		//but there is a hacky way to prevent big torque including the clutch
		if(mClutchEffect && mCurrentGear > 1)
			aTorque = 0.0f;

		// This must run after the rad diff above, which still needs the old value.
		mPreviousEngineRPM = mCurrentEngineRPM;

		HandleAutomaticGearMaxPowerMode();
		HandleNitro(dt);
		mSimulationTime += dt;
		return aTorque;
	}

	public bool IsEngineCutOff()
	{
		return mCurrentEngineRPM > MaxEngineRPM - 50.0f;
	}

	public bool IsEngineCutOff2()
	{
		return mCurrentEngineRPM > MaxEngineRPM - 250.0f && mInputThrottle > 0.01f;
	}

	public float GetUnrealTorque()
	{
		return mUnrealTorque;
	}

	private float GetEngineRPM(float dt)
	{
		float aRPM = 0.0f;

		// In neutral the rpm is integrated freely from torque / EngineInertia, with no link to the
		// wheels.
		if(mCurrentGear == 1)
		{
			float rpmChangeDueToEngineTorque = RdsToRpm(mEngineProducedTorque / EngineInertia * dt);
			aRPM = rpmChangeDueToEngineTorque + mPreviousEngineRPM;
			mRpmForInternalUsage = aRPM;
		}
		else
		{
			aRPM = mGearboxRpm * GearRatio[mCurrentGear] * GetFinalRatio();

			//cut small difference between actual rpm and simulated rpm only if there is no clutch and it isn't gear change
			if(Mathf.Abs(aRPM - mRpmForInternalUsage) < 1000 && !mClutchRpmSmooth && !mClutchEffect)
			{
				mRpmForInternalUsage = aRPM;
				mGearChangeLerp.Reset();
				mGearChangeLerp.From = aRPM;
			}
			else
			{
				// The blend time is 0.6 s into first driving gear, 0.2 s when the rpm has to rise,
				// and GearChangeTime when it has to fall.
				float aGearChangeTime = 0.6f;
				if(mCurrentGear > 2)
				{
					if(aRPM > mRpmForInternalUsage)
						aGearChangeTime = 0.2f; //down shift
					else
						aGearChangeTime = GearChangeTime; //up shift
				}

				// Right after OnEnable the rpm jumps straight to the wheel-derived value instead
				// of blending from a stale one.
				if(mFirstShot)
				{
					mRpmForInternalUsage = aRPM;
					mGearChangeLerp.To = aRPM;
					mGearChangeLerp.Reset();
					mGearChangeLerp.From = aRPM;
					mFirstShot = false;
				}
				else
				{
					mGearChangeLerp.To = aRPM;
					//use gear change when actual rpm is differs significantly from simulated rpm, which means rpm of vehicle's wheels has been changed drastically
					mRpmForInternalUsage = mGearChangeLerp.Lerp(dt, aGearChangeTime);
				}

				mClutchRpmSmooth = true;
				//smoothly transfer from gear changed rpm value to new and after some small value like 50 equals simulated rpm and actual rpm
				if(Mathf.Abs(aRPM - mRpmForInternalUsage) < 50)
				{
					mClutchRpmSmooth = false;
					if(mClutchEffect)
					{
						mClutchEffect = false;
					}
				}
			}
		}

		return mRpmForInternalUsage;
	}

	private float CalculateEngineTorque(float dt)
	{
		float aRdsEngineRPM = rpmToRds(mCurrentEngineRPM);

		// This is friction that grows with rad/s plus a constant part.
		mEngineDampingTorque = EngineFriction * aRdsEngineRPM * 0.7f +
			EngineFriction * 1.5f;

		// Rpm is clamped to at least MinEngineRPM, so this only zeroes friction within 20 rpm of
		// idle.
		if(mCurrentEngineRPM < MinEngineRPM + 20 && mCurrentEngineRPM > -MinEngineRPM)
			mEngineDampingTorque = 0.0f;
		

		if(mCurrentGear == 1)
		{
			mEngineInertialTorque = 0;
		}
		else
		{
			// Dividing by dt turns the smoothed per-step change into a torque. dt must be nonzero.
			mEngineInertialTorque = mEngineEngineRadDiff / dt * 0.5f;
		}

		float throttle = mInputThrottle;

		if(forceMotorInputToZero)
		{
			mMotorInput = 0.0f;
		}
		else if(forceMotorInputToOne)
		{
			mMotorInput = 1.0f;
		}

		// Exceeding MaxEngineRPM cuts fuel for 0.2 s of simulated time. The timer starts at 1.0,
		// so there is no cut at start.
		if(mCurrentEngineRPM > MaxEngineRPM)
		{
			mEngineCutOff = true;
			mEngineCutOffTimer = 0.0f;
		}

		if(mEngineCutOff || mEngineCutOffTimer < 0.2f) //cut off fuel input
		{
			mEngineCutOff = false;
			throttle = 0;
			mEngineCutOffTimer += dt;
			mMotorInput = 0;
		}
		else if(!forceMotorInputToOne && !forceMotorInputToZero)
		{
			mMotorInput = mInputThrottle;
		}

		// Nitro scales the throttle after any cut-off, so a cut still gives zero fuel. With
		// throttle 1 it becomes 1.5.
		if(mUsingNitro)
			throttle *= NitroConstant;

		mCurrentEnginePureTorque = GetEngineTorqeAtRMP(mCurrentEngineRPM);
		// At throttle 1 the damping terms cancel. At throttle 0 only -damping - inertial remains,
		// which acts as engine braking.
		float aTorque = (mCurrentEnginePureTorque + mEngineDampingTorque + AdditionalTorque) * throttle - mEngineDampingTorque - mEngineInertialTorque;
		return aTorque;
	}

	/// <summary>
	/// The curve is linear between 1000 rpm points and held at the last entry beyond. For example,
	/// 2500 rpm gives the midpoint of entries 2 and 3. The rpm must be non-negative.
	/// </summary>
	private float GetEngineTorqeAtRMP(float rpm)
	{
		int aSize = EngineTorqueCurve.Length;
		int aIndex = Mathf.FloorToInt(rpm / 1000.0f);
		float aResult = EngineTorqueCurve[aSize - 1];
		if(aIndex < EngineTorqueCurve.Length - 1)
		{
			float aDiff = rpm / 1000.0f;
			aResult = Mathf.Lerp(EngineTorqueCurve[aIndex], EngineTorqueCurve[aIndex + 1], aDiff - aIndex);
		}

		return aResult * TorqueCoefficient;
	}

	public float GetFinalRatio ()
	{
		// Shortness 5 gives a factor of 1.0. The default of 2 gives 1 + 0.06 * 3 = 1.18.
		float aCoefficient = 1.0f + 0.06f * (5.0f - FinalGearRatioShortness);
		return FinalGearRatio * aCoefficient;
	}


	/// <summary>
	/// The automatic transmission compares the power of the current gear with neighbouring gears at
	/// the same wheel rpm. SetGear's 0.6 s lockout limits how often this acts.
	/// </summary>
	private void HandleAutomaticGearMaxPowerMode()
	{
		if(!mAutomaticTransmission || mCurrentGear <= 1)
			return;

		// Within 50 rpm of the limit it shifts up, unless already in the top index.
		if(mCurrentEngineRPM > MaxEngineRPM - 50.0f)
		{
			if(mCurrentGear < GearRatio.Length - 1)
				SetGear(mCurrentGear + 1);
		}
		else
		{
			// Negative gearbox rpm is treated as 0, so candidate gears see 0 rpm.
			float aCurrentGearWheelRpm = Mathf.Max(0.0f, mGearboxRpm) * GetFinalRatio(); //rpm of wheels
			float aCurrentGearPower = (mCurrentEnginePureTorque + AdditionalTorque) * mCurrentEngineRPM / 7120.4785f;
			//check power if we were to shift up
			if(mCurrentGear < GearRatio.Length - 1)
			{
				int aUpGear = mCurrentGear + 1;
				float aGearRatio = GearRatio[aUpGear];
				//calculate the engine rpm if we were in the next gear
				float aEngineRpm = aCurrentGearWheelRpm * aGearRatio;
				//calculate probable power in next gear in same wheels rpm
				float aNextGearPower = (GetEngineTorqeAtRMP(aEngineRpm) + AdditionalTorque) * aEngineRpm / 7120.4785f;
				//if power in next gear is more or equals to power in current gear, then shift up to next gear and get more torque
				if(aNextGearPower >= aCurrentGearPower)
				{
					SetGear(mCurrentGear + 1);
					return;
				}
			}

			//check power if we were to shift down
			//we need the gear that allow the engine to deliver the most power
			//we don't check the power in 2nd gear. It causes unexpected shift up right after shift down
			if(mCurrentGear > 2)
			{
				float aBestPower = aCurrentGearPower;
				int aBestGear = mCurrentGear;
				for(int gear = mCurrentGear - 1; gear > 1; gear--)
				{
					float aGearRatio = GearRatio[gear];
					float aEngineRPM = aCurrentGearWheelRpm * aGearRatio; //calculate engine rpm as it in same speed in different gear

					//if engine rpm in next gear is in near of max rpm, it means that next gear isn't the best choise for full acceleration
					if(aEngineRPM < MaxEngineRPM - 400.0f)
					{
						float aNewGearPower = (GetEngineTorqeAtRMP(aEngineRPM) + AdditionalTorque) * aEngineRPM / 7120.4785f; //calculate horse power
						//comparing newly calculated the power with the best power found earlier and selecting the gear that delivers the most power
						if(aNewGearPower > aBestPower + 0.2f) //plus 0.2f to add a little bias for not shifting down unnecessarily
						{
							aBestPower = aNewGearPower;
							aBestGear = gear;
						}
					}
				}

				if(aBestGear < mCurrentGear)
				{
					SetGear(aBestGear);
				}
			}
		}
	}

	private void HandleAutomaticGear()
	{
		//if automatic transmission is allowed and current gear > 1
		if(mAutomaticTransmission && mCurrentGear > 1)
		{
			//calculate wheel rpm without considering engine rpm and clutch slippage
			float aGearboxRPM = mGearboxRpm * GetFinalRatio();

			if(aGearboxRPM > 10)
			{
				float aMaxEngineRPMReduced = MaxEngineRPM - 100.0f;
				if(mAutomaticGearMode == PlayerVehicleController.EAutomaticGearMode.eD)
				{
					//lower down rpm, selecte gear for torque
					aMaxEngineRPMReduced /= 2.3f;
				}

				float aMaxAllowedRatio = aMaxEngineRPMReduced / aGearboxRPM;

				//iterate gear ratios from highest to lowest
				int gear = 2;
				for(int i = GearRatio.Length - 2; i > 0; i--)
				{
					float aRatio = GearRatio[i];
					if(i == 1)
						aRatio = 100;

					//if ratio is larger than max allowed ratio continue search
					if(aRatio > aMaxAllowedRatio)
					{
						//if lower gear than current, then select this gear, but check overrev
						if(i + 1 < mCurrentGear)
						{
							//check overrev in button interface or selected lower gear interface
							float aCheckRPM = aGearboxRPM * GearRatio[i + 1];
							//if overrev, then select next gear, else select sleceted gear
							if(aCheckRPM < aMaxEngineRPMReduced - 100.0f)
							{
								gear = i + 1;
								SetGear(gear, true);
								break;
							}
						}
						else
						{
							gear = i + 1;
							SetGear(gear, true);
							break;
						}
					}
				}
			}
		}
	}

	private void HandleNitro(float dt)
	{
		if(mUsingNitro)
		{
			// The level drains at 10 per second, so a full 100 lasts 10 s. It may drop below 0
			// here.
			mNitroLevel -= 10.0f * dt;
		}

		// These events fire only when the level crosses 0 between steps.
		if(OnNitroAvailableEvent != null)
		{
			if(mNitroLevel > 0.0f && mOldNitroLevel <= 0.0f)
				OnNitroAvailableEvent.Invoke(true);
			else if(mOldNitroLevel > 0.0f && mNitroLevel <= 0.0f)
				OnNitroAvailableEvent.Invoke(false);
		}

		mOldNitroLevel = mNitroLevel;
	}

	/// <summary>
	/// The two conversions use the same constant and are exact inverses.
	/// </summary>
	private float rpmToRds(float rpm)
	{
		return rpm / 9.5493f;
	}

	private float RdsToRpm(float rds)
	{
		return rds * 9.5493f;
	}
}
