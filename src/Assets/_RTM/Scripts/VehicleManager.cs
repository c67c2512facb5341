using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The traffic, on the GameManager object. Fills each road segment RoadManager places with AI vehicles, lane by
/// lane, as many as GameScenario's traffic density asks (oncoming on lanes 0 and 1 of two-way roads), refills a
/// segment when its vehicles drive off it, takes them away with their segment and ticks them every frame.
/// Vehicles taken away wait in a pool by model for their next use.
/// </summary>
public class VehicleManager : MonoBehaviour
{
	public string[] VehicleNames = { "TrafficCar", "TrafficVan", "TrafficTruck" };
	public float AverageSpeedKmh = 80f;

	/// <summary>Road kept free around the player where a new road segment gets traffic, and between vehicles of a lane.</summary>
	public float PlayerClearance = 30f;
	public float VehicleSpacing = 15f;

	/// <summary>How far ahead of and behind the camera a vehicle counts as close (drawn in full, no vehicle appears), by camera mode.</summary>
	public float[] ClosePlayerVehicleFront = { 150f, 150f, 150f, 150f, 150f };
	public float[] ClosePlayerVehicleBack = { 30f, 40f, 30f, 60f, 30f };

	public float HornMaxDistance = 60f;
	public float HornMinDistance = 3f;
	public float HornSpread = 0f;
	public float HornPitch = 1f;
	public float HornSpitialBlend = 1f;
	public float HornDopplerLevel = 1f;

	private static Dictionary<Collider, AIVehicle> mVehiclesByCollider = new Dictionary<Collider, AIVehicle>();

	private List<AIVehicle> mVehicles = new List<AIVehicle>();
	private Dictionary<string, List<AIVehicle>> mPool = new Dictionary<string, List<AIVehicle>>();
	private Transform mPlayerVehicle;
	private int mCameraMode;
	private bool mPaused;
	private int mNextID;

	public static PlayerVehicleController PlayerVehicleInterface { get; private set; }

	public static OpponentVehicleController OpponontVehicleController { get; private set; }

	public Transform PlayerVehicle { get { return mPlayerVehicle; } }

	public bool PlayerVehicleCrahsed { get { return PlayerVehicleInterface != null && PlayerVehicleInterface.Crashed; } }

	/// <summary>Vehicles a road segment gets: a quarter of them on each lane.</summary>
	public int VehicleCreationCount { get { return Mathf.RoundToInt(DRAVATROSingletone<GameScenario>.Instance.TrafficDensity); } }

	public float ClosePlayerVehicleFront_ { get { return ClosePlayerVehicleFront[mCameraMode]; } }

	public float ClosePlayerVehicleBack_ { get { return ClosePlayerVehicleBack[mCameraMode]; } }

	public static AIVehicle GetAIVehicleByCollider(Collider collider)
	{
		AIVehicle vehicle;
		mVehiclesByCollider.TryGetValue(collider, out vehicle);
		return vehicle;
	}

	/// <summary>The speed of the player's or the opponent's vehicle the collider belongs to, in m/s.</summary>
	public static float GetVehicleSpeedByCollider(Collider collider)
	{
		PlayerVehicleController player = collider.GetComponentInParent<PlayerVehicleController>();
		if (player != null)
		{
			return player.GetSpeedMs();
		}

		OpponentVehicleController opponent = collider.GetComponentInParent<OpponentVehicleController>();
		return opponent != null ? opponent.GetSpeedMs() : 0f;
	}

	public void Init(Transform aPlayerVehicle, IVehicleControlInterface aVehicle, OpponentVehicleController aOpponent)
	{
		mPlayerVehicle = aPlayerVehicle;
		PlayerVehicleInterface = aVehicle as PlayerVehicleController;
		OpponontVehicleController = aOpponent;
		SetCameraMode(DRAVATROSingletone<PlayerData>.Instance.CameraMode);
	}

	public void SetCameraMode(int cameraMode)
	{
		mCameraMode = cameraMode;
	}

	public void SetPausedState(bool paused)
	{
		mPaused = paused;
	}

	public void OnRoadCreated(RoadInfo road)
	{
		int count = VehicleCreationCount;
		CreateVehicle(road, Mathf.Clamp(count / Config.Game.Lines.Length, 1, count), true, 0, 0f);
	}

	public void OnRoadWillDelete(RoadInfo road)
	{
		foreach (AIVehicle vehicle in mVehicles.ToArray())
		{
			if (vehicle.mCurrentRoad == road)
			{
				DeleteVehicle(vehicle);
			}
		}
	}

