/*
 * Drives three looping engine audio sources each frame from the EngineSimulator on the same
 * object. Awake finds the simulator and makes the component do nothing for certain scenes, or when
 * the player's sound level is under 0.05. Each frame it adds random noise to the simulator's RPM
 * and smooths it against the last frame's value. It then maps that RPM linearly from
 * MinEngineRPM..MaxEngineRPM onto each source's pitch and volume range. The low and high RPM
 * layers crossfade as RPM rises, and the throttle layer is also scaled by the simulator's smoothed
 * motor input.
 */
using UnityEngine;

public class EngineSound : MonoBehaviour {
	public AudioSource EngineThrottleSource;
	public float EngineThrottleMaxPitch;
	public float EngineThrottleMinPitch;
	public float EngineThrottleMaxVol;
	public float EngineThrottleMinVol;
	public AudioSource EngineLowRPMSource;
	public float EngineLowRPMMaxPitch;
	public float EngineLowRPMMinPitch;
	public float EngineLowRPMMaxVol;
	public float EngineLowRPMMinVol;
	public AudioSource EngineHighRPMSource;
	public float EngineHighRPMMaxPitch;
	public float EngineHighRPMMinPitch;
	public float EngineHighRPMMaxVol;
	public float EngineHighRPMMinVol;
	public float RPMNoise = 10.0f;

	private float mMotorInput;
	private DRAVATROSmoothDamp mMotorInputDamp = new DRAVATROSmoothDamp();
	private EngineSimulator mEngineSimulator;
	private bool mGarageMode = false;
	private float mEngineSoundLevel = 0.0f;
	private bool mEngineSoundEnabled = false;
	/// <summary>
	/// Last smoothed RPM for the throttle layer, blended into the next frame's value.
	/// </summary>
	private float mOnRpm = 0.0f;
	/// <summary>
	/// Last smoothed RPM for the low and high layers, which get wider jitter than the throttle
	/// layer.
	/// </summary>
	private float mEngineRPM = 0.0f;

	private float EngineRPM
	{
		get{ return mEngineSimulator.RPM; }
	}

	private void Awake()
	{
		mEngineSimulator = GetComponent<EngineSimulator>();
		// Build indexes 0, 1 and 8 set garage mode, which makes the first Update disable this
		// component.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
		{
			mGarageMode = true;
		}
		else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
		{
			mGarageMode = true;
		}
		else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 8)
		{
			mGarageMode = true;
		}
		else
		{
			mGarageMode = false;
		}

		mEngineSoundLevel = DRAVATROSingletone<PlayerData>.Instance.SoundLevel;
		// Below 0.05, HandleEngineSound returns at once and leaves every source untouched.
		mEngineSoundEnabled = mEngineSoundLevel >= 0.05f;
	}

	private void Start()
	{
		Update();
	}

	private void Update()
	{
		if(mGarageMode)
		{
			enabled = false;
			return;
		}

		HandleEngineSound();
	}

	private float GetVolume()
	{
		return mEngineSoundLevel * DRAVATROSingleManager<EnvManager>.Instance.GetSmoothSoundLevel();
	}

	private void HandleEngineSound()
	{
		if(!mEngineSoundEnabled){
			return;
		}

		float aVolume = GetVolume();

		//set sound modes
		float aRPMDiff = mEngineSimulator.MaxEngineRPM - mEngineSimulator.MinEngineRPM;

		float aCurrentRPM = EngineRPM + UnityEngine.Random.Range(-RPMNoise/5.0f, RPMNoise/5.0f);
		// The second value adds jitter 25 times wider than the first, so with RPMNoise 10 it
		// spreads ±50 RPM instead of ±2.
		float aCurrentRPM2 = aCurrentRPM + UnityEngine.Random.Range(-RPMNoise * 5.0f, RPMNoise * 5.0f);
		// Each value is averaged with its previous frame, so a jump from 1000 to 2000 RPM reads
		// 1500, then 1750, and so on.
		aCurrentRPM = Mathf.Lerp(mOnRpm, aCurrentRPM, 0.5f);
		aCurrentRPM2 = Mathf.Lerp(aCurrentRPM2, mEngineRPM, 0.5f);
		mEngineRPM = aCurrentRPM2;
		mOnRpm = aCurrentRPM;
		mMotorInput = mMotorInputDamp.SmoothDamp(mMotorInput, mEngineSimulator.GetMotorInput(), 0.2f);

		float aPitchDiffHigh = EngineHighRPMMaxPitch - EngineHighRPMMinPitch;
		float aPitchDiffLow = EngineLowRPMMaxPitch - EngineLowRPMMinPitch;

		// With MinEngineRPM 1000 and MaxEngineRPM 3000, 2000 RPM puts the pitch halfway between
		// the min and max pitch.
		EngineHighRPMSource.pitch = EngineHighRPMMinPitch + 
			(aCurrentRPM2 - mEngineSimulator.MinEngineRPM) * aPitchDiffHigh / aRPMDiff;
		
		EngineLowRPMSource.pitch = EngineLowRPMMinPitch + 
			(aCurrentRPM2 - mEngineSimulator.MinEngineRPM) * aPitchDiffLow / aRPMDiff;
		

		float aVolumeDiffHigh = EngineHighRPMMaxVol - EngineHighRPMMinVol;
		float aVolumeDiffLow = EngineLowRPMMaxVol - EngineLowRPMMinVol;

		EngineHighRPMSource.volume = (EngineHighRPMMinVol + 
			(aCurrentRPM2 - mEngineSimulator.MinEngineRPM) * aVolumeDiffHigh / aRPMDiff) * aVolume;
		
		// Unlike the high layer, this starts at its max volume and falls as RPM rises, so the two
		// layers crossfade.
		EngineLowRPMSource.volume =
			(EngineLowRPMMaxVol -
				(aCurrentRPM2 - mEngineSimulator.MinEngineRPM) * aVolumeDiffLow / aRPMDiff) * aVolume;


		float a2PitchDiff = EngineThrottleMaxPitch - EngineThrottleMinPitch;
		float a2VolumeDiff = EngineThrottleMaxVol - EngineThrottleMinVol;

		EngineThrottleSource.pitch = EngineThrottleMinPitch +
			(aCurrentRPM - mEngineSimulator.MinEngineRPM) * a2PitchDiff / aRPMDiff;

		EngineThrottleSource.volume = EngineThrottleMinVol +
			(aCurrentRPM - mEngineSimulator.MinEngineRPM) * a2VolumeDiff / aRPMDiff;

		// Smoothed motor input scales the throttle layer, so it fades out while the simulator
		// holds motor input at zero.
		EngineThrottleSource.volume = EngineThrottleSource.volume * mMotorInput * aVolume;

		if(!EngineThrottleSource.isPlaying)
			EngineThrottleSource.Play();

		if(!EngineHighRPMSource.isPlaying)
			EngineHighRPMSource.Play();

		if(!EngineLowRPMSource.isPlaying)
			EngineLowRPMSource.Play();
	}
}
