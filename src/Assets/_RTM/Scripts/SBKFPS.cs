using UnityEngine;

/// <summary>Frames a second, averaged over the frames since the last call.</summary>
public class SBKFPS : DRAVATROSingletone<SBKFPS>
{
	private int mLastFrame;
	private float mLastTime;

	public float GetAverageFPS()
	{
		float fps = (Time.frameCount - mLastFrame) / (Time.realtimeSinceStartup - mLastTime);
		mLastFrame = Time.frameCount;
		mLastTime = Time.realtimeSinceStartup;
		return fps;
	}
}
