/*
 * Shows and hides a recorded vehicle played back by a CarPlayer on the same object, either as a
 * ghost or as a replay. For ghosts, Init takes the first renderer's shared material and the player
 * vehicle's transform. A coroutine started by SetVehicleEnable(true) then fades the tint with
 * distance to that vehicle. Playback control is passed through to CarPlayer; when it finishes,
 * playback is stopped and OnFinishedEvent is raised, but only if something is subscribed. Init
 * runs from Start unless it was called earlier, and it leaves the vehicle hidden.
 */
using System;
using System.Collections;
using Recording;
using UnityEngine;

public class GhostVehicleController : MonoBehaviour {

	public event Action OnFinishedEvent;

	public enum ENonPhysicalVehicleType
	{
		GHOST = 0,
		REPLAY = 1
	}

	public ENonPhysicalVehicleType NonPhysicalVehicleType;

	public Color mGhostColor;
	private Transform mOriginOfGhostTransform;
	private Renderer[] mRenderers;
	private Material mGhostMateral;

	private CarPlayer mCarPlayer;
	private float mUpdateVisibilityInterval = 0.05f;
	private bool mUpdateGhostVisibilityIsRunning;
	private IEnumerator mUpdateGhostVisibilityRoutine;
	private bool mIsGhostVehicleEnabled;

	private bool mInitiated;

	void Start()
	{
		if (!mInitiated) {
			Init();
		}
	}

	public void Init()
	{
		mRenderers = GetComponentsInChildren<Renderer>();
		if (this.NonPhysicalVehicleType == ENonPhysicalVehicleType.GHOST) {
			// The tint is set on the shared material, so every renderer using that material fades
			// together.
			mGhostMateral = mRenderers [0].sharedMaterial;
			mOriginOfGhostTransform = DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.transform;
			SetGhostAlpha (0.0f);
		} 
		SetVehicleEnable (false);

		mCarPlayer = GetComponent <CarPlayer>();
		if (mCarPlayer != null) {
			// Without a subscriber, the player is not stopped here.
			mCarPlayer.OnFinishedEvent += () => {
				if (OnFinishedEvent != null) {
					mCarPlayer.StopPlay ();
					OnFinishedEvent();
				}
			};
		}
		mInitiated = true;
	}
		
	private IEnumerator UpdateGhostVisibility ()
	{
		// Runs only for ghosts; for replays the coroutine ends at once.
		if (this.NonPhysicalVehicleType == ENonPhysicalVehicleType.GHOST) {
			while (true) {
				float squareDist = (mOriginOfGhostTransform.position - transform.position).sqrMagnitude;
				// Works on squared distance. Under 3 the ghost is clear and is rechecked every
				// 0.03 s. From 3 to 80 the tint goes from a clear copy toward mGhostColor, with
				// 41.5 at halfway. Farther away, only the polling slows, to 0.2 s and then 0.5 s,
				// and the tint stays as it was.
				if (squareDist < 3) {
					if (mGhostMateral != null) {
						SetGhostAlpha (0f);
						mUpdateVisibilityInterval = 0.03f;
					}
				} else if (squareDist < 80) {
					if (mGhostMateral != null) {
						Color aColor = mGhostMateral.GetColor ("_TintColor");
						aColor.a = 0f;
						aColor = Color.Lerp (aColor, mGhostColor, (squareDist - 3) / 77f);
						mGhostMateral.SetColor ("_TintColor", aColor);
					}
					mUpdateVisibilityInterval = 0.05f;
				} else if (squareDist < 400) {
					mUpdateVisibilityInterval = 0.2f;
				} else {
					mUpdateVisibilityInterval = 0.5f;
				}

				yield return new WaitForSeconds(mUpdateVisibilityInterval);
			}
		}
	}
	
	private void SetGhostAlpha (float alpha)
	{
		if (this.NonPhysicalVehicleType == ENonPhysicalVehicleType.GHOST) {
			Color aColor = mGhostMateral.GetColor ("_TintColor");
			aColor.a = alpha;
			mGhostMateral.SetColor ("_TintColor", aColor);
		}
	}
	
	public void SetVehicleEnable (bool enabled)
	{
		foreach (Renderer aRenderer in mRenderers) {
			aRenderer.enabled = enabled;
		}

		if (this.NonPhysicalVehicleType == ENonPhysicalVehicleType.GHOST) {
			if (enabled) {
				// The running flag keeps repeated enables from starting a second coroutine.
				if (!mUpdateGhostVisibilityIsRunning) {
					mUpdateGhostVisibilityIsRunning = true;
					mUpdateGhostVisibilityRoutine = UpdateGhostVisibility ();
					StartCoroutine (mUpdateGhostVisibilityRoutine);
				}
			} else {
				mUpdateGhostVisibilityIsRunning = false;
				if (mUpdateGhostVisibilityRoutine != null) {
					StopCoroutine (mUpdateGhostVisibilityRoutine);
					mUpdateGhostVisibilityRoutine = null;
				}
			}
			mIsGhostVehicleEnabled = enabled;
		}
	}
	
	public void SetRecordData(RecordData aRecordData)
	{
		if (mCarPlayer != null) {
			mCarPlayer.SetRecordData (aRecordData);
		}
	}

	public void SeekIndex(int index)
	{
		if (mCarPlayer != null) {
			mCarPlayer.SeekIndex (index);
		}
	}
	
	public void SetPlaySpeed(float speed)
	{
		mCarPlayer.SetPlaySpeed (speed);
	}

	public void StartPlay(bool reset = true, RecordData aRecordData = null)
	{
		// The record data is always passed on, so calling without it hands null to the player. The
		// vehicle is shown only if the player reports a successful start.
		mCarPlayer.SetRecordData (aRecordData);
		bool success = mCarPlayer.StartPlay (reset);
		if (success) {
			this.SetVehicleEnable (true);
		}
	}
	
	public void StopPlay()
	{
		// Replays stay visible after stopping; only ghosts are hidden.
		if (this.NonPhysicalVehicleType == ENonPhysicalVehicleType.GHOST) {
			SetVehicleEnable (false);
		}
		mCarPlayer.StopPlay ();
		mIsGhostVehicleEnabled = false;
	}
	
	public bool IsGhostVehicleEnabled()
	{
		return mIsGhostVehicleEnabled;
	}
}
