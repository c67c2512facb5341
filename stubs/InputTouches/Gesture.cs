// Stand-in for the InputTouches plugin: Gesture, the hub its touch detectors report drags through, and DragInfo.
using UnityEngine;

public class DragInfo
{
	public DragInfo(Vector2 p, Vector2 dir, int count, int ind, bool im) { }
}

public static class Gesture
{
	/// <summary>Reports a drag to the plug-in's listeners; the game has none.</summary>
	public static void Dragging(DragInfo dragInfo) { }
}
