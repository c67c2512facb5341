/*
 * A Unity component whose Awake method is empty, so attaching it does nothing at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableIphone : MonoBehaviour
{
	private void Awake()
	{

	}
}
