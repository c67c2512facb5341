using UnityEngine;

public class CarDashboardController : MonoBehaviour
{
	public UISprite Rpm;

	public float MaxRpmValue = 8000.0F;
	public float MinRpmValue = 100.0F;
	public float MaxRpmFillValue = 0.75f;
	public float MinRpmFillValue = 0.01f;

	float mRPM = 0.0f;
	float mRpmSlope = 0.0F;
	int mGear = 0;
	int mSpeed = 0;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	
}
