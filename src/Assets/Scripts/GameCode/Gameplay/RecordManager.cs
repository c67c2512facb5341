/*
 * Samples a GameObject's position, rotation and a running clock every quarter second, saves those
 * samples to a text file under Application.persistentDataPath, and replays a previously saved
 * recording onto another object. Init loads the saved recording for a base name and mode once, and
 * remembers the file name that a later save will use. StartRecord and StopRecord fill a fresh
 * RecordData, and StartPlay hands playback to Update. Update advances one reference clock that
 * both recording and playback read, and each Start call resets it to zero. Recording and playback
 * both stay off until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;


public class RecordManager : DRAVATROSingleManager<RecordManager>
{
	public enum RecordRaceMode
	{
		Survival = 0, Challange, Multiplayer
	};

	public struct RecordElement
	{
		public Vector3 mPosition;
		public Quaternion mRotation;
		public float mTime;
		
		public RecordElement(Vector3 aPosition, Quaternion aRotation, float aTime)
		{
			mTime = aTime;
			mPosition = aPosition;
			mRotation = aRotation;
		}
	}

	public class RecordData
	{
		public List<RecordElement> RecordList;
		
		public bool mBoolMetaData0;
		public float mFloatMetaData0;
		public int mIntMetaData0;
		public bool mBoolMetaData1;
		public float mFloatMetaData1;
		public int mIntMetaData1;

		public string mObjectName;
		public string mFileName;
		public RecordRaceMode mRaceMode;

		
		public RecordData()
		{
			RecordList = new List<RecordElement>();
		}
	}

	private string mCurrentFileName = string.Empty;
	private GameObject mCurrentRecordObject;
	private RecordData mCurrentRecordData;
	private bool mRecord = false;

	private RecordData mPlayingRecordData;
	private GameObject mPlayObject;
	private bool mPlay = false;

	private int mPlayIndex = 0;

	/// <summary>
	/// Serves both as the spacing between recorded samples and as the time playback takes to blend
	/// from one sample to the next.
	/// </summary>
	private float mRecordInterval = 0.25f;
	private float mReferenceTime = 0;
	private float mRecordTimer = 0;

	
	private void Awake ()
	{
		mInitiated = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While timeScale is 0.1 or below, as when paused, the clock stops, so nothing is recorded
		// or played.
		if (Time.timeScale > 0.1f)
		{
			// Dividing by timeScale undoes slow motion, so the clock follows unscaled time: at
			// timeScale 0.5, a 0.01 s frame adds 0.02 s.
			mReferenceTime += Time.deltaTime / Time.timeScale;
			float lTime = mReferenceTime;
			
			// A sample is taken once more than mRecordInterval has passed since the last one. With
			// a sample at 0 and the clock at 0.26, a sample stamped 0.26 is stored and the timer
			// moves to 0.26.
			if (mRecord && lTime-mRecordTimer > mRecordInterval )
			{
				mRecordTimer = lTime;
				Record(lTime);
			}
			
			if(mPlay)
			{
				Play(lTime, Time.smoothDeltaTime / Config.Game.TimeScale);
			}
		}
	}

	private bool mInitiated = false;
	/// <summary>
	/// Only the first call loads a file. Later calls return the data already held, whatever base
	/// name or mode they pass. The result is null if the file is missing or fails to parse, yet the
	/// manager still counts as initiated.
	/// </summary>
	public RecordData Init(string aBaseName, int mode)
	{
		if(!mInitiated)
		{
			mCurrentFileName = aBaseName + GetSuffix(mode);
			string lFileName = Application.persistentDataPath + "/" + mCurrentFileName;
			mPlayingRecordData = LoadRecord(lFileName);
		}
		mInitiated = true;

		return mPlayingRecordData;
	}
	
	/// <summary>
	/// Progress from 0 to 1 between the current sample and the next one during playback.
	/// </summary>
	private float mInterpolationValue;
	private Vector3 mSmoothVelocity;
	
	/// <summary>
	/// Resets the shared clock and the sample index. Playback starts only if Init loaded a
	/// recording.
	/// </summary>
	public void StartPlay(GameObject aObject)
	{
		if(mPlay)
			return;

		mPlayObject = aObject;
		mReferenceTime = 0;
		mPlayIndex = 0;
		
		if (mPlayingRecordData != null && mInitiated)
		{
			mPlay = true;
		}
	}
	
	public void StopPlay()
	{
		if(!mPlay)
			return;
	
		mPlay = false;
	}
	
	/// <summary>
	/// Calls made before Init are ignored. The immediate sample at time 0 gives every recording at
	/// least one element.
	/// </summary>
	public void StartRecord(GameObject aObject, string aObjectName)
	{
		if (mRecord)
			return;
		
		if(mInitiated)
		{
			mCurrentRecordObject = aObject;
			mCurrentRecordData = new RecordData();
			mCurrentRecordData.mObjectName = aObjectName;
			
			mReferenceTime = 0;
			mRecordTimer = 0;
			
			Record(0.0f);
			
			mRecord = true;
		}
	}
	
	/// <summary>
	/// Only the distance goes into the metadata, and the other five fields are zeroed. The file
	/// takes the name from Init, so each save overwrites the previous recording for that name and
	/// mode.
	/// </summary>
	public void StopRecord(bool aSaveToDisk, float aDistanceTravelled)
	{
		if (!mRecord)
			return;
		
		mRecord = false;
		
		if (aSaveToDisk && mCurrentRecordData != null)
		{
			mCurrentRecordData.mBoolMetaData0 = false;
			mCurrentRecordData.mFloatMetaData0 = aDistanceTravelled;
			mCurrentRecordData.mIntMetaData0 = 0;
			mCurrentRecordData.mBoolMetaData1 = false;
			mCurrentRecordData.mFloatMetaData1 = 0;
			mCurrentRecordData.mIntMetaData1 = 0;
			
			mCurrentRecordData.mFileName = mCurrentFileName;
			SaveRecord(mCurrentRecordData);
		}
	}
	
	private void Record(float aTime)
	{
		RecordElement lRecord = new RecordElement(mCurrentRecordObject.transform.position, mCurrentRecordObject.transform.rotation, aTime);
		mCurrentRecordData.RecordList.Add(lRecord);
	}
	
	/// <summary>
	/// Blends between sample mPlayIndex and the next one. The blend grows by deltaTime / 0.25 each
	/// frame, capped at 1, so a 0.05 s delta adds 0.2. Position eases toward the blended point
	/// through SmoothDamp over 0.2 s, while rotation is set directly. The index advances once the
	/// current sample's time is behind the clock, and the blend then restarts at 0. After the last
	/// sample the object is left untouched, and mPlay stays true.
	/// </summary>
	private void Play(float aTime, float deltaTime)
	{
		Vector3 lCurrentPosition = mPlayObject.transform.localPosition;
		Quaternion lCurrentRotation = mPlayObject.transform.localRotation;
		
		Vector3 lNextPosition = mPlayObject.transform.localPosition;
		Quaternion lNextRotation = mPlayObject.transform.localRotation;
		
		if(mPlayIndex < mPlayingRecordData.RecordList.Count-1)
		{
			RecordElement lNextRecord = mPlayingRecordData.RecordList[mPlayIndex+1];
			lNextPosition = lNextRecord.mPosition;
			lNextRotation = lNextRecord.mRotation;
				
			RecordElement lRecord = mPlayingRecordData.RecordList[mPlayIndex];
			lCurrentPosition = lRecord.mPosition;
			lCurrentRotation = lRecord.mRotation;
			
			mInterpolationValue += deltaTime/mRecordInterval;
			if(mInterpolationValue > 1.0f)
				mInterpolationValue = 1.0f;
			
			Vector3 lPosition = Vector3.Lerp(lCurrentPosition, lNextPosition, mInterpolationValue);
			mPlayObject.transform.localPosition = Vector3.SmoothDamp(mPlayObject.transform.localPosition, lPosition, ref mSmoothVelocity, 0.2f);
			mPlayObject.transform.localRotation = Quaternion.Lerp(lCurrentRotation, lNextRotation, mInterpolationValue); ;
			
			if(lRecord.mTime < aTime)
			{
				mPlayIndex++;
				mInterpolationValue = 0;
			}
		}
	}
	
	/// <summary>
	/// Writes one value per line: the element count, the object name and six metadata values, then
	/// eight lines per element. Those eight are position x, y, z, then rotation w, x, y, z, then
	/// the time. LoadRecord reads them back in exactly this order.
	/// </summary>
	private void SaveRecord(RecordData aData)
	{
		StreamWriter sr = null;
		
		string lFileName = Application.persistentDataPath + "/" + aData.mFileName;
		
		sr = File.CreateText(lFileName);
		
		if (sr != null)
		{
			int lCount = aData.RecordList.Count;
			sr.WriteLine("" + lCount);
			sr.WriteLine("" + aData.mObjectName);

			sr.WriteLine("" + aData.mBoolMetaData0);
			sr.WriteLine("" + aData.mFloatMetaData0);
			sr.WriteLine("" + aData.mIntMetaData0);
			sr.WriteLine("" + aData.mBoolMetaData1);
			sr.WriteLine("" + aData.mFloatMetaData1);
			sr.WriteLine("" + aData.mIntMetaData1);

			for (int i = 0; i < lCount; i++)
			{
				RecordElement lRecord = aData.RecordList[i];
				
				sr.WriteLine("" + lRecord.mPosition.x);
				sr.WriteLine("" + lRecord.mPosition.y);
				sr.WriteLine("" + lRecord.mPosition.z);
				
				sr.WriteLine("" + lRecord.mRotation.w);
				sr.WriteLine("" + lRecord.mRotation.x);
				sr.WriteLine("" + lRecord.mRotation.y);
				sr.WriteLine("" + lRecord.mRotation.z);
				
				sr.WriteLine("" + lRecord.mTime);
			}
			sr.Close();
		}
	}
	
	/// <summary>
	/// Returns null if the file does not exist, if the count is zero or negative, or if any line
	/// fails to parse. Unlike the saved data, mFileName here holds the full path.
	/// </summary>
	private RecordData LoadRecord(string aFileName)
	{
		RecordData lStoredRecord = null;
		
		StreamReader sr = null;

		if (!File.Exists(aFileName))
			return null;

		sr = File.OpenText(aFileName);
		
		bool lParseSuccessful = true;

		if (sr != null)
		{
			string lInputValue = sr.ReadLine();
			int lRecordSize = 0;
			
			// Each TryParse is chained with &&, so after the first failure the later lines are
			// still read but no longer parsed.
			lParseSuccessful = lParseSuccessful && int.TryParse(lInputValue, out lRecordSize);
			
			if (lParseSuccessful && lRecordSize > 0)
			{
				lStoredRecord = new RecordData();
				lStoredRecord.mObjectName = sr.ReadLine();
				lStoredRecord.mFileName = aFileName;
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && bool.TryParse(lInputValue, out lStoredRecord.mBoolMetaData0);
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lStoredRecord.mFloatMetaData0);
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && int.TryParse(lInputValue, out lStoredRecord.mIntMetaData0);
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && bool.TryParse(lInputValue, out lStoredRecord.mBoolMetaData1);
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lStoredRecord.mFloatMetaData1);
				lInputValue = sr.ReadLine();
				lParseSuccessful = lParseSuccessful && int.TryParse(lInputValue, out lStoredRecord.mIntMetaData1);

				
				float lPosX = 0;
				float lPosY = 0;
				float lPosZ = 0;
				
				float lRotW = 0;
				float lRotX = 0;
				float lRotY = 0;
				float lRotZ = 0;
				
				float lTime = 0;
				
				for (int i = 0; i < lRecordSize; i++)
				{
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lPosX);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lPosY);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lPosZ);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lRotW);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lRotX);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lRotY);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lRotZ);
					
					lInputValue = sr.ReadLine();
					lParseSuccessful = lParseSuccessful && float.TryParse(lInputValue, out lTime);
					
					if(lParseSuccessful)
					{
						// The file stores rotations as w, x, y, z, but the Quaternion constructor
						// takes x, y, z, w, so the arguments are reordered.
						lStoredRecord.RecordList.Add( new RecordElement( new Vector3(lPosX, lPosY, lPosZ), new Quaternion(lRotX, lRotY, lRotZ, lRotW), lTime) );
					}
					else
					{
						// Reading stops at the first bad element, and the partly filled record is
						// discarded below.
						Debug.Log("Error on Load Record from disk");
						break;
					}
				}
			}
			sr.Close();
		}
		
		if(!lParseSuccessful)
			return null;
		
		return lStoredRecord;
	}

	/// <summary>
	/// Mode 0 maps to "_srvl" and mode 1 to "_chge". Any other mode falls back to "_srvl", so it
	/// shares a file with mode 0.
	/// </summary>
	private string GetSuffix(int mode)
	{
		string lSuffix = "_srvl";
		if(mode == 0)
		{
			lSuffix = "_srvl";
		}
		else if(mode == 1)
		{
			lSuffix = "_chge";
		}
		return lSuffix;
    }
}
