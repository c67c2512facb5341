/*
 * Tracks one carrier mission of type checkpoint, time, overtake or point-based, and reports
 * completion through OnCompletedEvent. Init must run first: it sets the race timer's interval,
 * puts the gauge in the mission's mode and, for overtake missions, subscribes to the vehicle's
 * overtake event. Tick is polled from outside and redraws the gauge; for checkpoint, time and
 * point-based missions it also detects completion. Overtake missions are completed only in
 * OnOvertake. On completion, the paused flag is set so that later Tick and OnOvertake calls return
 * early and the completion event fires once.
 */
using System;
using System.Linq;

using UnityEngine;
using Config;

public class CarrierModeManager : MonoBehaviour {

    private UICarrierMultiplayerGauge mGauge;

    private PlayerData.CarrierInfo mSelectedCarrierInfo;
    private DRAVATROTimer mRaceTimer;
    private IVehicleControlInterface mVehicle;
    private IGameManagerInterface mGameManager;

    /// <summary>
    /// Number of intermediate checkpoints crossed so far; the next threshold is Distance *
    /// (mPassedCheckPoints + 1) meters.
    /// </summary>
    private int mPassedCheckPoints;

    public event Action OnCheckPointEvent;
    public event Action<bool> OnCompletedEvent;

    private bool mPausedState;
    private bool mCompleted;
    private bool mCompletedWithBonus;
    private bool mBonusCancelled;

    private bool mMilageUnits;

    /// <summary>
    /// Resets the per-run flags and counters, so calling it again prepares a new run with the same
    /// manager.
    /// </summary>
    public void Init(UICarrierMultiplayerGauge aGauge, PlayerData.CarrierInfo aSelectedCarrierInfo, DRAVATROTimer aRaceTimer, IVehicleControlInterface aVehicle, IGameManagerInterface aGameManager)
    {
        mSelectedCarrierInfo = aSelectedCarrierInfo;
        mRaceTimer = aRaceTimer;
        mVehicle = aVehicle;
        mGameManager = aGameManager;
        mPassedCheckPoints = 0;
        mGauge = aGauge;
        mCompleted = false;
        mCompletedWithBonus = false;
        mBonusCancelled = false;
		
        // True when the player's Units setting is anything other than 0.
        mMilageUnits = DRAVATROSingletone<PlayerData>.Instance.Units == 0 ? false : true;
		
        string progress = string.Empty;
        string progressName = string.Empty;
        string goal = string.Empty;
        string goalName = string.Empty;
        string distanceUnit = string.Empty;
        GameUtils.GetCarrierModeStrings(aSelectedCarrierInfo, out progress, out progressName, out goal, out distanceUnit, out goalName);

        // Checkpoint missions start with 30 more than the per-checkpoint Time, because each
        // crossed checkpoint adds Time to the timer again.
        if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
        {
            mRaceTimer.Interval = mSelectedCarrierInfo.Time + 30;
        }
        else
        {
            mRaceTimer.Interval = mSelectedCarrierInfo.Time;
        }
        
        mGauge.SetGaugeMode(false, 
            mSelectedCarrierInfo.Type, progress, DRAVATROSingletone<GameScenario>.Instance.Vehicle, 
            mSelectedCarrierInfo.Distance, mSelectedCarrierInfo.Time, mSelectedCarrierInfo.Count);
		
        // The gauge shows the full Count before any overtake happens; completion is then driven by
        // the vehicle's event and not by Tick.
        if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
        {
            mGauge.UpdateOvertakeRace(mSelectedCarrierInfo.Count, mRaceTimer.Value);
            mVehicle.OnOverTakeEvent += new Action<bool>(OnOvertake);
        }
    }

    public bool Completed
    {
        get 
        {
            return mCompleted;
        }
    }

    public bool CompletedWithBonus
    {
        get 
        {
            return mCompletedWithBonus;
        }
    }

    public void Pause()
    {
        mPausedState = true;
    }

    public void Resume()
    {
        mPausedState = false;
    }

    public void CancelBonus()
    {
        mBonusCancelled = true;
    }

