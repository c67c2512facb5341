/*
 * Drives the exhaust fire particles for one car: short gear-shift bursts and a sustained nitro
 * flame. A player car is connected through Init, which subscribes to its gear and nitro events. An
 * opponent car is connected through InitOpponent and driven by direct calls to UseNitroOpponent
 * and SetExhaustOpponent. Each path sets the particle start speed to minus the car's speed plus 3,
 * and Update keeps refreshing that value while nitro is shown.
 */
using UnityEngine;

public class ExhaustFireParticleAdjuster : MonoBehaviour
{
	public Transform PlayerVehicle;
	public Transform GearShiftEffect;
	public ParticleSystem[] GearShiftEffectParticles;
	public Transform NitrousEffect;
	public ParticleSystem[] NitrousEffectParticles;
	 
	public float GearShiftEffectLength = 0.2f;
	 
	private IVehicleControlInterface mVehicle;
	private OpponentVehicleController mOpponent;
	
	/// <summary>
	/// Set by every path that shows or hides the nitro effect; Update reads it to decide whether to
	/// keep retuning the nitro particles.
	/// </summary>
	private bool mNitoEffectActive = false;
	 
	/// <summary>
	/// Last gear seen by OnShiftGear, compared with the next gear to detect a downshift.
	/// </summary>
	private float mCurrentGear;

	void Awake()
	{
	}

	public void Init (IVehicleControlInterface vehicle)
	{
		mVehicle = vehicle;
		mVehicle.OnShiftGearEvent += OnShiftGear;
		mVehicle.OnNitroEvent += OnNitro;
		GearShiftEffect.gameObject.SetActive (false);
		NitrousEffect.gameObject.SetActive (false);
		mCurrentGear = 1f;
	}

	public void InitOpponent (OpponentVehicleController vehicle)
	{
		mOpponent = vehicle;
		
		GearShiftEffect.gameObject.SetActive (false);
		NitrousEffect.gameObject.SetActive (false);
		mCurrentGear = 1f;
	}

	void OnNitro (bool active)
	{
		// In the ABOVE and CHASE camera modes the nitro flame stays hidden, whatever active says.
		if (mVehicle.CameraMode == eCarCameraModes.ABOVE || mVehicle.CameraMode == eCarCameraModes.CHASE)
		{
			NitrousEffect.gameObject.SetActive (false);
			mNitoEffectActive = false;
		}
		else
		{
			for (int i = 0; i < NitrousEffectParticles.Length; i ++)
			{
				ParticleSystem.MainModule main = NitrousEffectParticles [i].main;
				// Example: at 30 m/s the start speed is -27, so particles leave backwards relative
				// to the car.
				main.startSpeed = -mVehicle.GetSpeedMs () + 3f;
			}
			NitrousEffect.gameObject.SetActive (active);
			mNitoEffectActive = active;
		}
	}

	void OnShiftGear (int gear)
	{
		if (mVehicle.CameraMode == eCarCameraModes.ABOVE || mVehicle.CameraMode == eCarCameraModes.CHASE)
		{
			GearShiftEffect.gameObject.SetActive (false);
		}
		else if(gear < mCurrentGear || Random.Range (0, 100) < 50)
		{
			for (int i = 0; i < GearShiftEffectParticles.Length; i ++)
			{
				ParticleSystem.MainModule main = GearShiftEffectParticles [i].main;
				main.startSpeed = -mVehicle.GetSpeedMs () + 3f;
			}
			GearShiftEffect.gameObject.SetActive (true);
			// Hides the burst again after GearShiftEffectLength seconds, which defaults to 0.2.
			new DelayedInvoke (this, GearShiftEffectLength, delegate
			{
				GearShiftEffect.gameObject.SetActive (false);
			});
		}
		mCurrentGear = gear;
	}
	
	public void UseNitroOpponent (bool aUse)
	{
		for (int i = 0; i < NitrousEffectParticles.Length; i ++)
		{
			ParticleSystem.MainModule main = NitrousEffectParticles [i].main;
			main.startSpeed = -mOpponent.GetSpeedMs () + 3f;
		}
		NitrousEffect.gameObject.SetActive (aUse);
		mNitoEffectActive = aUse;
	}
	
	public void SetExhaustOpponent (bool aEnabled)
	{
		for (int i = 0; i < GearShiftEffectParticles.Length; i ++)
		{
			ParticleSystem.MainModule main = GearShiftEffectParticles [i].main;
			main.startSpeed = -mOpponent.GetSpeedMs () + 3f;
		}
		GearShiftEffect.gameObject.SetActive (aEnabled);
	}
	
	void Update ()
	{
		if(mNitoEffectActive)
		{
			// Reads the player car when Init was called, otherwise the opponent set by
			// InitOpponent.
			float speed = mVehicle != null ? mVehicle.GetSpeedMs () : mOpponent.GetSpeedMs ();
			for (int i = 0; i < NitrousEffectParticles.Length; i ++)
			{
				ParticleSystem.MainModule main = NitrousEffectParticles [i].main;
				main.startSpeed = -speed + 3f;
			}
		}
	}
}
