using UnityEngine;

/// <summary>
/// The skid marks the wheels leave: each mark is numbered in a ring of MaxMarks and joins the skid's
/// previous mark. Skid marks are graphics only; nothing is drawn here.
/// </summary>
public class SkidmarkManager : DRAVATROSingleManager<SkidmarkManager>
{
	public int MaxMarks = 1024;

	private int mMarkCount;

	public int AddSkidMark(Vector3 aPosition, Vector3 aNormal, float aIntensity, int aLastIndex)
	{
		int index = mMarkCount % MaxMarks;
		mMarkCount++;
		return index;
	}

	/// <summary>The world shifted back by aDelta along the road; the marks, drawn nowhere here, keep no positions to move.</summary>
	public void ShiftSkidMarks(float aDelta)
	{
	}
}
