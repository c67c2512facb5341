/*
 * Defines the sample and record types and records a car's path. After StartRecord, CarRecorder's
 * Update appends a RecordElement holding pose, steer angle and race time whenever
 * RemainingRaceTime has moved more than Tools.RECORD_INTERVAL since the last sample. StopRecord
 * fills the metadata slots and can write the record, one value per line, to a file in the
 * persistent data path named by Tools.GetFileName. The line order matches what CarPlayer's loader
 * reads back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Recording
{
	/// <summary>
	/// One sample of a recorded path.
	/// </summary>
	public struct RecordElement
	{
		public Vector3 mPosition;
		public Quaternion mRotation;
		public float mSteerAngle;
		/// <summary>
		/// RemainingRaceTime when the sample was taken, or 0 for the first one; CarPlayer compares
		/// it with its own time argument to advance.
		/// </summary>
		public float mTime;
		
		public RecordElement(Vector3 aPosition, Quaternion aRotation, float aSteerAngle, float aTime)
		{
			mTime = aTime;
			mPosition = aPosition;
			mRotation = aRotation;
			mSteerAngle = aSteerAngle;
		}
	}

	/// <summary>
	/// As CarRecorder fills the slots, float slot 0 holds the distance travelled, float slot 1 the
	/// sample interval, and int slot 1 Config.Game.SoftwareVersion; the rest get fixed values.
	/// </summary>
	public class RecordData
	{
		// this block for meta data
		public bool mBoolMetaData0;
		public float mFloatMetaData0;
		public int mIntMetaData0;
		public string mStringMetaData0;
		public bool mBoolMetaData1;
		public float mFloatMetaData1;
		public int mIntMetaData1;
		public string mStringMetaData1;
		public bool mBoolMetaData2;
		public float mFloatMetaData2;
		public int mIntMetaData2;
		public string mStringMetaData2;
		
		public String mObjectName;
		/// <summary>
		/// A bare file name when set by CarRecorder, a full path when set by CarPlayer's loader.
		/// </summary>
		public String mFileName;
		/// <summary>
		/// Neither saved nor loaded by the file code here.
		/// </summary>
		public RecordManager.RecordRaceMode mRaceMode;

		public List<RecordElement> RecordList;
		
		public RecordData()
		{
			// Created here so the recorder and the loader can append without a null check.
			RecordList = new List<RecordElement>();
		}
	}
	
	public static class Tools
	{
		/// <summary>
		/// Public and writable; the recorder compares against it and stores it in mFloatMetaData1,
		/// so playback uses the interval a record was made with.
		/// </summary>
		public static float RECORD_INTERVAL = 0.16F;
		
		/// <summary>
		/// Builds level_vehicle_mode: with level "A", vehicle "B" and RaceMode 1 it returns
		/// "A_B_chge"; any RaceMode other than 1 gives "srvl".
		/// </summary>
		public static string GetFileName()
		{
			string level = DRAVATROSingletone<GameScenario>.Instance.Level;
			string vehicle = DRAVATROSingletone<GameScenario>.Instance.Vehicle;

			int rm = DRAVATROSingleManager<GameManager>.Instance.RaceMode;
			string racemodestring = "srvl";

			switch(rm)
			{
			case 0:
				racemodestring = "srvl";
				break;
			case 1:
				racemodestring = "chge";
				break;
			}

			return level + "_" + vehicle + "_" + racemodestring;
		}
		
		public static string GetObjectName()
		{
			return DRAVATROSingletone<GameScenario>.Instance.Vehicle;
		}
	}

	[RequireComponent(typeof(Rigidbody))]
	public class CarRecorder : MonoBehaviour
	{
		bool mRecord = false;
		
		RecordData mCurrentRecordData = null;
		
		/// <summary>
		/// RemainingRaceTime at the last sample taken.
		/// </summary>
		float mRecordTimer = 0.0F;
		
		CarController mCarController = null;
		// Use this for initialization
		void Start ()
		{
			// Null when there is no CarController, in which case Record stores a steer angle of 0.
			mCarController = this.GetComponent<CarController>();
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(Time.timeScale > 0.1f && mRecord)
			{
				float recordedTime = DRAVATROSingleManager<GameManager>.Instance.RemainingRaceTime;
				// The gap must strictly exceed the interval.
				if(recordedTime - mRecordTimer > Tools.RECORD_INTERVAL)
				{
					mRecordTimer = recordedTime;
					Record(recordedTime);
				}
			}
		}
		
		/// <summary>
		/// Does nothing while recording; otherwise drops the previous record and takes a first
		/// sample at time 0 before Update begins sampling.
		/// </summary>
		public void StartRecord()
		{
			if(mRecord)
			{
				return;
			}
			
			mCurrentRecordData = new RecordData();
			mCurrentRecordData.mObjectName = Tools.GetObjectName();
			mCurrentRecordData.mFileName = Tools.GetFileName();
			mRecordTimer = 0.0F;
			Record(0.0F);
			mRecord = true;
		}

		/// <summary>
		/// Returns false until StartRecord has run; it checks the path the current record would be
		/// saved to.
		/// </summary>
		public bool IsRecordedBefore()
		{
			if(mCurrentRecordData == null)
			{
				return false;
			}
			
			String path = UnityEngine.Application.persistentDataPath + "/" + mCurrentRecordData.mFileName;
			
			return System.IO.File.Exists (path);
		}

		/// <summary>
		/// Returns null when not recording; otherwise returns the record whether or not it was
		/// saved.
		/// </summary>
		public RecordData StopRecord(bool aSaveToDisk, float aDistanceTravelled)
		{
			if(!mRecord)
			{
				return null;
			}
			
			mRecord = false;
			
			if( mCurrentRecordData != null )
			{
				mCurrentRecordData.mBoolMetaData0 = false;
				mCurrentRecordData.mFloatMetaData0 = aDistanceTravelled;
				mCurrentRecordData.mIntMetaData0 = -1;
				mCurrentRecordData.mStringMetaData0 = "x";
				
				mCurrentRecordData.mBoolMetaData1 = false;
				// Stored so CarPlayer plays the record back with the interval it was made with.
				mCurrentRecordData.mFloatMetaData1 = Tools.RECORD_INTERVAL;
				mCurrentRecordData.mIntMetaData1 = Config.Game.SoftwareVersion;
				mCurrentRecordData.mStringMetaData1 = "y";

				mCurrentRecordData.mBoolMetaData2 = false;
				mCurrentRecordData.mFloatMetaData2 = -1.0f;
				mCurrentRecordData.mIntMetaData2 = -1;
				mCurrentRecordData.mStringMetaData2 = "z";
				
				if(aSaveToDisk)
				{
					this.SaveRecord(mCurrentRecordData);
				}
			}
			
			return mCurrentRecordData;
		}
		
		public RecordData RecordData
		{
			get
			{
				return mCurrentRecordData;
			}
		}

		private void Record(float aTime)
		{
			float leftSteerAngle = 0.0f;

			if(mCarController != null)
			{
				leftSteerAngle = mCarController.GetLeftSteerAngleVisual();
			}

			// Stores the world-space pose; CarPlayer applies these values as local position and
			// rotation.
			RecordElement elem = new RecordElement(this.transform.position, this.transform.rotation, leftSteerAngle, aTime);
			mCurrentRecordData.RecordList.Add(elem);
		}
		
		private void SaveRecord(RecordData aData)
		{
			StreamWriter streamWriter = null;
			
			String path = UnityEngine.Application.persistentDataPath + "/" + aData.mFileName;
			
			// File.CreateText overwrites any existing file at this path.
			streamWriter = File.CreateText(path);
			if(streamWriter != null)
			{
				int count = aData.RecordList.Count;
				
				// The count comes first so the loader knows how many nine-line samples follow the
				// 13-line header.
				streamWriter.WriteLine(String.Empty + count);
				
				streamWriter.WriteLine(String.Empty + aData.mObjectName);
				
				streamWriter.WriteLine(String.Empty + aData.mBoolMetaData0);
				streamWriter.WriteLine(String.Empty + aData.mFloatMetaData0);
				streamWriter.WriteLine(String.Empty + aData.mIntMetaData0);
				streamWriter.WriteLine(String.Empty + aData.mStringMetaData0);
				
				streamWriter.WriteLine(String.Empty + aData.mBoolMetaData1);
				streamWriter.WriteLine(String.Empty + aData.mFloatMetaData1);
				streamWriter.WriteLine(String.Empty + aData.mIntMetaData1);
				streamWriter.WriteLine(String.Empty + aData.mStringMetaData1);
				
				streamWriter.WriteLine(String.Empty + aData.mBoolMetaData2);
				streamWriter.WriteLine(String.Empty + aData.mFloatMetaData2);
				streamWriter.WriteLine(String.Empty + aData.mIntMetaData2);
				streamWriter.WriteLine(String.Empty + aData.mStringMetaData2);
				
				for(int i = 0; i < count; ++i)
				{
					RecordElement recordedElem = aData.RecordList[i];
					
					streamWriter.WriteLine(String.Empty + recordedElem.mPosition.x);
					streamWriter.WriteLine(String.Empty + recordedElem.mPosition.y);
					streamWriter.WriteLine(String.Empty + recordedElem.mPosition.z);
					
					// w is written before x, y, z, in the order the loader reads.
					streamWriter.WriteLine(String.Empty + recordedElem.mRotation.w);
					streamWriter.WriteLine(String.Empty + recordedElem.mRotation.x);
					streamWriter.WriteLine(String.Empty + recordedElem.mRotation.y);
					streamWriter.WriteLine(String.Empty + recordedElem.mRotation.z);
					
					streamWriter.WriteLine(String.Empty + recordedElem.mSteerAngle);
					streamWriter.WriteLine(String.Empty + recordedElem.mTime);
				}
				
				streamWriter.Close();
			}
		}
	}
}
