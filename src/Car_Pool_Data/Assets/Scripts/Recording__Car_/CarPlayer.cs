/*
 * Replays a recorded car path on this object's transform. The record comes from SetRecordData or,
 * at Start, from a text file in the persistent data path named by Tools.GetFileName and parsed by
 * LoadRecordFromDisk. After StartPlay sets mPlay, Update calls Play every frame with the elapsed
 * race time and a scaled frame time. Play blends between the current and next samples, smooths the
 * transform toward that target, and derives the local velocity, acceleration, speed and steer
 * angle that the getters return. Once the last sample is reached, Play raises OnFinishedEvent.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security;

namespace Recording
{
	[RequireComponent(typeof(Rigidbody))]
	public class CarPlayer : MonoBehaviour
	{
		/// <summary>
		/// Play multiplies both its elapsed time and its frame time by this value; SetPlaySpeed
		/// keeps it above 0.01.
		/// </summary>
		float mPlaySpeed = 1.0f;
		
		RecordData mPlayingRecordData = null;

		/// <summary>
		/// Sample spacing used for blending and smoothing; it is replaced by the record's
		/// mFloatMetaData1 when that value is positive.
		/// </summary>
		float mRecordedInterval = Tools.RECORD_INTERVAL;

		bool mPlay = false;
		/// <summary>
		/// Index of the sample Play blends from; the blend always targets the sample at mPlayIndex
		/// + 1.
		/// </summary>
		int mPlayIndex = 0;
		/// <summary>
		/// Blend factor toward the next sample, clamped to 1 in Play and raised by deltaTime /
		/// mRecordedInterval per call, e.g. 0.016 / 0.16 adds 0.1 each frame.
		/// </summary>
		float mInterpolationValue = 0.0F;
		/// <summary>
		/// test times mRecordedInterval is the smoothing time of every SmoothDamp in Play (1.7 *
		/// 0.16 = 0.272); test2 is the maximum speed passed to the position SmoothDamp.
		/// </summary>
		public float test = 1.7f;
		public float test2 = 2000000f;

		/// <summary>
		/// Damping velocities that SmoothDamp and SmoothDampAngle carry between frames, so they
		/// must persist across Play calls.
		/// </summary>
		float mSmoothVelocityForSteeringAngle;
		Vector3 mSmoothVelocity;
		Vector3 mSmoothRotationVelocity;

		Vector3 mLocalVelocity;
		Vector3 mLocalAcceleration;
		float mVehicleSpeed;
		float mVehicleSignedSpeed;
		float mSteerAngle;

		/// <summary>
		/// RemainingRaceTime captured by StartPlay; Update subtracts it from the current
		/// RemainingRaceTime to form Play's time argument.
		/// </summary>
		float mStartPlayTime = 0;

		public event Action OnFinishedEvent;

		void Awake()
		{

		}
		
		// Use this for initialization
		void Start ()
		{
			// Loads from disk only when SetRecordData has not already supplied a record before
			// Start runs.
			if(mPlayingRecordData == null)
			{
				String filename = Application.persistentDataPath + "/" + Tools.GetFileName();
				mPlayingRecordData = LoadRecordFromDisk(filename);

				// LoadRecordFromDisk returns null for a missing or unparsable file, and StartPlay
				// then returns false.
				if(mPlayingRecordData != null && mPlayingRecordData.mFloatMetaData1 > 0.0F)
				{
					mRecordedInterval = mPlayingRecordData.mFloatMetaData1;
				}
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Nothing plays while time is nearly paused; the frame time is divided by
			// Config.Game.TimeScale before Play scales it again by mPlaySpeed.
			if(Time.timeScale > 0.1f && mPlay)
			{
				Play(DRAVATROSingleManager<GameManager>.Instance.RemainingRaceTime - mStartPlayTime, Time.deltaTime / Config.Game.TimeScale);
			}
		}
		
		public void SetRecordData(RecordData aRecordData)
		{
			if(aRecordData != null)
			{
				mPlayingRecordData = aRecordData;
				
				if(mPlayingRecordData.mFloatMetaData1 > 0.0F)
				{
					mRecordedInterval = mPlayingRecordData.mFloatMetaData1;
				}
				else
				{
					// Falling back to the default keeps a previous record's interval from carrying
					// over.
					mRecordedInterval = Tools.RECORD_INTERVAL;
				}
			}
		}
		
		/// <summary>
		/// Out-of-range indices, or a missing record, are ignored; the transform snaps with no
		/// smoothing, and StartPlay(false) continues from this index.
		/// </summary>
		public void SeekIndex(int index)
		{
			if(mPlayingRecordData != null && index < mPlayingRecordData.RecordList.Count && index >= 0)
			{
				transform.localPosition = mPlayingRecordData.RecordList[index].mPosition;
				transform.localRotation = mPlayingRecordData.RecordList[index].mRotation;
				mPlayIndex = index;
			}
		}
		
		/// <summary>
		/// Returns false while already playing; otherwise returns true only when a record is
		/// present. Passing false for reset keeps mPlayIndex, e.g. after SeekIndex.
		/// </summary>
		public bool StartPlay(bool reset = true)
		{
			if(mPlay)
			{
				return false;
			}
			
			if(reset)
			{
				mPlayIndex = 0;
			}

			if(mPlayingRecordData != null)
			{
				mStartPlayTime = DRAVATROSingleManager<GameManager>.Instance.RemainingRaceTime;
				mPlay = true;
			}
			
			return mPlay;
		}
		
		public void StopPlay()
		{
			if(!mPlay)
			{
				return;
			}
			mPlay = false;
		}
		
		public void SetPlaySpeed(float speed)
		{
			if(speed > 0.01F)
			{
				mPlaySpeed = speed;
			}
		}
		
		public Vector3 GetLocalAcceleration()
		{
			return mLocalAcceleration;
		}
		
		public Vector3 GetLocalVelocity()
		{
			return mLocalVelocity;
		}
		
		public float GetSpeed()
		{
			return mVehicleSpeed;
		}
		
		public float GetSignedSpeed()
		{
			return mVehicleSignedSpeed;
		}
		
		public float GetSteerAngle()
		{
			return mSteerAngle;
		}
		
		private void Play(float aTime, float deltaTime)
		{
			// The check runs on the unscaled frame time, before mPlaySpeed is applied.
			if(deltaTime < 0.001f) // too small value may cause numeric problem
			{
				return ;
			}
			
			aTime *= mPlaySpeed;
			deltaTime *= mPlaySpeed;
			
			Vector3 lastRecordedPosition = transform.localPosition;
			Quaternion lastRecordedRotation = transform.localRotation;
			float lastRecordedSteerAngle = 0f;
			
			Vector3 nextRecordedPosition = transform.localPosition;
			Quaternion nextRecordedRotation = transform.localRotation;
			float nextRecordedSteerAngle = 0.0f;
			
			// A next sample is needed to blend toward, so with N samples this branch runs only for
			// indices 0 to N-2.
			if(mPlayIndex < mPlayingRecordData.RecordList.Count - 1)
			{
				RecordElement nextRecordElement = mPlayingRecordData.RecordList[mPlayIndex + 1];
				nextRecordedPosition = nextRecordElement.mPosition;
				nextRecordedRotation = nextRecordElement.mRotation;
				nextRecordedSteerAngle = nextRecordElement.mSteerAngle;

				RecordElement currRecordElement = mPlayingRecordData.RecordList[mPlayIndex];
				lastRecordedPosition = currRecordElement.mPosition;
				lastRecordedRotation = currRecordElement.mRotation;
				lastRecordedSteerAngle = currRecordElement.mSteerAngle;
				
				if(mInterpolationValue > 1.0F)
				{
					mInterpolationValue = 1.0F;
				}
				
				// apply position
				{
					Vector3 addTime = Vector3.Lerp(lastRecordedPosition, nextRecordedPosition, mInterpolationValue);
					// Damping from the current position makes the car trail the blended target by
					// roughly test * mRecordedInterval.
					addTime = Vector3.SmoothDamp(transform.localPosition, addTime, ref mSmoothVelocity, test * mRecordedInterval, test2, deltaTime);
					
					{
						// Dividing by deltaTime / mPlaySpeed undoes the speed scaling: a 0.02
						// frame at speed 2 gives deltaTime 0.04, and 0.04 / 2 restores 0.02. The
						// result is then turned into the car's local axes using last frame's
						// rotation.
						Vector3 globalVelocity = (addTime - transform.localPosition) / (deltaTime / mPlaySpeed);
						globalVelocity = transform.InverseTransformDirection(globalVelocity);
								
						// Difference from the previous call's local velocity, which is zero before
						// the first call.
						mLocalAcceleration = (globalVelocity-mLocalVelocity) / (deltaTime / mPlaySpeed);
						mLocalVelocity = globalVelocity;
						
						// Scaled by 3.6, so 10 units per second reads as 36; the sign of local z
						// makes reversing negative.
						mVehicleSpeed = mLocalVelocity.magnitude * 3.6f;
						mVehicleSignedSpeed = mVehicleSpeed * Mathf.Sign(mLocalVelocity.z);
					}
					
					// apply steerAngle
					{
						float smoothSteer = Mathf.LerpAngle(lastRecordedSteerAngle, nextRecordedSteerAngle, mInterpolationValue);
						smoothSteer = Mathf.SmoothDampAngle(mSteerAngle, smoothSteer, ref mSmoothVelocityForSteeringAngle, test * mRecordedInterval);
						mSteerAngle = smoothSteer;
					}
					
					pos = addTime;
					// Quaternions are blended first, then each Euler axis is damped with
					// SmoothDampAngle so wrapping past 360 degrees takes the short way.
					rot = Quaternion.Lerp(lastRecordedRotation, nextRecordedRotation, mInterpolationValue);
					Vector3 nextRotationTargetEuler = rot.eulerAngles;
					Vector3 currRotationEuler = this.transform.localRotation.eulerAngles;
					currRotationEuler.x = Mathf.SmoothDampAngle(currRotationEuler.x, nextRotationTargetEuler.x, ref mSmoothRotationVelocity.x, test * mRecordedInterval );
					currRotationEuler.y = Mathf.SmoothDampAngle(currRotationEuler.y, nextRotationTargetEuler.y, ref mSmoothRotationVelocity.y, test * mRecordedInterval );
					currRotationEuler.z = Mathf.SmoothDampAngle(currRotationEuler.z, nextRotationTargetEuler.z, ref mSmoothRotationVelocity.z, test * mRecordedInterval );
					rot = Quaternion.Euler(currRotationEuler);
					
					mInterpolationValue += deltaTime / mRecordedInterval;
				}
				
				// Advances once the current sample's mTime, less deltaTime / mRecordedInterval, is
				// at or below aTime; blending then restarts at 0 from the new sample.
				if((currRecordElement.mTime - deltaTime / mRecordedInterval) <= aTime)
				{
					mPlayIndex++;
					mInterpolationValue = 0.0F;
				}

				transform.localPosition = pos;
				transform.localRotation = rot;
			}
			else
			{
				// mPlay stays true here, so the event is raised again on every later Update until
				// StopPlay is called.
				if(OnFinishedEvent != null)
				{
					OnFinishedEvent();
				}
			}
		}
		
		/// <summary>
		/// Play fills these each frame and then writes them to the transform.
		/// </summary>
		Vector3 pos;
		Quaternion rot;
		
		/// <summary>
		/// Reads a count line, the object name, and three groups of bool, float, int and string
		/// metadata, then nine lines per sample: position x, y, z, rotation w, x, y, z, steer and
		/// time. Returns null if the file is missing or any line fails to parse.
		/// </summary>
		private RecordData LoadRecordFromDisk(String aFileName)
		{
			RecordData loadedRecord = null;
			StreamReader streamReader = null;
			
			if(!System.IO.File.Exists(aFileName))
			{
				return null;
			}
			
			streamReader = File.OpenText(aFileName);
				
			bool retVal = true; // error checker

			if(streamReader != null)
			{
				String line = streamReader.ReadLine();
				
				int count = 0;
				// A count of zero leaves retVal true but loadedRecord null, so the method still
				// returns null.
				retVal = Int32.TryParse(line, out count) && retVal;
				if(retVal && count > 0)
				{
					loadedRecord = new RecordData();
								
					loadedRecord.mObjectName = streamReader.ReadLine();
					loadedRecord.mFileName = aFileName;
					
					line = streamReader.ReadLine();
					retVal = Boolean.TryParse(line, out loadedRecord.mBoolMetaData0) && retVal;
					line = streamReader.ReadLine();
					retVal = Single.TryParse(line, out loadedRecord.mFloatMetaData0) && retVal;
					line = streamReader.ReadLine();
					retVal = Int32.TryParse(line, out loadedRecord.mIntMetaData0) && retVal;
					loadedRecord.mStringMetaData0 = streamReader.ReadLine();
					
					line = streamReader.ReadLine();
					retVal = Boolean.TryParse(line, out loadedRecord.mBoolMetaData1) && retVal;
					line = streamReader.ReadLine();
					// CarPlayer uses this value as the sample interval.
					retVal = Single.TryParse(line, out loadedRecord.mFloatMetaData1) && retVal;
					line = streamReader.ReadLine();
					retVal = Int32.TryParse(line, out loadedRecord.mIntMetaData1) && retVal;
					loadedRecord.mStringMetaData1 = streamReader.ReadLine();
					
					line = streamReader.ReadLine();
					retVal = Boolean.TryParse(line, out loadedRecord.mBoolMetaData2) && retVal;
					line = streamReader.ReadLine();
					retVal = Single.TryParse(line, out loadedRecord.mFloatMetaData2) && retVal;
					line = streamReader.ReadLine();
					retVal = Int32.TryParse(line, out loadedRecord.mIntMetaData2) && retVal;
					loadedRecord.mStringMetaData2 = streamReader.ReadLine();
					
					float px = 0.0F;
					float py = 0.0F;
					float pz = 0.0F;
					float qx = 0.0F;
					float qy = 0.0F;
					float qw = 0.0F;
					float qz = 0.0F;
					float steer = 0.0F;
					float time = 0.0F;
					
					for(int i = 0; i < count; ++i)
					{
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out px) && retVal;
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out py) && retVal;
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out pz) && retVal;
							
						line = streamReader.ReadLine();
						// The file stores w before x, y, z, while the Quaternion constructor takes
						// x, y, z, w.
						retVal = Single.TryParse(line, out qw) && retVal;		
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out qx) && retVal;			
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out qy) && retVal;				
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out qz) && retVal;
						
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out steer) && retVal;
						line = streamReader.ReadLine();
						retVal = Single.TryParse(line, out time) && retVal;
							
						// retVal accumulates every parse, so the first failure ends the loop and
						// the whole record is discarded.
						if(retVal)
						{
							loadedRecord.RecordList.Add(new RecordElement(new Vector3(px, py, pz), new Quaternion(qx, qy, qz, qw), steer, time));	
						}
						else
						{
							Debug.Log("Error on Load Record from disk");
							break;
						}
					}
				}

				streamReader.Close();
			}
			
			if(!retVal)
			{
				return null;
			}
			
			return loadedRecord;
		}
	}
}
