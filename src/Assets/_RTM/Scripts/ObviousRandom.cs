/// <summary>
/// A seeded generator whose numbers are the same on every device given the same seed: both multiplayer peers
/// seed it alike, so that they build the same roads and traffic. One generator per T.
/// </summary>
public class ObviousRandom<T>
{
	private static System.Random mRandom = new System.Random(0);

	public static void Seed(int seed)
	{
		mRandom = new System.Random(seed);
	}

	/// <summary>An int from min (inclusive) to max (exclusive), as UnityEngine.Random.Range.</summary>
	public static int Range(int min, int max)
	{
		return mRandom.Next(min, max);
	}
}

/// <summary>Where RoadManager starts its road sequence.</summary>
public class ObviousRandomRoadSequence : ObviousRandom<ObviousRandomRoadSequence> { }

/// <summary>Where VehicleManager places traffic on a road.</summary>
public class ObviousRandomVehiclePositions : ObviousRandom<ObviousRandomVehiclePositions> { }

/// <summary>Which traffic model VehicleManager places.</summary>
public class ObviousRandomVehicleID : ObviousRandom<ObviousRandomVehicleID> { }
