using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The traffic: VehicleManager fills a road segment as RoadManager places it and takes its traffic away with it.</summary>
public class TrafficTests : IDisposable
{
	readonly GameData mData = new GameData();

	public TrafficTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	static AIVehicle[] Traffic() { return Engine.Roots.SelectMany(root => root.GetComponentsInChildren<AIVehicle>()).ToArray(); }

	[Fact]
	public void ARoadSegmentGetsTrafficOnEveryLaneAndLosesItWithTheSegment()
	{
		DRAVATROSingletone<GameScenario>.Instance.WayType = GameScenario.EWayType.eTWO_WAY;
		var player = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("smart_fortwo", new Vector3(Config.Game.Lines[2], 0f, 0f), Vector3.zero);
		var manager = new GameObject("GameManager").AddComponent<VehicleManager>();
		manager.Init(player.transform, player.GetComponent<PlayerVehicleController>(), null);
		var road = new GameObject("Highway1").AddComponent<RoadInfo>();
		road.Length = 400f;
		road.transform.position = new Vector3(0f, 0f, 600f);

		manager.OnRoadCreated(road);
		Engine.Run(0.5f);

		int perLane = Mathf.Clamp(manager.VehicleCreationCount / Config.Game.Lines.Length, 1, manager.VehicleCreationCount);
		var traffic = Traffic();
		Assert.Equal(Config.Game.Lines.Length * perLane, traffic.Length);
		Assert.All(road.mVehiclesOnThisByID, lane => Assert.Equal(perLane, lane.Count));
		Assert.All(traffic, v => Assert.Equal(v.LineIndex < 2, v.IsInverse));
		Assert.All(traffic, v => Assert.InRange(v.CurrentSpeed, 15f, 30f));

		manager.OnRoadWillDelete(road);
		Assert.Empty(Traffic());
		Assert.All(road.mVehiclesOnThisByID, lane => Assert.Empty(lane));
	}
}
