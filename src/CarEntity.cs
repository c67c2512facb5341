using UnityEngine;

/// <summary>
/// A car in a multiplayer race: whether this device drives it, the transforms its sync moves,
/// and its motion as seen from those moves.
/// </summary>
public class CarEntity : MonoBehaviour
{
	public bool IsLocal;
	public Transform MainTransform;
	public Transform LongitudalRotationPoint;
	public Transform LateralRotationPoint;
	public Transform SteeringRotationPoint;

	private Vector3 mLastPosition;

	public Vector3 LocalVelocity { get; private set; }

	public Vector3 LocalAcceleration { get; private set; }

	public float Speed { get { return LocalVelocity.magnitude; } }

	public float SignedSpeed { get { return LocalVelocity.z < 0f ? -Speed : Speed; } }

	/// <summary>The car's controller: the player's own car, or the opponent's as this device shows it.</summary>
	public PlayerVehicleController PlayerVehicle { get { return GetComponent<PlayerVehicleController>(); } }

	public OpponentVehicleController OpponentVehicle { get { return GetComponent<OpponentVehicleController>(); } }

	void Start()
	{
		mLastPosition = MainTransform.position;
	}

	void Update()
	{
		if (Time.deltaTime <= 0f)
		{
			return;
		}

		Vector3 velocity = MainTransform.InverseTransformDirection(MainTransform.position - mLastPosition) / Time.deltaTime;
		LocalAcceleration = (velocity - LocalVelocity) / Time.deltaTime;
		LocalVelocity = velocity;
		mLastPosition = MainTransform.position;
	}
}
