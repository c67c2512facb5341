using UnityEngine;

/// <summary>
/// Scene singleton: the scene's instance of T, or a new GameObject named after T holding one.
/// </summary>
public class DRAVATROSingleManager<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
				if (mInstance == null)
				{
					mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return mInstance;
		}
	}
}
