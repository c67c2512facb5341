/*
 * Declares a MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class UIInputCalibration : MonoBehaviour 
{
	//--------------------------------------------------
	void Start () 
	{
	
	}
	
	//--------------------------------------------------
	void Update () 
	{
	
	}
}
