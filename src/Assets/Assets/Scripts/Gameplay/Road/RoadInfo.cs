using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road segment of a level, kept by RoadManager: the collider the traffic finds it by, its length and where
/// it joins the segments before and after it (offsets from its centre), and the traffic on it, lane by lane
/// (vehicle ID to ID).
/// </summary>
public class RoadInfo : MonoBehaviour
{
	public int ID;
	public Collider BaseCollider;
	public float Length = 100f;
	public Pose OnsetPose;
	public Pose OffsetPose;
	public bool IsDummy;
	public bool IsLastMultiRoad;

	public Dictionary<int, int>[] mVehiclesOnThisByID;

	void Awake()
	{
		mVehiclesOnThisByID = new Dictionary<int, int>[Config.Game.Lines.Length];
		for (int i = 0; i < mVehiclesOnThisByID.Length; i++)
		{
			mVehiclesOnThisByID[i] = new Dictionary<int, int>();
		}
	}
}
