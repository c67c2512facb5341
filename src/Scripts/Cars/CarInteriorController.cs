/*
 * Drives the cockpit visuals of a player car. Each frame it reads speed from CarControl and
 * applies the steering and handbrake poses that callers store through SetSteer and SetHandbrake.
 * When DashboardEnabled is set, it also refreshes the RPM gauge, the gear and speed labels and
 * three RPM lamps. A gear shift runs a short coroutine that tilts the gear lever and brings it
 * back. Disabling or destroying the component stops its coroutines and zeroes both lever
 * rotations.
 */
using UnityEngine;
using System.Collections;

public class CarInteriorController : MonoBehaviour 
{
		private Quaternion mInitialGearLeverRotation;
		private Quaternion mUpGearLeverRotation;
		private Quaternion mDownGearLeverRotation;
		private Quaternion mTargetHandBrakeRotation;
		private Quaternion mTargetSteeringRotation;
		public PlayerVehicleController CarControl;
		public GameObject SteeringWheel;
		public GameObject GearLever;
		public GameObject HandBrakeLever;
		public float GearMoveAngle = 8f;
		private float SteeringWheelAngle = 47f;
		public float HandBrakeAngle = 10f;
		private float mHandbrakeValue;
		public bool DashboardEnabled;
		public float MaxRpmValue = 8000f;
		public float MinRpmValue = 100f;
		public float MidRpmValue = 5500f;
		public float MaxRpmFillValue = 0.75f;
		public float MinRpmFillValue = 0.01f;
		public float MidRpmFillValue = 0.41f;
		public float LowRPM = 4500f;
		public float MidRPM = 5750f;
		public float HighRPM = 6750f;
		private float mRPM;
		private float mRpmSlope;
		public UISprite RpmSprite;
		public UILabel SpeedLabel, GearLabel;
		private int mGear;
		private float mSpeed;
		public UISprite LowRPMOn;
		public UISprite MidRPMOn;
		public UISprite HighRPMOn;
		private float[] mOldSteers = new float[4];
		private float[] mOldSteerVels = new float[4];

		private void Start()
		{
				Init();
		}

		private void OnDisable()
		{
				UnInit();
		}

		private void OnDestroy()
		{
				UnInit();
		}

		private void Init()
		{
				if (GearLever != null) {
						mInitialGearLeverRotation = GearLever.transform.localRotation;
						// The shift poses are absolute local rotations of plus or minus
						// GearMoveAngle about X, not offsets from the cached starting pose.
						mUpGearLeverRotation = Quaternion.Euler(new Vector3(-GearMoveAngle, 0f, 0f));
						mDownGearLeverRotation = Quaternion.Euler(new Vector3(GearMoveAngle, 0f, 0f));
				}
				mHandbrakeValue = 0f;
				float rpmRange = MaxRpmValue - MinRpmValue;
				float fillRange = MaxRpmFillValue - MinRpmFillValue;
				mRpmSlope = fillRange / rpmRange;
		}

		private void UnInit()
		{
				StopAllCoroutines();
				mHandbrakeValue = 0f;
				if (HandBrakeLever != null) {
						HandBrakeLever.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				}
				if (GearLever != null) {
						GearLever.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				}
		}

		public void Update()
		{
				mSpeed = CarControl.GetSpeed();
				if (SteeringWheel != null) {
						SteeringWheel.transform.localRotation = mTargetSteeringRotation;
				}
				if (HandBrakeLever != null) {
						// Maps the smoothed handbrake value linearly onto X: with the default
						// HandBrakeAngle of 10, a value of 1 tilts the lever to -10 degrees.
						HandBrakeLever.transform.localRotation = Quaternion.Euler(new Vector3(-mHandbrakeValue * HandBrakeAngle, 0f, 0f));
				}
				if (DashboardEnabled) {
						UpdateDashboard();
				}
		}

