using UnityEngine;

/// <summary>Holds the skid marks left on the road; they move with the road when the world shifts back.</summary>
public class SkidmarkManager : DRAVATROSingleManager<SkidmarkManager>
{
	public void ShiftSkidMarks(float aDelta)
	{
		foreach (Transform mark in transform)
		{
			mark.position += new Vector3(0f, 0f, aDelta);
		}
	}
}