	/// <summary>
	/// Brings the lane (line 1 to 4) or, line 0, every lane of the road up to count vehicles. A new road (spread)
	/// gets one in each of count stretches of a lane, clear of the player; a refill goes anywhere out of the
	/// player's close range. dT: the motion of this frame the new vehicle makes up for.
	/// </summary>
	public void CreateVehicle(RoadInfo road, int count, bool spread, int line, float dT)
	{
		bool twoWay = DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY;
		float start = road.transform.position.z - road.Length / 2f;
		int first = line > 0 ? line - 1 : 0;
		int last = line > 0 ? line - 1 : Config.Game.Lines.Length - 1;

		for (int lane = first; lane <= last; lane++)
		{
			for (int i = road.mVehiclesOnThisByID[lane].Count; i < count; i++)
			{
				float z = spread ? start + road.Length * (i + ObviousRandomVehiclePositions.Range(10, 90) / 100f) / count
					: start + ObviousRandomVehiclePositions.Range(0, (int)road.Length);
				int model = ObviousRandomVehicleID.Range(0, VehicleNames.Length);

				float dz = z - mPlayerVehicle.position.z;
				bool blocked = spread ? Mathf.Abs(dz) < PlayerClearance : (dz > -ClosePlayerVehicleBack_ && dz < ClosePlayerVehicleFront_);
				blocked = blocked || mVehicles.Exists(v => v.LineIndex == lane && Mathf.Abs(v.transform.position.z - z) < VehicleSpacing);

				if (!blocked)
				{
					PlaceVehicle(road, VehicleNames[model], lane, twoWay && lane < 2, new Vector3(Config.Game.Lines[lane], road.transform.position.y, z), dT);
				}
			}
		}
	}

	private void PlaceVehicle(RoadInfo road, string name, int lane, bool inverse, Vector3 position, float dT)
	{
		Vector3 rotation = new Vector3(0f, inverse ? 180f : 0f, 0f);
		List<AIVehicle> pool;
		AIVehicle vehicle;

		if (mPool.TryGetValue(name, out pool) && pool.Count > 0)
		{
			vehicle = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			vehicle.transform.position = position;
			vehicle.transform.rotation = Quaternion.Euler(rotation);
		}
		else
		{
			vehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem(name, position, rotation).GetComponent<AIVehicle>();
			vehicle.ID = ++mNextID;
			foreach (Collider collider in vehicle.GetComponentsInChildren<Collider>(true))
			{
				mVehiclesByCollider[collider] = vehicle;
			}
		}

		vehicle.Manager = this;
		vehicle.IsInverse = inverse;
		vehicle.LineIndex = lane;
		vehicle.mMajorLineIndex = lane;
		vehicle.mCurrentRoad = road;
		road.mVehiclesOnThisByID[lane][vehicle.ID] = vehicle.ID;
		vehicle.gameObject.SetActive(true);
		vehicle.Advance(dT);
		mVehicles.Add(vehicle);
	}

	/// <summary>Takes the vehicle off the road into the pool; leaving, it takes itself off its road segment.</summary>
	public void DeleteVehicle(AIVehicle vehicle)
	{
		if (mVehicles.Remove(vehicle))
		{
			vehicle.gameObject.SetActive(false);
			List<AIVehicle> pool;
			if (!mPool.TryGetValue(vehicle.name, out pool))
			{
				pool = new List<AIVehicle>();
				mPool.Add(vehicle.name, pool);
			}
			pool.Add(vehicle);
		}
	}

	/// <summary>Clears the lanes from behind metres behind position to ahead metres ahead of it.</summary>
	public void DeleteVehicles(Vector3 position, List<int> lanes, int ahead, int behind)
	{
		foreach (AIVehicle vehicle in mVehicles.ToArray())
		{
			float dz = vehicle.transform.position.z - position.z;
			if (lanes.Contains(vehicle.LineIndex) && dz < ahead && dz > -behind)
			{
				DeleteVehicle(vehicle);
			}
		}
	}

	/// <summary>Moves the traffic with the world when GameManager shifts it back to the origin.</summary>
	public void ShiftVehicles(float delta)
	{
		foreach (AIVehicle vehicle in mVehicles)
		{
			vehicle.transform.position = vehicle.transform.position + new Vector3(0f, 0f, delta);
		}
	}

	void Update()
	{
		float dT = Time.deltaTime;

		// backwards: a vehicle may leave the list as it finds itself off the road, and refills join at the end
		for (int i = mVehicles.Count - 1; i >= 0; i--)
		{
			AIVehicle vehicle = mVehicles[i];
			if (mPaused)
			{
				vehicle.PauseTick(dT);
			}
			else
			{
				vehicle.Tick(dT);
				vehicle.RaycastOperations();
			}
		}
	}

	void OnDestroy()
	{
		mVehiclesByCollider.Clear();
		PlayerVehicleInterface = null;
		OpponontVehicleController = null;
	}
}
