/*
 * Streams a road made of pooled segments in front of and behind a player transform, along the
 * world z axis. Init runs once: it picks a level's segment order and instance counts, clones the
 * segments into a pool parked far above the scene, then lays the first segment at the origin. In
 * multiplayer it also lays out the whole race course at that point. Each frame Update measures the
 * player's distance to the forward and rear edges of the placed roads and adds or recycles
 * segments at those ends. Placed segments live in a double-ended queue ordered rear to forward,
 * and idle ones sit in per-ID lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {

    /// <summary>
    /// Raised with a segment after it is placed in the scene. Forward placements and the first
    /// segment raise it only outside multiplayer; backward placements always do.
    /// </summary>
    public event Action<RoadInfo> OnRoadCreatedEvent;
    /// <summary>
    /// Raised while the segment is still in the scene, just before it is returned to the pool.
    /// </summary>
    public event Action<RoadInfo> OnRoadWillDeleteEvent;

    public Transform        SceneObjects;
    public Transform        PoolObjects;
    public GameObject       Terrain;

    /// <summary>
    /// Forward look-ahead in world units. Update also uses 0.4 of it (440 by default) for the rear
    /// edge.
    /// </summary>
    public float            PlaceDistance       = 1100f;
    public int              PoolCountPerRoad    = 3;
    private Transform       mPlayerVehicle;

    private string                          mLevelBaseNames = "Highway";
    /// <summary>
    /// Idle instances keyed by dependency ID, which is the index of the segment name in the level's
    /// dependency list. A list is created the first time an ID is pooled and is never removed.
    /// </summary>
    private Dictionary<int, List<RoadInfo>> mRoadsInPool;
    /// <summary>
    /// Segments in the scene: front is the rearmost, back is the farthest forward. Placement at
    /// either end reads the neighbour at that end.
    /// </summary>
    private StackQueue<RoadInfo>            mSceneRoads;
    /// <summary>
    /// Receives one entry per created instance (template and clones), holding its dependency ID.
    /// </summary>
    List<int>                               mRoadSequenceIDList = new List<int>();
    /// <summary>
    /// Static, so a collider can be mapped to its segment from anywhere. Dictionary.Add throws if
    /// two segments share a BaseCollider.
    /// </summary>
    public static Dictionary<Collider, RoadInfo>    RoadsByColliders;

    /// <summary>
    /// Parking spot far above the play area, passed when clones and checkpoints are created.
    /// </summary>
    private Vector3         mPoolPosition;
    bool                    mInitiated;
    /// <summary>
    /// Cumulative forward length of the course: the first segment's front edge (Length/2) plus the
    /// Length of every segment added forward. ShiftRoads does not change it, so checkpoint spacing
    /// is measured along the course rather than in world z.
    /// </summary>
    float                   mLastIncrementlDistance;

    /// <summary>
    /// Set by SetCheckPointData; a count of zero turns checkpoint placement off in PlaceForward.
    /// </summary>
    int                     mCheckPointCount = 0;
    int                     mCheckPointDistance = 0;
    /// <summary>
    /// Checkpoint thresholds crossed so far; the next lies at (count + 1) * mCheckPointDistance.
    /// </summary>
    int                     mCheckPointPlacedCount = 0;
    bool                    mCheckPointPlaced = false;
    float                   mCheckPointOffset;
    GameObject              mCheckPoint = null;
    GameObject              mFinishCheckpoint = null;
    GameObject              mCheckPointTunnel = null;

    bool                    mIsMultiplayer;
    /// <summary>
    /// Seconds accumulated toward the next timed multiplayer placement; reset in Init and whenever
    /// a timed placement fires.
    /// </summary>
    float                   mMultiplayerRoadCreationTimer;
    /// <summary>
    /// Segment with IsDummy set. PopFromPool never returns it because dummies are not stored in
    /// mRoadsInPool.
    /// </summary>
    RoadInfo                mDummyMultiplayer;

    /// <summary>
    /// Dependency IDs in the order segments are handed out; each value indexes the level's
    /// dependency list, e.g. City uses 0 to 13 for its 14 names.
    /// </summary>
    int []                  mRoadSequence;
    /// <summary>
    /// Next position in mRoadSequence to pop; wraps to 0 at the end.
    /// </summary>
    int                     mRoadSequenceIndex;

    void Awake () {
        // RoadsByColliders is static, so assigning a new dictionary here drops entries left by a
        // previous instance.
        mPoolPosition       = new Vector3 (0, 100000, 0);
        mSceneRoads         = new StackQueue<RoadInfo>();
        mRoadsInPool        = new Dictionary<int, List<RoadInfo>> ();
        RoadsByColliders    = new Dictionary<Collider, RoadInfo>();

        mCheckPointCount    = 0;
        mCheckPointDistance = 0;
        mCheckPointPlaced   = false;
        mCheckPoint         = null;
        mCheckPointTunnel   = null;
    }

    // Use this for initialization

	void Start () {
	}

	
	/// <summary>
	/// Builds the pool for the current level. It must run after mIsMultiplayer is set, because that
	/// flag chooses the instance counts.
	/// </summary>
	void RetreiveDependicies () {

        // Road dependencies = {RoadName, Count}
        List<KeyValuePair<string, int>> leDependicies = new List<KeyValuePair<string, int>>();
		
		// The level name selects both the segment order and the name/count list; each Night
		// variant shares its day layout.
		if (DRAVATROSingletone<GameScenario>.Instance.Level == "City"
            || DRAVATROSingletone<GameScenario>.Instance.Level == "CityNight")
		{
            mRoadSequence = new int[]
            {
                0, 2, 1, 3, 2, 4, 5, 2, 6, 13, 13, 13, 13, 6, 1, 2, 3, 2, 4, 2, 6, 7, 8, 9, 10, 10, 10, 10, 10, 10, 11, 12, 6
            };

            // Multiplayer counts are larger because Init lays out the whole course at once, so
            // more instances are in the scene together.
            if (mIsMultiplayer)
            {
                leDependicies.Add (new KeyValuePair<string, int>("City1A", 2));
                leDependicies.Add (new KeyValuePair<string, int>("City1B", 3));
                leDependicies.Add (new KeyValuePair<string, int>("City2A", 7));
                leDependicies.Add (new KeyValuePair<string, int>("City2B", 3));
                leDependicies.Add (new KeyValuePair<string, int>("City3A", 3));
                leDependicies.Add (new KeyValuePair<string, int>("City3B", 2));
                leDependicies.Add (new KeyValuePair<string, int>("CityPark", 5));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighwayEntrance", 2));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighway", 2));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnelEntrance", 2));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnel", 13));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnelExit", 2));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighwayExit", 3));
                leDependicies.Add (new KeyValuePair<string, int>("CityBridge", 5));
            }
            else
            {
                leDependicies.Add (new KeyValuePair<string, int>("City1A", 1));
                leDependicies.Add (new KeyValuePair<string, int>("City1B", 1));
                leDependicies.Add (new KeyValuePair<string, int>("City2A", 2));
                leDependicies.Add (new KeyValuePair<string, int>("City2B", 1));
                leDependicies.Add (new KeyValuePair<string, int>("City3A", 1));
                leDependicies.Add (new KeyValuePair<string, int>("City3B", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityPark", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighwayEntrance", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighway", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnelEntrance", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnel", 5));
                leDependicies.Add (new KeyValuePair<string, int>("CityTunnelExit", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityHighwayExit", 1));
                leDependicies.Add (new KeyValuePair<string, int>("CityBridge", 3));
            }
		}
		else if (DRAVATROSingletone<GameScenario>.Instance.Level == "Highway"
             || DRAVATROSingletone<GameScenario>.Instance.Level == "HighwayNight")
		{
            mRoadSequence = new int[]
            {
                0, 1, 1, 1, 1, 2, 3, 3, 3, 4, 5, 6, 7, 6, 7, 4, 8, 8, 8, 8, 9, 9, 9, 9, 5, 4, 3, 3, 3, 10, 11, 12, 12, 12, 12, 12, 12
            };

            if (mIsMultiplayer)
            {
                leDependicies.Add (new KeyValuePair<string, int>("Highway1", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway2", 6));
                leDependicies.Add (new KeyValuePair<string, int>("Highway3", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway4", 7));
                leDependicies.Add (new KeyValuePair<string, int>("Highway5", 4));
                leDependicies.Add (new KeyValuePair<string, int>("Highway6", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway7", 4));
                leDependicies.Add (new KeyValuePair<string, int>("Highway8", 4));
                leDependicies.Add (new KeyValuePair<string, int>("Highway9", 6));
                leDependicies.Add (new KeyValuePair<string, int>("Highway10", 6));
                leDependicies.Add (new KeyValuePair<string, int>("Highway11", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway12", 2));
                leDependicies.Add (new KeyValuePair<string, int>("HighwayTunnelTerrain", 13));
            }
            else
            {
                leDependicies.Add (new KeyValuePair<string, int>("Highway1", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway2", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway3", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway4", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway5", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway6", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway7", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway8", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway9", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway10", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway11", 3));
                leDependicies.Add (new KeyValuePair<string, int>("Highway12", 3));
                leDependicies.Add (new KeyValuePair<string, int>("HighwayTunnelTerrain", 6));
            }
		}
        else if (DRAVATROSingletone<GameScenario>.Instance.Level == "Desert" || DRAVATROSingletone<GameScenario>.Instance.Level == "DesertNight")
        {
            mRoadSequence = new int[]
            {
                0, 1, 1, 4, 2, 3, 2, 3, 4, 1, 5, 6, 7, 1, 1, 8, 8, 8, 8, 8, 1, 4, 1, 9, 10, 10, 10, 10, 10, 10
            };

            if (mIsMultiplayer)
            {
                leDependicies.Add (new KeyValuePair<string, int>("Highway1", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway2", 14));
                leDependicies.Add (new KeyValuePair<string, int>("Highway3", 4));
                leDependicies.Add (new KeyValuePair<string, int>("Highway4", 4));
                leDependicies.Add (new KeyValuePair<string, int>("Highway5", 6));
                leDependicies.Add (new KeyValuePair<string, int>("Highway6", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway7", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway8", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway9", 11));
                leDependicies.Add (new KeyValuePair<string, int>("Highway10", 2));
                leDependicies.Add (new KeyValuePair<string, int>("HighwayTunnelTerrain", 13));
            }
            else
            {
                leDependicies.Add (new KeyValuePair<string, int>("Highway1", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway2", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway3", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway4", 2));
                leDependicies.Add (new KeyValuePair<string, int>("Highway5", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway6", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway7", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway8", 1));
                leDependicies.Add (new KeyValuePair<string, int>("Highway9", 5));
                leDependicies.Add (new KeyValuePair<string, int>("Highway10", 2));
                leDependicies.Add (new KeyValuePair<string, int>("HighwayTunnelTerrain", 6));
            }
		}

        // The index d becomes the segment ID, so the order of this list must match the values used
        // in mRoadSequence.
        for (int d = 0; d < leDependicies.Count; d++)
        {

            // GameObject.Find returns only active objects, so each template must be active in the
            // scene when Init runs.
            GameObject depGO    = GameObject.Find(leDependicies[d].Key);
            RoadInfo   dep      = depGO.GetComponent<RoadInfo>();

            dep.ID                  = d;
            RoadsByColliders.Add(dep.BaseCollider, dep);

            mRoadSequenceIDList.Add (dep.ID);
            // The template itself counts as one instance, so Value - 1 clones are made. For
            // example, CityTunnel with count 5 yields the template plus 4 clones, all with ID 10.
            for (int i = 0; i < leDependicies[d].Value-1; i++)
            {
                GameObject go   = DRAVATROSingletone<DRAVATROUtils>.Instance.DuplicateItem(depGO, mPoolPosition, Vector3.zero, true);

                RoadInfo  road  = go.GetComponent<RoadInfo>();
                road.ID         = d;
                RoadsByColliders.Add(road.BaseCollider, road);

                mRoadSequenceIDList.Add (dep.ID);
                // Clones are pooled before the template, so PopFromPool hands out clones first and
                // the template last.
                PushToPool(road);
            }
            PushToPool(dep);
        }

        GameObject dummy        = GameObject.Find("DummyMultiplayer");
        mDummyMultiplayer       = dummy.GetComponent<RoadInfo>();

        // stretch dummy multiplayer colliders to the road length
        Collider[] depColliders = dummy.GetComponentsInChildren<Collider>();
        // The x scale takes the collider's world-space x scale, and y keeps its local value.
        foreach(Collider collider in depColliders)
        {
            collider.transform.localScale    = new Vector3(collider.transform.lossyScale.x, collider.transform.localScale.y, mDummyMultiplayer.Length);
        }

        // Both checkpoints are given mPoolPosition here and are moved only when a threshold is
        // reached or PlaceCheckPoint runs.
        mCheckPoint         = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("CheckPoint"      , mPoolPosition, Vector3.zero);
        mFinishCheckpoint   = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("FinishCheckPoint", mPoolPosition, Vector3.zero);
    }

    /// <summary>
    /// Takes effect only while mCheckPointDistance is zero, so the first call with a nonzero
    /// distance fixes the settings. Thresholds are checked only as segments are added, so segments
    /// placed before this call are not checked.
    /// </summary>
    public void SetCheckPointData(int count, int distance, float offset)
    {
        if(mCheckPointDistance == 0)
        {
            mCheckPointOffset   = offset;
            mCheckPointCount    = count;    
            mCheckPointDistance = distance;
        }
    }

    /// <summary>
    /// Moves the finish checkpoint to world z = distance on the first call only; mCheckPointPlaced
    /// is reset only in Awake.
    /// </summary>
    public void PlaceCheckPoint(float distance)
    {
        if(!mCheckPointPlaced)
        {
            mFinishCheckpoint.transform.position = new Vector3(0,0,distance);
        }
        mCheckPointPlaced =     true;
    }

    public void Init(string aLevelBaseNames, Transform aPlayerVehicle) {

        // Guards against a second setup, which would clone the pool again and throw on duplicate
        // colliders in RoadsByColliders.
        if (mInitiated) 
        {
            return;
        }

        mMultiplayerRoadCreationTimer   = 0f;

        mIsMultiplayer                  = DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER;
        
        mCheckPointPlacedCount  = 0;
        mPlayerVehicle  = aPlayerVehicle;
        mLevelBaseNames = aLevelBaseNames;

        // The start index is drawn from 0 to 20. UnityEngine.Random's int overload excludes 20,
        // and 19 is still below every sequence length (33, 37, 30).
        if (mIsMultiplayer)
        {
            mRoadSequenceIndex              = ObviousRandomRoadSequence.Range(0, 20);
        }
        else
        {
            mRoadSequenceIndex              = UnityEngine.Random.Range(0, 20);
        }

        RetreiveDependicies ();

        if (mIsMultiplayer)
        {
            // Placing the centre at Length/2 - 100 puts the dummy's rear end at z = -100.
            // Listeners receive it in that spot, then PushToPool's dummy branch parks and
            // deactivates it.
            mDummyMultiplayer.gameObject.transform.position     = new Vector3(0f,0f,mDummyMultiplayer.Length/2f - 100f);
            mDummyMultiplayer.gameObject.transform.parent       = SceneObjects;
            if(OnRoadCreatedEvent != null)              { OnRoadCreatedEvent(mDummyMultiplayer); }
            PushToPool(mDummyMultiplayer);
        }
        else
        {
            // Outside multiplayer the dummy goes straight to the pool and is never shown.
            PushToPool(mDummyMultiplayer);
        }

        RoadInfo    currentRoad;
    
        // Every ID has at least one instance right after RetreiveDependicies, so this first pop at
        // the random index returns a segment.
        currentRoad     = PopFromPool();
        
        currentRoad.gameObject.transform.position   = Vector3.zero;
        currentRoad.gameObject.transform.parent     = SceneObjects;

        // Front edge of the first segment; for example, Length 200 gives 100.
        mLastIncrementlDistance                         = currentRoad.gameObject.transform.position.z + currentRoad.Length / 2.0f;

        mSceneRoads.Push_back(currentRoad);

        if(!mIsMultiplayer)
        {
          if(OnRoadCreatedEvent != null)            { OnRoadCreatedEvent(currentRoad); }
        }

        // prebuild the whole course for multiplayer
        if (mIsMultiplayer)
        {

            bool needToPlaceForward = false;
            bool needToDeleteForward = false;

            do
            {
              // Each pass also advances the multiplayer timer by Time.deltaTime, which can force
              // one extra placement when it exceeds the back segment's delay.
              NeedToPlaceForward(mPlayerVehicle, Config.Game.Multiplayer.RaceDistance * 1.6f, mIsMultiplayer, out needToPlaceForward, out needToDeleteForward);
              if (needToPlaceForward) 
              {
                PlaceForward(1, false); 
              }
            }
            while (needToPlaceForward);

            // Flags the segment at the far end of the prebuilt course.
            mSceneRoads.Peek_back().IsLastMultiRoad = true;
        }

        mInitiated      = true;
	}

	// Update is called once per frame
    void Update () {

        bool needToPlaceForward     = false;
        bool needToPlaceBackward    = false;
        bool needToDeleteForward    = false;
        bool needToDeleteBackward   = false;

        // The multiplayer course is prebuilt in Init, so the forward flags stay false here.
        if(mIsMultiplayer) 
        {
            //do nothing
        }
        else 
        {
            NeedToPlaceForward(mPlayerVehicle, PlaceDistance, mIsMultiplayer, out needToPlaceForward, out needToDeleteForward);
        }

        NeedToPlaceBackward(mPlayerVehicle, PlaceDistance * 0.4f , out needToPlaceBackward, out needToDeleteBackward);

        // For one end, the place and delete flags cannot both be true: placing needs the distance
        // under the limit, deleting needs it above the limit plus a margin. Each end therefore
        // changes by at most one segment per frame.
        if(needToPlaceForward)      { PlaceForward      (1, false);     }
        if(needToPlaceBackward)     { PlaceBackward     (1);            }
        if(needToDeleteForward)     { DeleteForward     (1);            }
        if(needToDeleteBackward)    { DeleteBackward    (1);            }
	}


    /// <summary>
    /// Moves every placed segment, the terrain and both checkpoints by the same z amount, so their
    /// layout relative to each other is kept. Pooled segments stay under PoolObjects and are not
    /// moved.
    /// </summary>
    public void ShiftRoads(float distance)
    {
        for (int i = 0; i < mSceneRoads.Count; ++i)
        {
            RoadInfo    road    = mSceneRoads.At(i);
            road.gameObject.transform.position      = road.gameObject.transform.position + new Vector3(0,0,distance);
        }

        if(Terrain != null)
        {
            Terrain.transform.position              = Terrain.gameObject.transform.position + new Vector3(0,0,distance);
        }

        if(mCheckPoint != null)
        {
            mCheckPoint.transform.position          = mCheckPoint.transform.position + new Vector3(0,0,distance);
        }

        if(mFinishCheckpoint != null)
        {
            mFinishCheckpoint.transform.position    = mFinishCheckpoint.transform.position + new Vector3(0,0,distance);
        }
    }

    /// <summary>
    /// The queue front is the rearmost segment, so this returns its forward edge raised by 0.5. For
    /// a 200-long segment at the origin that is (0, 0.5, 100).
    /// </summary>
    public Vector3      GetStartPosition()
    {
        RoadInfo    road    = mSceneRoads.Peek_front();
        return road.gameObject.transform.position + new Vector3(0f,0.5f,road.Length/2f);
    }

	void InitializeVehicle() {
	}

    void InitializeRoads(Vector3 aPosition, int aForwardCount, int aBackwardCount) {


    }

    /// <summary>
    /// Compares squared lengths to avoid a square root; with aDistance 1100 it tests against
    /// 1210000. The anchor is the back segment plus its OffsetPose position, not its half-length
    /// edge.
    /// </summary>
    bool NeedToPlace (Transform aReference, float aDistance) {

        RoadInfo   peekBack      = mSceneRoads.Peek_back();
        Vector3 backRoadPosition = peekBack.gameObject.transform.position + peekBack.OffsetPose.position;

        return aDistance * aDistance > (aReference.position - backRoadPosition).sqrMagnitude;
    }

    void NeedToPlaceForward (Transform aReference, float distance, bool aIsMultiplayer, out bool oNeedToPlaceForward, out bool oNeedToDeleteForward) {

        RoadInfo peekBack = mSceneRoads.Peek_back();
        // Anchor is the back segment's forward edge: its centre plus Length/2 on z.
        Vector3 backRoadPosition = peekBack.gameObject.transform.position + new Vector3(0,0,peekBack.Length / 2f);

        float distanceFrom = (aReference.position - backRoadPosition).magnitude;

        // Example with distance 1100 and Length 200: place while the edge is within 1100, delete
        // once beyond 1340. After a deletion pulls the edge back by roughly one Length, it is
        // still beyond 1100, so no placement follows at once.
        oNeedToPlaceForward = distance > distanceFrom;
        oNeedToDeleteForward = (distance + peekBack.Length * 1.2f) < distanceFrom;

        // Multiplayer forces a placement once the timer passes Length / 33.333332 - 0.2 seconds,
        // e.g. 5.8 s for Length 200, and never deletes forward.
        if (aIsMultiplayer && peekBack != null)
        {
            mMultiplayerRoadCreationTimer           += Time.deltaTime;

            float   delayTimer                      = peekBack.Length / 33.333332f - 0.2f;
            if( mMultiplayerRoadCreationTimer > delayTimer)
            {
                oNeedToPlaceForward                 = true;
                mMultiplayerRoadCreationTimer       = 0.0f;
            }

            oNeedToDeleteForward = false;
        }
    }

    void NeedToPlaceBackward (Transform aReference, float aDistance, out bool oNeedToPlaceBackward, out bool oNeedToDeleteBackward) {

        RoadInfo peekFront = mSceneRoads.Peek_front();
        // Anchor is the front segment's rear edge. With aDistance 440 and Length 200, a segment is
        // added when the edge is nearer than 440 and removed beyond 660.
        Vector3 frontRoadPosition = peekFront.gameObject.transform.position + new Vector3(0,0,-peekFront.Length/2f);

        float distanceFrom = (aReference.position - frontRoadPosition).magnitude;

        oNeedToPlaceBackward = aDistance > distanceFrom;
        oNeedToDeleteBackward = (aDistance + peekFront.Length * 1.1f) < distanceFrom;
    }

    /// <summary>
    /// Every branch parks the segment under PoolObjects at zero local offset and identity rotation,
    /// then deactivates it. Dummies are parked but not listed. Others go into the list for their
    /// ID, created on first use, and Contains keeps a segment from being listed twice.
    /// </summary>
    void PushToPool (RoadInfo aRoad) {

        if (aRoad != null && aRoad.IsDummy) 
        {
            aRoad.gameObject.transform.parent           = PoolObjects;
            aRoad.gameObject.transform.localPosition    = Vector3.zero;
            aRoad.gameObject.transform.localRotation    = Quaternion.identity;
            aRoad.gameObject.SetActive (false);
        }
        else if(aRoad != null && !mRoadsInPool.ContainsKey (aRoad.ID)) 
        {

            List<RoadInfo> roadGO           = new List<RoadInfo>();
            roadGO.Add(aRoad);
            mRoadsInPool               .Add (aRoad.ID, roadGO);

            aRoad.gameObject.transform.parent           = PoolObjects;
            aRoad.gameObject.transform.localPosition    = Vector3.zero;
            aRoad.gameObject.transform.localRotation    = Quaternion.identity;
            aRoad.gameObject.SetActive (false);

        } 
        else 
        {

            List<RoadInfo> road          = mRoadsInPool[aRoad.ID];
            if(!road.Contains(aRoad)) { 
                road.Add(aRoad);
            }

            aRoad.gameObject.transform.parent           = PoolObjects;
            aRoad.gameObject.transform.localPosition    = Vector3.zero;
            aRoad.gameObject.transform.localRotation    = Quaternion.identity;
            aRoad.gameObject.SetActive                  (false);
        }
    }

    /// <summary>
    /// Takes the oldest idle instance of the ID that mRoadSequence asks for next. On an empty list
    /// it returns null and leaves the index unchanged, so the same ID is retried later. For
    /// example, City asks for ID 10 six times in a row while single player pools 5, so the sixth
    /// request waits until one returns to the pool.
    /// </summary>
    RoadInfo PopFromPool () {

        RoadInfo poppedRoad       = null;

        // The dictionary indexer throws for an unknown ID; every sequence value has a list once
        // RetreiveDependicies has run.
        List<RoadInfo>  roadQueue = mRoadsInPool[mRoadSequence[mRoadSequenceIndex]];
        if(roadQueue != null && roadQueue.Count > 0)
        {       
            
            poppedRoad            = roadQueue[0];
            roadQueue.RemoveAt(0);

            poppedRoad.gameObject.SetActive(true);

            mRoadSequenceIndex += 1;
            if (mRoadSequenceIndex >= mRoadSequence.Length)
            {
                mRoadSequenceIndex = 0;
            }
        }

        return poppedRoad;
    }

    void PlaceForward(int aCount, bool aPopBack) { 

        for (int i = 0; i < aCount; ++i) {

            RoadInfo poppedRoad = PopFromPool();

            if(poppedRoad != null) {
                RoadInfo   peekBack = mSceneRoads.Peek_back();
                // Joins the new segment to the back one: back position, plus its OffsetPose
                // position, plus the new segment's OnsetPose position. Only positions are used, so
                // the poses' rotations have no effect.
                poppedRoad.gameObject.transform.position = peekBack.gameObject.transform.position + peekBack.OffsetPose.position + poppedRoad.OnsetPose.position;
                poppedRoad.gameObject.transform.parent = SceneObjects;

                mLastIncrementlDistance += poppedRoad.Length;

                mSceneRoads.Push_back(poppedRoad);

                // aPopBack recycles the rearmost segment without raising OnRoadWillDeleteEvent;
                // calls in this class pass false.
                if (aPopBack)
                {
                    RoadInfo road = mSceneRoads.Pop_front();
                    PushToPool(road);
                }

                if (mCheckPointCount > 0)
                {

                  // Thresholds lie every mCheckPointDistance along the course, and at most one is
                  // handled per added segment.
                  float placementDistance = (mCheckPointPlacedCount + 1) * mCheckPointDistance;
                  if (mLastIncrementlDistance >= placementDistance)
                  {
                    // Course distance of the new segment's centre. Example: total 1100, Length 200
                    // and threshold 1050 give a start of 1000, so the checkpoint goes 50 ahead of
                    // the segment centre, plus mCheckPointOffset.
                    float placementStartPosition                        = mLastIncrementlDistance - poppedRoad.Length / 2f;
                    // Threshold number mCheckPointCount moves the finish checkpoint; the others
                    // reuse the single mCheckPoint object, moving it forward each time.
                    if (mCheckPointCount == mCheckPointPlacedCount + 1) 
                    {
                        mFinishCheckpoint.transform.position            = new Vector3(0,0,poppedRoad.gameObject.transform.position.z + (placementDistance - placementStartPosition) + mCheckPointOffset);
                    } 
                    else 
                    {
                        mCheckPoint.transform.position                  = new Vector3(0,0,poppedRoad.gameObject.transform.position.z + (placementDistance - placementStartPosition) + mCheckPointOffset);
                    }

                    mCheckPointPlacedCount++;
                  }
                }

                if(!mIsMultiplayer)
                {
                    if(OnRoadCreatedEvent != null)              { OnRoadCreatedEvent(poppedRoad); }
                }
            }
        }
    }

    void DeleteForward (int aCount) { 

        for (int i = 0; i < aCount; ++i) {
            // Removes from the forward end; listeners are told before the segment is pooled and
            // deactivated.
            RoadInfo road = mSceneRoads.Pop_back();

            if(OnRoadWillDeleteEvent                != null)    { OnRoadWillDeleteEvent(road); }

            PushToPool(road);
        }
    }

    void PlaceBackward (int aCount) { 

        for (int i = 0; i < aCount; ++i) {

            // Consumes the next mRoadSequence entry, so rear segments follow the same order as
            // forward ones. They are not counted in mLastIncrementlDistance or for checkpoints.
            RoadInfo poppedRoad = PopFromPool();
            
            if(poppedRoad != null) {
                RoadInfo   peekFront = mSceneRoads.Peek_front();
                // Mirror of the forward join: the front position minus the front segment's
                // OnsetPose and the new segment's OffsetPose.
                poppedRoad.gameObject.transform.position = peekFront.gameObject.transform.position - peekFront.OnsetPose.position - poppedRoad.OffsetPose.position;
                poppedRoad.gameObject.transform.parent = SceneObjects;

                mSceneRoads.Push_front(poppedRoad);

                if(OnRoadCreatedEvent != null)              { OnRoadCreatedEvent(poppedRoad); }
            }
        }
    }

    void DeleteBackward (int aCount) { 

        for (int i = 0; i < aCount; ++i) {
            // Removes the rearmost segment, telling listeners before it is pooled.
            RoadInfo road = mSceneRoads.Pop_front();

            if(OnRoadWillDeleteEvent                != null)    { OnRoadWillDeleteEvent(road); }

            PushToPool(road);
        }
    }

    void LogError (object aError) {
        // Writes through Debug.Log, so messages appear at the normal log level rather than as
        // errors.
        Debug.Log(aError);
    }
}
