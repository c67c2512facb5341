using System;
using UnityEngine;

/// <summary>
/// The race camera, on "PlayCamera": follows the view point of the camera mode on the player's vehicle
/// (1 above, 2 chase, 3 driver, 4 hood) with the offsets the vehicle gives it; after a crash it rolls on,
/// slowing down, and calls back when the given time is up.
/// </summary>
public class CameraController : MonoBehaviour
{
	private Transform[] mViews;
	private CameraFollowData mFollowData = new CameraFollowData();
	private Camera mCamera;
	private int mCameraMode = eCarCameraModes.ABOVE;
	private bool mGameOver;
	private float mGameOverSpeed;
	private float mGameOverDeceleration;

	public void Init(Transform aTop, Transform aDriver, Transform aHood, Transform aBack, IVehicleControlInterface aVehicle)
	{
		mViews = new Transform[] { aTop, aBack, aDriver, aHood };
		mCamera = GetComponent<Camera>();
	}

	public void SetCameraMode(int aCameraMode)
	{
		mCameraMode = aCameraMode;
		mGameOver = false;
	}

	public void SetCameraFollowData(CameraFollowData aFollowData)
	{
		mFollowData = aFollowData;
	}

	public void Shift(float aDelta)
	{
		transform.position += new Vector3(0f, 0f, aDelta);
	}

	public void GameOver(float aSpeedMs, float aDuration, Action onComplete)
	{
		mGameOver = true;
		mGameOverSpeed = aSpeedMs;
		mGameOverDeceleration = aSpeedMs / aDuration;
		new DelayedInvoke(this, aDuration, onComplete);
	}

	private void LateUpdate()
	{
		if (mGameOver)
		{
			mGameOverSpeed = Mathf.MoveTowards(mGameOverSpeed, 0f, mGameOverDeceleration * Time.deltaTime);
			transform.position += new Vector3(0f, 0f, mGameOverSpeed * Time.deltaTime);
			return;
		}

		Transform view = mViews[Mathf.Clamp(mCameraMode - 1, 0, mViews.Length - 1)];
		CameraFollowData.CameraOffsets offsets = mCameraMode >= 3 ? mFollowData.Inside : mFollowData.Back;
		transform.position = view.position + view.up * offsets.CameraHeight + view.right * offsets.CameraStrafe
			- view.forward * offsets.CameraFar + mFollowData.Shake;
		transform.rotation = view.rotation * Quaternion.Euler(offsets.CameraTilt, 0f, 0f);
		mCamera.fieldOfView = offsets.CameraFOV;
	}
}
