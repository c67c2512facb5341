using UnityEngine;

/// <summary>Counts a label from one number to another over the given time.</summary>
public class PointsCounter
{
	public enum EPointsCounterFormat
	{
		INTEGER
	}

	public PointsCounter(string aPrefix, UILabel aLabel, EPointsCounterFormat aFormat, float aFrom, float aTo, float aTime)
	{
		UITools.Animate(() => aLabel, aTime, 0.0f, 0, () => t => aLabel.text = aPrefix + Mathf.RoundToInt(Mathf.Lerp(aFrom, aTo, t)), null);
	}
}
