using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the game (GameManager, garage, modes, input, camera, achievements) asks of the player's vehicle.
/// </summary>
public interface IVehicleControlInterface
{
	event Action<Vector3, List<Config.CollisionInfo>, bool> OnCrashEvent;
	event Action<bool> OnOverTakeEvent;
	event Action<bool> OnNitroEvent;
	event Action<int> OnShiftGearEvent;

	int CameraMode { get; set; }
	IVehicleSetupInterface VehicleSetup { get; }

	void SetThrottle(float aThrottle);
	void SetBrake(float aBrake);
	void SetHandBrake(float aHandBrake);
	void SetSteer(float aSteer);
	void SetIncrementGear(bool aGear);
	void SetDecrementGear(bool aGear);
	void SetSelector(bool enabled);
	void UseNitro(bool aUse);
	void SetNitroLevel(float aLevel);
	float GetNitroLevel();
	bool GetNitroUsed();
	void SetAutomaticTransmission(bool aAutomatic);
	bool IsAutomaticTransmission();

	void InitVehicle(bool resetSpeed);
	void ResetVehicle(bool resetSpeed);
	void StartRace(bool resetDistanceMeter = true);
	void PauseRace(bool applyMinimumSpeed = false);
	void SetDeltaTransform(Vector3 aDelta);
	void SetPartsEnabledState(int type);
	VehiclePerformanceData PerformanceSimulation(float dT, float MaxSeconds);

	float GetSpeed();
	float GetSpeedMs();
	float GetMaxReachedSpeed();
	int GetDistanceMeters();
	int GetTotalOvertake();
	float GetTotalHighSpeedSeconds();
	float GetInstantReverseLineSeconds();
	float GetTotalReverseLineSeconds();
	float GetMaxRPM();
	float GetRedLineRPM();
	float GetGaugeMaxRPM();

	CameraFollowData GetCameraFollowData();
	Vector3 GetAcceleration();
	Transform GetTopCamTransform();
	Transform GetDriverTransform();
	Transform GetHoodTransform();
	Transform GetBackTransform();
	Transform GetTrasnform();
}

/// <summary>What a vehicle in a crash tells the other: its speed.</summary>
public interface IVehicleInterface
{
	float CurrentSpeedMs { get; set; }
}

/// <summary>Figures of a full-throttle run: times in seconds, speeds in km/h.</summary>
public class VehiclePerformanceData
{
	public float TopSpeed;
	public float AccTime;
	public float AccTimeMil;
	public float BrakingTime;
	public float BrakingTimeMil;
	public int PerformanceRating;

	public float _800MeterSeconds, _1000MeterSeconds, _1600MeterSeconds, _2000MeterSeconds, _2400MeterSeconds;
	public float _3000MeterSeconds, _3200MeterSeconds, _4000MeterSeconds, _4800MeterSeconds, _5000MeterSeconds;
	public float _5600MeterSeconds, _6000MeterSeconds, _6400MeterSeconds, _7000MeterSeconds, _7200MeterSeconds;
	public float _8000MeterSeconds, _8800MeterSeconds, _9000MeterSeconds, _9600MeterSeconds, _10000MeterSeconds;
	public float _10400MeterSeconds, _11000MeterSeconds, _11200MeterSeconds, _12000MeterSeconds, _12800MeterSeconds;
	public float _13000MeterSeconds, _13600MeterSeconds, _14000MeterSeconds, _14400MeterSeconds, _15000MeterSeconds;
	public float _15200MeterSeconds, _16000MeterSeconds, _16800MeterSeconds, _17000MeterSeconds, _17600MeterSeconds;
	public float _18000MeterSeconds, _18400MeterSeconds, _19000MeterSeconds, _19200MeterSeconds, _20000MeterSeconds;
}

/// <summary>Offsets the vehicle gives its camera, per camera, as it speeds up, brakes and crashes.</summary>
public class CameraFollowData
{
	public class CameraOffsets
	{
		public float CameraFOV = 61f;
		public float CameraTilt;
		public float CameraFar;
		public float CameraHeight;
		public float CameraStrafe;
	}

	public CameraOffsets Back = new CameraOffsets();
	public CameraOffsets Inside = new CameraOffsets();
	public CameraOffsets TFRacer = new CameraOffsets();
	public Vector3 Shake;
}

/// <summary>The outside camera modes, as the int CameraMode holds them (3 is the driver's seat, 4 the hood).</summary>
public static class eCarCameraModes
{
	public const int ABOVE = 1;
	public const int CHASE = 2;
}

/// <summary>Which of the vehicle's parts show: the argument of SetPartsEnabledState.</summary>
public static class DRAVATROPartsEnableState
{
	public const int eInteriorParts = 0;
	public const int eExterriorParts = 1;
	public const int ePlayerExterrior = 4;
	public const int eAll = 3;
}
