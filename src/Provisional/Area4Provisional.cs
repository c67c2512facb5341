// PROVISIONAL (area 4, phase 1): the few members the car calls of classes other areas write - DelayedInvoke,
// CoroutineThread, DRAVATROTimer (area 2), AIVehicle, VehicleManager (area 7), OpponentVehicleController (area 6) -
// so that the car builds on its own branch. Delete this file when those areas are merged.
using System;
using System.Collections;
using UnityEngine;

public class DelayedInvoke
{
	public DelayedInvoke(MonoBehaviour host, float delay, Action action)
	{
		host.StartCoroutine(Run(delay, action));
	}

	private IEnumerator Run(float delay, Action action)
	{
		yield return new WaitForSeconds(delay);
		action();
	}
}

public class CoroutineThread
{
	private MonoBehaviour mHost;
	private Coroutine mRoutine;

	public void Tick(MonoBehaviour host, float duration, Action onTick, Action onComplete)
	{
		mHost = host;
		mRoutine = host.StartCoroutine(Run(duration, onTick, onComplete));
	}

	public void Cancel()
	{
		if (mHost != null && mRoutine != null)
		{
			mHost.StopCoroutine(mRoutine);
		}
	}

	private IEnumerator Run(float duration, Action onTick, Action onComplete)
	{
		for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
		{
			onTick();
			yield return null;
		}
		onComplete();
	}
}

public class DRAVATROTimer
{
	public float Interval;
	public bool IsRunning { get; private set; }

	public DRAVATROTimer(float interval, string name, bool oneShot)
	{
		Interval = interval;
	}

	public void Start(MonoBehaviour host)
	{
		IsRunning = true;
		new DelayedInvoke(host, Interval, () => IsRunning = false);
	}
}

public class AIVehicle : MonoBehaviour, IVehicleInterface
{
	public float mMass = 1500f, mWidth = 1.8f, mHeight = 1.5f;
	public int ID;
	public bool IsInverse;
	public float CurrentSpeed;
	public Transform ColliderTransform;
	public Vector3 CurrentVelocity { get { return new Vector3(0f, 0f, IsInverse ? -CurrentSpeed : CurrentSpeed); } }
	public float CurrentSpeedMs { get { return CurrentSpeed; } set { CurrentSpeed = value; } }
	public float Mass { get { return mMass; } }
	public float SetExternalBackCollision(float speed) { return CurrentSpeed = speed; }
	public void SetEngagedByMode(float speed, IVehicleInterface by) { CurrentSpeed = speed; }
	public float GetEngagedByFriction() { return 0f; }
	public float GetEngagedByMass() { return mMass; }
	public void ForceChangeLine() { }
	public void SetExternalLateralCollision(float speed, float distance, int side, bool crash) { }
	public void SetExtrenalBrake() { }
	public float GetRotationAngle() { return 0f; }
}

public class VehicleManager : MonoBehaviour
{
	public static OpponentVehicleController OpponontVehicleController;
	public static AIVehicle GetAIVehicleByCollider(Collider collider) { return collider.GetComponentInParent<AIVehicle>(); }
}

public class OpponentVehicleController : MonoBehaviour
{
	public BoxCollider MainCollider;
	public float Width, Height;
	public float GetSpeedMs() { return 0f; }
	public float GetLateralSpeedMs() { return 0f; }
	public float GetRotationAngle() { return 0f; }
}
