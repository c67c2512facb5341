using UnityEngine;

/// <summary>
/// The UI root's size and coordinates. The root is the screen, unscaled: a widget's world position is its
/// position in root coordinates.
/// </summary>
public static class UIRootUtils
{
	public static float Width { get { return Screen.width; } }
	public static float Height { get { return Screen.height; } }

	public static Vector3 RootCoordinates(Vector3 aWorldPosition)
	{
		return aWorldPosition;
	}
}