		/// <summary>
		/// The RPM gauge is piecewise linear, with its breakpoint at MidRpmValue. With the
		/// defaults, 2800 rpm gives (2800-100)*(0.40/5400)+0.01, about 0.21 fill, and 6750 rpm
		/// gives (6750-5500)*(0.34/2500)+0.41, about 0.58 fill.
		/// </summary>
		private void UpdateDashboard()
		{
				if (RpmSprite != null) {
						mRPM = CarControl.GetRPM();
						if (mRPM > MidRpmValue) {
								float upperRpmRange = MaxRpmValue - MidRpmValue;
								float upperFillRange = MaxRpmFillValue - MidRpmFillValue;
								mRpmSlope = upperFillRange / upperRpmRange;
								RpmSprite.fillAmount = (mRPM - MidRpmValue) * mRpmSlope + MidRpmFillValue;
						} else {
								float lowerRpmRange = MidRpmValue - MinRpmValue;
								float lowerFillRange = MidRpmFillValue - MinRpmFillValue;
								mRpmSlope = lowerFillRange / lowerRpmRange;
								RpmSprite.fillAmount = (mRPM - MinRpmValue) * mRpmSlope + MinRpmFillValue;
						}
				}
				if (GearLabel != null) {
						GearLabel.text = CarControl.GetGearStr();
				}
				if (SpeedLabel != null) {
						SpeedLabel.text = Mathf.RoundToInt(mSpeed).ToString();
				}
				// mRPM is refreshed only inside the RpmSprite branch, so these lamps compare
				// against whatever value it last held.
				if (LowRPMOn != null) {
						LowRPMOn.enabled = (mRPM > LowRPM);
				}
				if (MidRPMOn != null) {
						MidRPMOn.enabled = (mRPM > MidRPM);
				}
				if (HighRPMOn != null) {
						HighRPMOn.enabled = (mRPM > HighRPM);
				}
		}

		private void UpdateAnalogDashboard()
		{
		}

		public void SetSteer(float steer)
		{
				if (base.enabled) {
						// Only stores the pose: a steer of 1 turns the wheel 47 degrees about Z,
						// and Update applies it on the next frame.
						mTargetSteeringRotation = Quaternion.Euler(new Vector3(0f, 0f, SteeringWheelAngle * steer));
				}
		}

		public void SetHandbrake(float handBrake)
		{
				if (base.enabled) {
						if (HandBrakeLever != null) {
								// Eases toward the requested value at a rate of deltaTime*15 per
								// call, so the lever settles only if this is called every frame.
								mHandbrakeValue = Mathf.Lerp(mHandbrakeValue, handBrake, Time.deltaTime * 15f);
						}
				}
		}

		public void ShiftGearUp()
		{
				if (base.enabled) {
						if (GearLever != null) {
								// Stops any running shift so that the new swing starts from the
								// lever's present rotation.
								StopCoroutine("GearRotateCoroutine");
								StartCoroutine(GearRotateCoroutine(GearLever.transform.localRotation, mUpGearLeverRotation, mInitialGearLeverRotation, 0.10f));
						}
				}
		}

		public void ShiftGearDown()
		{
				if (base.enabled) {
						if (GearLever != null) {
								StopCoroutine("GearRotateCoroutine");
								StartCoroutine(GearRotateCoroutine(GearLever.transform.localRotation, mDownGearLeverRotation, mInitialGearLeverRotation, 0.10f));
						}
				}
		}

		/// <summary>
		/// Runs two phases of about duration seconds each, first from current to target and then
		/// from target back to normal. With duration 0.10, t gains deltaTime*10 per frame.
		/// </summary>
		private IEnumerator GearRotateCoroutine(Quaternion current, Quaternion target, Quaternion normal, float duration)
		{
				float rate = 1f / duration;
				float t = 0f;
				while (t < 1.0) {
						t += Time.deltaTime * rate;
						if (GearLever != null) {
								GearLever.transform.localRotation = Quaternion.Slerp(current, target, t);
						}
						yield return 0;
				}
				t = 0f;
				while (t < 1.0) {
						t += Time.deltaTime * rate;
						if (GearLever != null) {
								GearLever.transform.localRotation = Quaternion.Slerp(target, normal, t);
						}
						yield return 0;
				}
				// Snaps exactly to the resting pose in case the last frame's t overshot 1.
				if (GearLever != null) {
						GearLever.transform.localRotation = normal;
				}
				yield return null;
		}
}
