/*
 * Keeps a networked car in step with its peers. On the first Update it links itself to the
 * CarEntity and RtmView on the same object. A local car then sends its transform and vehicle flags
 * every 0.1 s. A remote car takes states from the view's message event, or from a built-in
 * generator when simulation is enabled, and passes them through DeserializeState. DeserializeState
 * only records a start point, a target and the flags; Update then blends toward the target,
 * extrapolates past it, runs a PID loop on a speed multiplier and, once StartSync has been called,
 * writes the result to the transforms with a collision push-out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RtmPlayerSync : MonoBehaviour
{
    /// <summary>
    /// Set from bit 0x10 of each state received for a remote car; never written for a local car.
    /// </summary>
    public bool HasNitro;
    /// <summary>
    /// Position in sync space, before the sync and collision offsets are taken off: x follows the
    /// interpolated x, y is always 0 and z is the PID-predicted value.
    /// </summary>
    public Vector3 SmoothetPosition;
    /// <summary>
    /// Point between or past the last two received positions, rebuilt in each Update of a remote
    /// car.
    /// </summary>
    Vector3 InterpolatedPosition;
    private Vector3 mReceivedPosition;
    /// <summary>
    /// Start of the current blend; DeserializeState sets it to where the car was when the new state
    /// arrived.
    /// </summary>
    private Vector3 mCurrentPositionOnReceived;
    /// <summary>
    /// Received position minus the start position, used to extrapolate past the target once the
    /// blend passes 1.
    /// </summary>
    private Vector3 mDeltaReceivedPosition;
    private Quaternion mReceivedLongitudalRotationPoint;
    private Quaternion mCurrentLongitudalRotationPoint;
    private Vector3 mReceivedLateralPosition;
    private Quaternion mReceivedLateralRotationPoint;
    private Quaternion mCurrentLateralRotationPoint;
    private Quaternion mReceivedSteeringRotationPoint;
    private Quaternion mCurrentSteeringRotationPoint;
    /// <summary>
    /// Blend progress: reset to 0 on each received state, grows by 7 per second and is capped at
    /// 10, so 0 to 1 interpolates and 1 to 10 extrapolates.
    /// </summary>
    private float mInterploationFraction;
    private bool mFirstUpdate = true;
    private bool mStartSync;
    /// <summary>
    /// Distance along z subtracted from the synced position before it is written to the transform,
    /// and added back when a state arrives.
    /// </summary>
    private float mSyncOffset;
    /// <summary>
    /// Speed, elapsed time and position of the generated states; only StateReceiverCoroutine reads
    /// or changes these.
    /// </summary>
    private float speed = 20.111f;

    private RtmView mView;
    private CarEntity mEntity;
    private RtmMessages.PlayerState mLastState;

    /// <summary>
    /// Multiplier on the opponent's own speed when predicting z, tuned by the PID terms and clamped
    /// to 0.85 to 1.15.
    /// </summary>
    private float mPredictionCorrection = 1.0f;

    private float currentTime;
    private float currentPos;
    private float lastTime;


    /// <summary>
    /// Proportional, derivative and integral gains for the correction; with KP 0.002, an error of 1
    /// unit raises the multiplier by 0.002 in one frame.
    /// </summary>
    public float KP = 0.002f;
    public float KD = 0.001f;
    public float KI = 0.0001f;

    /// <summary>
    /// Push-out that separates the remote car from ours; it eases toward the overlap while the
    /// colliders intersect and back to zero otherwise.
    /// </summary>
    private Vector3 mCollisionOffset = Vector3.zero;

    /// <summary>
    /// PID memory: the previous frame's error and the running sum of errors, which is never reset.
    /// </summary>
    private float mOldError;
    private float mErrorSum;


    void Start()
    {
    }

    /// <summary>
    /// Runs from the first Update rather than Start. Seeds every received and current value from
    /// the transforms as they are now, so the first blend has no jump. Then starts the sender for a
    /// local car, or the generator for a remote car with simulation enabled, and subscribes to
    /// incoming messages in both cases.
    /// </summary>
    void Initialize()
    {
        mEntity = this.GetComponent<CarEntity>();
        mView = this.GetComponent<RtmView>();

        mReceivedPosition = mEntity.MainTransform.localPosition;
        mCurrentPositionOnReceived = mReceivedPosition;
        SmoothetPosition = mReceivedPosition;
        mReceivedLongitudalRotationPoint = mEntity.LongitudalRotationPoint.localRotation;
        mCurrentLongitudalRotationPoint = mReceivedLongitudalRotationPoint;

        mReceivedLateralPosition = new Vector3(0.0f, 0.0f, 0.0f);
        mReceivedLateralRotationPoint = mEntity.LateralRotationPoint.localRotation;
        mCurrentLateralRotationPoint = mReceivedLateralRotationPoint;

        mReceivedSteeringRotationPoint = mEntity.SteeringRotationPoint.localRotation;
        mCurrentSteeringRotationPoint = mReceivedSteeringRotationPoint;

        mStartSync = false;
        mSyncOffset = 0.0f;

        if (mEntity.IsLocal)
        {
            StartCoroutine(StateSenderCoroutine());
        }
        else if (Config.Game.Multiplayer.SimulationEnabled)
        {
            StartCoroutine(StateReceiverCoroutine());
        }

        mView.MessageIncomeEvent += View_MessageIncomeEvent;
    }

    /// <summary>
    /// Lets Update write to the transforms and makes DeserializeState start new blends from the
    /// rendered position; offset is the z distance taken off before writing.
    /// </summary>
    public void StartSync(float offset)
    {
        mStartSync = true;
        mSyncOffset = offset;
    }

    /// <summary>
    /// Every 0.1 s builds a state and sends it only if IsStatesEqual finds a change, so a car that
    /// stands still sends nothing.
    /// </summary>
    private IEnumerator StateSenderCoroutine()
    {
        while (true)
        {
            // At a time scale of 0.1 or lower, a scaled wait would stretch out or, at 0, never
            // end, so real time is used to keep sending.
            if (Time.timeScale > 0.1f)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0.1f);
            }

            RtmMessages.PlayerState state = SerializeState();

            if (!IsStatesEqual(mLastState, state))
            {
                mView.Serialize(state);
                mLastState = state;
            }
        }
    }

    /// <summary>
    /// Produces made-up states for a remote car and feeds them to DeserializeState as if they had
    /// arrived from the network.
    /// </summary>
    private IEnumerator StateReceiverCoroutine()
    {
        while (true)
        {
            // delta is taken before the wait, so each pass uses the length of the previous one; on
            // the first pass lastTime is 0, so delta is the whole time since the level loaded.
            float delta = Time.timeSinceLevelLoad - lastTime; lastTime = Time.timeSinceLevelLoad;
            RtmMessages.PlayerState ps = new RtmMessages.PlayerState();

            if (Time.timeScale > 0.1f)
            {
                // Waits 0.07 to 0.2 s so that arrivals are irregular; position moves at speed,
                // which grows by 0.03 m/s each second.
                yield return new WaitForSeconds(0.1f + UnityEngine.Random.Range(-0.03f, 0.1f));
                currentTime += delta;
                currentPos += (delta * speed);
                ps.SpeedMs = speed;
                speed += delta * 0.03f;
            }
            else
            {
                // With time nearly stopped, the car is parked at z -2 with zero speed, and
                // currentTime doesn't advance.
                yield return new WaitForSecondsRealtime(0.1f);
                ps.SpeedMs = 0.0f;
                currentPos = -2;
            }

            ps.PositionZ = currentPos;

            // Timetable of flag bytes by elapsed time, read with DeserializeState's masks: 16 sets
            // 0x10 (nitro left), 14 sets 0x02, 0x04 and 0x08, 32 sets 0x20 (brake) and 1 sets 0x01
            // (explosion); before 5 s the byte keeps a new state's value.
            if (currentTime > 70)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 0;
            else
                if (currentTime > 65)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 1;
            else
                    if (currentTime > 55)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 0;
            else
                        if (currentTime > 50)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 1;
            else
                            if (currentTime > 40)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 0;
            else
                                if (currentTime > 35)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 1;
            else
                                    if (currentTime > 30)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 32;
            else
                                        if (currentTime > 20)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 1;
            else
                                            if (currentTime > 15)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 0;
            else
                                                if (currentTime > 10)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 14;
            else
                                                    if (currentTime > 5)
                ps._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 16;

            // Holds the car on one fixed lane x.
            ps.PositionX = Config.Game.Lines[2];

            {
                DeserializeState(ps);
            }
        }
    }

    /// <summary>
    /// Treats two states as the same when every compared float differs by less than 0.1 and the
    /// flag bytes match exactly; LateralSpeedMs isn't compared. Example: PositionZ 100.00 and
    /// 100.08 count as equal, so nothing is sent.
    /// </summary>
    private bool IsStatesEqual(RtmMessages.PlayerState state1, RtmMessages.PlayerState state2)
    {
        return
            Mathf.Abs(state1.PositionX - state2.PositionX) < 0.1f &&
            Mathf.Abs(state1.LateralPositionY - state2.LateralPositionY) < 0.1f &&
            Mathf.Abs(state1.PositionZ - state2.PositionZ) < 0.1f &&
            Mathf.Abs(state1.LongitudalRotationX - state2.LongitudalRotationX) < 0.1f &&
            Mathf.Abs(state1.SteeringRotationY - state2.SteeringRotationY) < 0.1f &&
            Mathf.Abs(state1.LateralRotationZ - state2.LateralRotationZ) < 0.1f &&
            Mathf.Abs(state1.SpeedMs - state2.SpeedMs) < 0.1f &&
            state1._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode == state2._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode;
    }

    /// <summary>
    /// Only message id 2 is handled, and it is cast to PlayerState; other ids are ignored.
    /// </summary>
    private void View_MessageIncomeEvent(bool isReliable, string senderId, RtmMessages.Message message)
    {
        if (message.MessageId == 2)
        {
            RtmMessages.PlayerState info = (RtmMessages.PlayerState)message;
            DeserializeState(info);
        }
    }

    /// <summary>
    /// Unsubscribes so the view won't call into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        mView.MessageIncomeEvent -= View_MessageIncomeEvent;
    }

    /// <summary>
    /// Reads local positions and Euler angles from the car's transform points. Speed, lateral speed
    /// and flags are filled only when the car has a PlayerVehicle; otherwise they keep a new
    /// state's values.
    /// </summary>
    private RtmMessages.PlayerState SerializeState()
    {
        RtmMessages.PlayerState state = new RtmMessages.PlayerState();

        state.PositionX = mEntity.MainTransform.localPosition.x;
        state.LateralPositionY = mEntity.LateralRotationPoint.localPosition.y;
        state.PositionZ = mEntity.MainTransform.localPosition.z;
        state.LongitudalRotationX = mEntity.LongitudalRotationPoint.localRotation.eulerAngles.x;
        state.SteeringRotationY = mEntity.SteeringRotationPoint.localRotation.eulerAngles.y;
        state.LateralRotationZ = mEntity.LateralRotationPoint.localRotation.eulerAngles.z;

        PlayerVehicleController vehicle = mEntity.PlayerVehicle;

        if (vehicle != null)
        {
            state.SpeedMs = vehicle.GetSpeedMs();
            state.LateralSpeedMs = vehicle.GetLateralSpeedMs();

            // Packs one bit per flag: 0x01 explosion, 0x02 selector, 0x04 exhaust fire, 0x08 nitro
            // in use, 0x10 any nitro left, 0x20 brake lights. DeserializeState reads the same
            // masks.
            int exploded = (vehicle.GetExplosionActive() == true) ? 0x01 : 0x00;
            int selector = (vehicle.GetSelector() == true) ? 0x02 : 0x00;
            int exhaust = (vehicle.GetExhaustFireActive() == true) ? 0x04 : 0x00;
            int usenitro = (vehicle.UsingNitro() == true) ? 0x08 : 0x00;
            int nitro = (vehicle.GetNitroLevel() > 0.0f) ? 0x10 : 0x00;
            int brake = (vehicle.GetBrakeLights() == true) ? 0x20 : 0x00;

            state._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode =
                (byte)(brake | exploded | selector | exhaust | usenitro | nitro);
        }

        return state;
    }

    /// <summary>
    /// Starts a new blend without moving anything: the current pose becomes the start, the received
    /// state becomes the target, and the fraction goes back to 0.
    /// </summary>
    private void DeserializeState(RtmMessages.PlayerState playerState)
    {
        // While syncing, the start is the rendered position with the sync and collision offsets
        // added back, the inverse of what Update subtracts, so the blend begins where the car is
        // seen; before that it is simply the previous target.
        if (mStartSync)
        {
            mCurrentPositionOnReceived = mEntity.MainTransform.localPosition + new Vector3(0.0f, 0.0f, mSyncOffset) + mCollisionOffset;
        }
        else
        {
            mCurrentPositionOnReceived = new Vector3(mReceivedPosition.x, mReceivedPosition.y, mReceivedPosition.z);
        }

        // The received height is dropped; height comes only through the lateral point.
        mReceivedPosition = new Vector3(playerState.PositionX, 0f, playerState.PositionZ);
        mDeltaReceivedPosition = mReceivedPosition - mCurrentPositionOnReceived;

        mReceivedLongitudalRotationPoint = Quaternion.Euler(new Vector3(playerState.LongitudalRotationX, 0.0f, 0.0f));
        mCurrentLongitudalRotationPoint = mEntity.LongitudalRotationPoint.localRotation;

        mReceivedLateralPosition = new Vector3(0.0f, playerState.LateralPositionY, 0.0f);
        mReceivedLateralRotationPoint = Quaternion.Euler(new Vector3(0.0f, 0.0f, playerState.LateralRotationZ));
        mCurrentLateralRotationPoint = mEntity.LateralRotationPoint.localRotation;

        mReceivedSteeringRotationPoint = Quaternion.Euler(new Vector3(0.0f, playerState.SteeringRotationY, 0.0f));
        mCurrentSteeringRotationPoint = mEntity.SteeringRotationPoint.localRotation;

        mInterploationFraction = 0.0f;

        if (!mEntity.IsLocal)
        {
            bool exploded = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x01) != 0x00) ? true : false;
            bool selector = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x02) != 0x00) ? true : false;
            bool exhaust = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x04) != 0x00) ? true : false;
            bool useNitro = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x08) != 0x00) ? true : false;
            HasNitro = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x10) != 0x00);
            bool brake = ((playerState._0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode & 0x20) != 0x00);

            OpponentVehicleController vehicle = mEntity.OpponentVehicle;

            if (vehicle != null)
            {
                vehicle.SetExplosion(exploded);
                vehicle.SetSelector(selector);
                vehicle.UseNitro(useNitro);
                vehicle.SetExhaust(exhaust);
                vehicle.SetBrakeLights(brake);

                // Received speeds reach the opponent controller only after StartSync; Update's z
                // prediction reads that controller's speed.
                if (mStartSync)
                {
                    vehicle.SetSpeedMs(playerState.SpeedMs);
                    vehicle.SetLateralSpeedMs(playerState.LateralSpeedMs);
                }
            }
        }
    }
    // Update is called once per frame
    public void Update()
    {
        // Initialization waits for the first frame, and that frame does nothing else.
        if (mFirstUpdate)
        {
            Initialize();
            mFirstUpdate = false;
            return;
        }

        // A local car is driven by its own controller; only its sender coroutine runs.
        if (mEntity.IsLocal)
        {
            return;
        }

        // NEW PID
        float dt = Time.deltaTime;


        // The blend runs at 7 per second: at 60 fps one frame adds about 0.117, so the target is
        // reached after about 0.14 s, and the cap of 10 allows up to 9 further deltas of
        // extrapolation.
        mInterploationFraction += (dt * 7);
        if (mInterploationFraction <= 1.0f)
        {
            InterpolatedPosition = Vector3.Lerp(mCurrentPositionOnReceived, mReceivedPosition, mInterploationFraction);
        }
        else
            if (mInterploationFraction > 10.0f)
        {
            mInterploationFraction = 10.0f;
        }

        if (mInterploationFraction > 1.0f)
        {
            // Past 1, the car keeps moving by the last step: at fraction 1.5 it sits half a delta
            // beyond the received position.
            InterpolatedPosition = mReceivedPosition + (mDeltaReceivedPosition * (mInterploationFraction - 1.0f));
        }

        // Predicts z from the previous smoothed z, less the collision z offset, plus how far the
        // opponent's speed would carry it this frame, scaled by the correction.
        float ErrSimulated = SmoothetPosition.z - mCollisionOffset.z + mEntity.OpponentVehicle.GetSpeedMs() * dt * mPredictionCorrection;

        // A positive error means the network position is ahead of the prediction, which raises the
        // correction and so the predicted speed.
        float error = InterpolatedPosition.z - ErrSimulated;

        mErrorSum += error;

        float errorDot = (error - mOldError) / dt;
        float errorSum = mErrorSum * dt;

        mOldError = error;

        // The derivative divides by dt, so for frames of 0.005 s or less only the proportional
        // term is applied, which keeps huge or non-finite values out of the correction.
        if (dt > 0.005f)
        {
            mPredictionCorrection += error * KP + errorDot * KD + errorSum * KI;
        }
        else
        {
            mPredictionCorrection += error * KP;
        }

        // The clamp keeps the predicted speed within 15% of the opponent's reported speed.
        mPredictionCorrection = Mathf.Clamp(mPredictionCorrection, 0.85f, 1.15f);

        // z comes from the prediction, not the network point, so the car moves smoothly while the
        // PID pulls it toward the network over time.
        SmoothetPosition = new Vector3(InterpolatedPosition.x, 0f, ErrSimulated);

        // Until StartSync nothing is written; the smoothing above still runs, so it is already
        // settled when writing begins.
        if (mStartSync)
        {
            BoxCollider opLeadCollider = mEntity.OpponentVehicle.MainCollider;
            BoxCollider ourCollider = VehicleManager.PlayerVehicleInterface.GetMainCollider();

            // x overlap is positive when the opponent's max x lies inside our span and otherwise
            // its min x less our max x; z is the overlap plus 0.2. Only the smaller push is kept:
            // x 0.3 and z 0.25 give a push of 0.25 along z.
            if (opLeadCollider.bounds.Intersects(ourCollider.bounds))
            {
                float x = 0f, z = 0f;

                if (opLeadCollider.bounds.max.x > ourCollider.bounds.min.x && opLeadCollider.bounds.max.x < ourCollider.bounds.max.x)
                {
                    x = opLeadCollider.bounds.max.x - ourCollider.bounds.min.x;
                }
                else
                    if (opLeadCollider.bounds.min.x < ourCollider.bounds.max.x)
                {
                    x = opLeadCollider.bounds.min.x - ourCollider.bounds.max.x;
                }

                if (opLeadCollider.bounds.max.z > ourCollider.bounds.min.z)
                {
                    z = opLeadCollider.bounds.max.z - ourCollider.bounds.min.z + 0.2f;
                }

                if (Mathf.Abs(x) > Mathf.Abs(z))
                {
                    x = 0f;
                }
                else
                {
                    z = 0f;
                }

                DRAVATROSingletone<DRAVATROUtils>.Instance.Log(z);

                // Eases the push in at dt*2 per frame rather than snapping to it.
                mCollisionOffset = Vector3.Lerp(mCollisionOffset, new Vector3(x, 0f, z), dt * 2f);
            }
            else
            {
                mCollisionOffset = Vector3.Lerp(mCollisionOffset, Vector3.zero, dt * 2f);
            }

            // Writes the synced position with the sync and collision offsets taken off;
            // DeserializeState adds both back.
            mEntity.MainTransform.localPosition = SmoothetPosition - new Vector3(0.0f, 0.0f, mSyncOffset) - mCollisionOffset;

            // Quaternion.Lerp clamps its t to 1, so once the fraction passes 1 the rotations rest
            // on the received values while the position extrapolates.
            mEntity.LongitudalRotationPoint.localRotation = Quaternion.Lerp(mCurrentLongitudalRotationPoint,
                mReceivedLongitudalRotationPoint, mInterploationFraction);

            mEntity.LateralRotationPoint.localRotation = Quaternion.Lerp(mCurrentLateralRotationPoint,
                mReceivedLateralRotationPoint, mInterploationFraction);

            mEntity.SteeringRotationPoint.localRotation = Quaternion.Lerp(mCurrentSteeringRotationPoint,
                mReceivedSteeringRotationPoint, mInterploationFraction);

            // Lateral height is set directly, without blending.
            mEntity.LateralRotationPoint.localPosition = mReceivedLateralPosition;
        }
    }
}