    /// <summary>
    /// Does nothing while paused, which also covers the period after completion.
    /// </summary>
    public void Tick()
    {
        if (mPausedState)
        {
            return;
        }

        if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
        {
            int distanceM = mVehicle.GetDistanceMeters();
            // Meters still to go to the next checkpoint, from a second distance read.
            float destDistanceM = mSelectedCarrierInfo.Distance * (mPassedCheckPoints + 1) - mVehicle.GetDistanceMeters();

            mGauge.UpdateCheckpointRace(distanceM, destDistanceM, mRaceTimer.Value);

            // Strict comparison, so landing exactly on a threshold does not count. With Distance
            // 500 and Count 3, crossings past 500 and 1000 are checkpoints and the crossing past
            // 1500 finishes the mission.
            if (distanceM > mSelectedCarrierInfo.Distance * (mPassedCheckPoints + 1))
            {
                // Only the first Count - 1 thresholds add time; the last one is the finish.
                if (mPassedCheckPoints < mSelectedCarrierInfo.Count - 1)
                {
                    mPassedCheckPoints++;
                    mRaceTimer.Value += mSelectedCarrierInfo.Time;
                    mGauge.AddTime(0.3f, 2.0f, mSelectedCarrierInfo.Time);

                    if (OnCheckPointEvent != null)
                    {
                        OnCheckPointEvent();
                    }
                }
                else
                {
                    mCompleted = true;
                    // A bonus needs at least BonusTime on the timer, a mission not already
                    // finished with a bonus, and no CancelBonus call. The DoneWithBonus flag is
                    // then written back to the carrier info, so the next run can't earn it again.
                    // The same rule repeats in every completion branch.
                    mCompletedWithBonus = mRaceTimer.Value >= mSelectedCarrierInfo.BonusTime && !mSelectedCarrierInfo.DoneWithBonus && !mBonusCancelled;
					
					if (mCompleted && mCompletedWithBonus)
					{
						mSelectedCarrierInfo.DoneWithBonus = true;
					}
					
                    if (OnCompletedEvent != null)
                    {
                        OnCompletedEvent(mCompletedWithBonus);
                    }

                    // Stops further ticks from firing the completion event again.
                    mPausedState = true;
                }
            }
        }
        else if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
        {
            // Remaining meters; zero or below means the target distance was reached.
            int distanceM = mSelectedCarrierInfo.Distance - mVehicle.GetDistanceMeters();
            mGauge.UpdateTimeRace(distanceM, mRaceTimer.Value);

            if (distanceM <= 0)
            {
                mCompleted = true;
                mCompletedWithBonus = mRaceTimer.Value >= mSelectedCarrierInfo.BonusTime && !mSelectedCarrierInfo.DoneWithBonus && !mBonusCancelled;
				
				if (mCompleted && mCompletedWithBonus)
				{
					mSelectedCarrierInfo.DoneWithBonus = true;
				}
				
                if (OnCompletedEvent != null)
                {
                    OnCompletedEvent(mCompletedWithBonus);
                }

                mPausedState = true;
            }
        }
        else if(mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
        {
            // Only updates the display; completion for this type happens in OnOvertake.
            int overtakeCount = mSelectedCarrierInfo.Count - mVehicle.GetTotalOvertake();
            mGauge.UpdateOvertakeRace(overtakeCount, mRaceTimer.Value);
        }
        else if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
        {
            // Points still needed; the mission completes once the score reaches Count.
            int countToBeat = mSelectedCarrierInfo.Count - mGameManager.Score; 
            mGauge.UpdatePointBasedRace(countToBeat, mRaceTimer.Value);

            if (countToBeat <= 0)
            {
                mCompleted = true;
                mCompletedWithBonus = mRaceTimer.Value >= mSelectedCarrierInfo.BonusTime && !mSelectedCarrierInfo.DoneWithBonus && !mBonusCancelled;
				
				if (mCompleted && mCompletedWithBonus)
				{
					mSelectedCarrierInfo.DoneWithBonus = true;
				}
				
                if (OnCompletedEvent != null)
                {
                    OnCompletedEvent(mCompletedWithBonus);
                }

                mPausedState = true;
            }
        }
    }

    /// <summary>
    /// Runs on each overtake reported by the vehicle. The direction argument is ignored and only
    /// the running total is compared with Count.
    /// </summary>
    private void OnOvertake(bool aForward)
    {
        if (mPausedState)
        {
            return;
        }

        int overtakeCount = mSelectedCarrierInfo.Count - mVehicle.GetTotalOvertake();
        if (overtakeCount <= 0)
        {
            mCompleted = true;
            mCompletedWithBonus = mRaceTimer.Value >= mSelectedCarrierInfo.BonusTime && !mSelectedCarrierInfo.DoneWithBonus && !mBonusCancelled;
			
			if (mCompleted && mCompletedWithBonus)
			{
				mSelectedCarrierInfo.DoneWithBonus = true;
			}
			
            if (OnCompletedEvent != null)
            {
                OnCompletedEvent(mCompletedWithBonus);
            }

            mPausedState = true;
        }
    }
}
