using UnityEngine;

/// <summary>
/// The vehicle's wheels: their rpm from the vehicle's speed and the wheel radius, which drives the engine's rpm.
/// </summary>
public class WheelController : MonoBehaviour
{
	public bool rwd = true;
	public bool fwd = false;

	private float mRadius = 0.3f;
	private float mSpeedMs;

	public void SetRadius(float radius)
	{
		mRadius = radius;
	}

	public void Simulate(float dt, float speedMs, float steerDeg, bool simulateOnly = false)
	{
		mSpeedMs = speedMs;
	}

	public float GetWheelRPM()
	{
		return mSpeedMs / (2f * Mathf.PI * mRadius) * 60f;
	}

	/// <summary>Skid marks are graphics only; nothing is drawn here.</summary>
	public void HandleWheelSkidmarks2(float dt, float speedMs, float throttle, float brake, float steer, float acceleration, bool gearChanged)
	{
	}
}
