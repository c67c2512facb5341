using UnityEngine;

/// <summary>
/// Plain singleton: one lazily created instance for the whole run.
/// </summary>
public class DRAVATROSingletone<T> : Object where T : DRAVATROSingletone<T>, new()
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (ReferenceEquals(mInstance, null))
			{
				mInstance = new T();
			}
			return mInstance;
		}
	}
}
