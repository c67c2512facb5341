using UnityEngine;

/// <summary>The project settings the engine reads: the user layers (Tags and Layers) and the scenes in the build.</summary>
public static class ProjectSettings
{
	public static void Apply()
	{
		string[] layers = { "AIVehicle", "OpponentVehicle", "OvertakeCollider", "PlayerVehicle", "Road", "RoadBarrier", "Tunnel" };
		for (int i = 0; i < layers.Length; i++) LayerMask.Names[8 + i] = layers[i];
		// By build index. The car stands still in scenes 0, 1 and 8 (the garage); of those only Menu is built here.
		UnityEngine.SceneManagement.SceneManager.BuildScenes = new[] { "Menu", null, "Highway", "City", "Desert", "HighwayNight", "CityNight", "DesertNight" };
	}
}
