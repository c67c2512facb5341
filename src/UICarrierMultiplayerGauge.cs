/*
 * Drives an in-race gauge display for checkpoint, time, overtake, point-based and multiplayer
 * races. SetGaugeMode chooses which widget group is active, and the Update methods are then called
 * with fresh race values to refresh labels, the progress bar and car markers. After
 * SetRightGauges(true), Update and AddTime calls are forwarded to RightGauges instead of touching
 * this object's widgets, while Show, Hide and SetGaugeMode always reach both. Start must run
 * before Show, Hide or AddTime, because it creates the animation helpers they use.
 */
using UnityEngine;

public class UICarrierMultiplayerGauge : MonoBehaviour {
	
	public UICarrierMultiplayerGauge2 RightGauges;
	/// <summary>
	/// Chooses where Update and AddTime calls go: false updates this object's own labels, and true
	/// forwards them to RightGauges.
	/// </summary>
	bool mRightGaugesEnabled = false;
	public UIWidget CenterGaugesParent;
	public UIWidget RightGaugesParent;
	
	public UIWidget RaceProgressWidget;
	public UIWidget RaceInfoWidget;
	public UILabel RaceInfoLabel;
	
	public UIWidget CheckPointRace;
	public UIWidget TimeRace;
	public UIWidget OvertakeRace;
	public UIWidget PointBasedRace;
	public UIWidget MultiplayerRace;
	
	public UIWidget TimeAdded;
	
	public UIWidget PlayerVehicle;
	public UIWidget OpponentVehicle;
	
	//Animations
	PositionAnimatedEnable mRaceProgressWidgetAE;
	
	ScaleAnimatedEnable mRaceInfoWidgetAE;
	ScaleAnimatedEnable mTimeRaceWidgetAE;
	
	ScaleAnimatedEnable mTimeAddedWidgetAE;
	
	public UISprite DistanceSprite;
	public UISprite[] MarkSprites;
	public UISprite PlayerCarSprite;
	
	public UILabel TimeRaceRemainingDistance;
	public UILabel TimeRaceRemainingTime;
	
	public UILabel OvertakeRaceRemainingOvertake;
	public UILabel OvertakeRaceRemainingTime;
	
	public UILabel PointBasedRaceRemainingPoint;
	public UILabel PointBasedRaceRemainingTime;
	
	public UILabel TimeAddedLabel;
	
	
	//MultiplayerRace
	float mMultiplayerWidthRatio;
	/// <summary>
	/// Pixels per world unit on the multiplayer track, set by InitMultiplayerRace. Track length
	/// maps to the widget's width, and track width to its height.
	/// </summary>
	float mMultiplayerLengthRatio;
	
	/// <summary>
	/// Progress-bar width per unit of distance, chosen so that aDistance times aCount fills the
	/// whole DistanceSprite width.
	/// </summary>
	float mPlayerCarPositionMultiplier;
	int mDistance;
	int mTime;
	int mCount;
	
	/// <summary>
	/// Lets the race info intro play only on the first Show.
	/// </summary>
	bool mRaceInfoShowed = false;
	
	bool mMilageUnits = false;
	/// <summary>
	/// Last remaining time seen, shared by all race modes. Starting at 200 means a first value
	/// under 10 turns the label red at once.
	/// </summary>
	float mOldRemainingTime = 200.0f;
	
	// Use this for initialization
	void Start () {
		// The offset is the distance from the widget's center to the root's top edge, plus half
		// the widget's height, plus 100. With root height 720, root y 300 and widget height 80, it
		// is 360 - 300 + 40 + 100 = 200.
		mRaceProgressWidgetAE = new PositionAnimatedEnable(RaceProgressWidget, new Vector3(0, UIRootUtils.Height / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(RaceProgressWidget.transform.position).y) + RaceProgressWidget.height / 2 + 100, 0 ));
		
		
		mRaceInfoWidgetAE = new ScaleAnimatedEnable(RaceInfoWidget, new Vector3(1, 0, 1));
		mTimeRaceWidgetAE = new ScaleAnimatedEnable(TimeRace, new Vector3(1, 0, 1));
		
		mTimeAddedWidgetAE = new ScaleAnimatedEnable(TimeAdded, new Vector3(1, 0, 1));
		
		// Any Units value other than 0 selects the divided-by-1.6 distance display.
		mMilageUnits = DRAVATROSingletone<PlayerData>.Instance.Units == 0 ? false : true;
		
		mRaceInfoShowed = false;
		
		// Zero duration and delay put the time-added popup into its hidden state at once.
		mTimeAddedWidgetAE.Hide(0, 0, null, null, 0, true, false);
	}
	
	public void Show(float aDuration, float aDelay1, float aDelay2)
	{
		// The first call chains the steps: show the info for aDuration after aDelay1, hold it for
		// aDelay2, hide it, wait 0.5 s, then show the right gauges and the progress bar. Each step
		// starts from the previous step's completion callback.
		if(!mRaceInfoShowed)
		{
			mRaceInfoWidgetAE.Show(aDuration, aDelay1, ()=>{
				new DelayedInvoke(this, aDelay2, ()=>{
					mRaceInfoWidgetAE.Hide(aDuration, 0, ()=>{					
						new DelayedInvoke(this, 0.5f, ()=>{
							RightGauges.Show(aDuration);
							mRaceProgressWidgetAE.Show(aDuration);
						});
					}, null, 0, true, true);
				});
			}, null, 0, true, true);
			mRaceInfoShowed = true;
		}
		else
		{
			RightGauges.Show(aDuration);
			// Later calls skip the intro and show both at once, with the progress bar after 0.1 s.
			mRaceProgressWidgetAE.Show(aDuration, 0.1f);
		}
	}
	
	public void Hide(float aDuration, float aDelay)
	{
		RightGauges.Hide(aDuration, aDelay);
		mRaceInfoWidgetAE.Hide(aDuration, aDelay, null, null, 0, true, true);
		mRaceProgressWidgetAE.Hide(aDuration, aDelay);
		mTimeAddedWidgetAE.Hide(0, 0, null, null, 0, true, false);
	}
	
	public void SetGaugeMode(bool aMultiplayer, PlayerData.CarrierInfo.ECarrierInfoType aMode, string aRaceInfo, string aPlayerVehicleSpriteName, int aDistance, int aTime, int aCount)
	{
		// RightGauges receives the same mode every time, so a later switch with SetRightGauges
		// finds it configured.
		RightGauges.SetGaugeMode(aMultiplayer, aMode, aRaceInfo, aPlayerVehicleSpriteName, aDistance, aTime, aCount);
		mDistance = aDistance;
		mTime = aTime;
		mCount = aCount;
		
		RaceInfoLabel.text = aRaceInfo;
		if(!aMultiplayer)
		{
			if(aMode == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
			{
				// Checkpoint mode keeps TimeRace active as well, because UpdateCheckpointRace
				// writes its time and distance into the TimeRace labels.
				CheckPointRace.gameObject.SetActive(true);
				TimeRace.gameObject.SetActive(true);
				OvertakeRace.gameObject.SetActive(false);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
				
				InitCheckPointRace(aDistance, aCount);
			}
			else if(aMode == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
			{
				CheckPointRace.gameObject.SetActive(false);
				TimeRace.gameObject.SetActive(true);
				OvertakeRace.gameObject.SetActive(false);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
			}
			else if(aMode == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
			{
				CheckPointRace.gameObject.SetActive(false);
				TimeRace.gameObject.SetActive(false);
				OvertakeRace.gameObject.SetActive(true);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
			}
			else if(aMode == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
			{
				CheckPointRace.gameObject.SetActive(false);
				TimeRace.gameObject.SetActive(false);
				OvertakeRace.gameObject.SetActive(false);
				PointBasedRace.gameObject.SetActive(true);
				MultiplayerRace.gameObject.SetActive(false);
			}
		}
		else
		{
			CheckPointRace.gameObject.SetActive(false);
			TimeRace.gameObject.SetActive(false);
			OvertakeRace.gameObject.SetActive(false);
			PointBasedRace.gameObject.SetActive(false);
			MultiplayerRace.gameObject.SetActive(true);
			
			// The track width is fixed at 15 world units; the length comes from aDistance.
			InitMultiplayerRace(aDistance, 15.0f);
		}
	}
	
	public void SetRightGauges(bool aEnabled)
	{
		CenterGaugesParent.gameObject.SetActive(!aEnabled);
		RightGaugesParent.gameObject.SetActive(aEnabled);
		mRightGaugesEnabled = aEnabled;
	}
	
	void InitCheckPointRace(int aDistance, int aCount)
	{
		// Marks are spaced evenly along the bar: width 400 and aCount 4 place marks at 100, 200,
		// 300 and 400 from the bar's position. Array entries at index aCount or above are hidden.
		float markDistance = ((float)DistanceSprite.width) / aCount;
		for(int i = 0; i < MarkSprites.Length; ++i)
		{
			MarkSprites[i].gameObject.SetActive(i < aCount);
			if(i < aCount)
			{					
				MarkSprites[i].transform.localPosition = DistanceSprite.transform.localPosition + new Vector3(markDistance * (i + 1), 0, 0);
			}
		}
		PlayerCarSprite.width = 0;
		// The player bar starts empty. With width 400, aDistance 1000 and aCount 4, each distance
		// unit adds 0.1 pixels.
		mPlayerCarPositionMultiplier = ((float)DistanceSprite.width)/ (float)(aDistance * aCount);
	}
	
	void InitMultiplayerRace(float aLength, float aWidth)
	{
		// For example, a 300-wide widget and aLength 3000 give 0.1, and a 60-high widget and width
		// 15 give 4.
		mMultiplayerLengthRatio = MultiplayerRace.width / aLength;
		mMultiplayerWidthRatio = MultiplayerRace.height / aWidth;
	}
	
	public void UpdateCheckpointRace(int aPlayeVehicleDistance, float aRemainingDistance, float aRemainingTime)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.UpdateCheckpointRace(aPlayeVehicleDistance, aRemainingDistance, aRemainingTime);
		}
		else
		{
			// The color changes only when the time crosses 10 between calls, not on every call. A
			// value of exactly 10 matches neither branch.
			if(aRemainingTime < 10 && mOldRemainingTime > 10)
			{
				TimeRaceRemainingTime.color = Config.Menu.RedColor;
				TimeRaceRemainingTime.effectColor = Config.Menu.RedColor;
			}
			else if(aRemainingTime > 10 && mOldRemainingTime < 10)
			{
				TimeRaceRemainingTime.color = Config.Menu.WhitColor;
				TimeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
			}
			mOldRemainingTime = aRemainingTime;
			
			// 2500 units at 0.1 gives a 250-pixel bar.
			PlayerCarSprite.width = (int)(aPlayeVehicleDistance * mPlayerCarPositionMultiplier);
			
			TimeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
			// Remaining distance is divided by 1000, then by 1.6 when mMilageUnits is set, so 8000
			// shows "08.00", or "05.00" with mMilageUnits. The "00.00" format pads to two integer
			// digits.
			float remainDit = (float)aRemainingDistance / 1000.0f;
			if(mMilageUnits)
			{
				remainDit = remainDit / 1.6f;
				TimeRaceRemainingDistance.text = remainDit.ToString("00.00");
			}
			else
			{
				TimeRaceRemainingDistance.text = remainDit.ToString("00.00");
			}
		}
	}
	
	public void AddTime(float aDuration, float aDelay, int aTime)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.AddTime(aDuration, aDelay, aTime);
		}
		else
		{
			// Shows "+N", holds it for aDelay once the show completes, then hides it again.
			TimeAddedLabel.text = "+" + aTime.ToString();
			mTimeAddedWidgetAE.Show(aDuration, 0, ()=>{
				new DelayedInvoke(this, aDelay, ()=>{
					mTimeAddedWidgetAE.Hide(aDuration, 0, null, null, 0, true, false);
				});
			}, null, 0, true, false);
		}
	}
	
	/// <summary>
	/// Uses the same red/white threshold as the checkpoint update, but does not move the progress
	/// bar.
	/// </summary>
	public void UpdateTimeRace(int aRemainingDistance, float aRemainingTime)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.UpdateTimeRace(aRemainingDistance, aRemainingTime);
		}
		else
		{
			if(aRemainingTime < 10 && mOldRemainingTime > 10)
			{
				TimeRaceRemainingTime.color = Config.Menu.RedColor;
				TimeRaceRemainingTime.effectColor = Config.Menu.RedColor;
			}
			else if(aRemainingTime > 10 && mOldRemainingTime < 10)
			{
				TimeRaceRemainingTime.color = Config.Menu.WhitColor;
				TimeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
			}
			mOldRemainingTime = aRemainingTime;
			
			TimeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
			float remainDit = (float)aRemainingDistance / 1000.0f;
			if(mMilageUnits)
			{
				remainDit = remainDit / 1.6f;
				TimeRaceRemainingDistance.text = remainDit.ToString("00.00");
			}
			else
			{
				TimeRaceRemainingDistance.text = remainDit.ToString("00.00");
			}
		}
	}
	
	/// <summary>
	/// Writes to its own OvertakeRace labels, yet still shares mOldRemainingTime with the other
	/// modes.
	/// </summary>
	public void UpdateOvertakeRace(int aRemainingOvertake, float aRemainingTime)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.UpdateOvertakeRace(aRemainingOvertake, aRemainingTime);
		}
		else
		{
			if(aRemainingTime < 10 && mOldRemainingTime > 10)
			{
				OvertakeRaceRemainingTime.color = Config.Menu.RedColor;
				OvertakeRaceRemainingTime.effectColor = Config.Menu.RedColor;
			}
			else if(aRemainingTime > 10 && mOldRemainingTime < 10)
			{
				OvertakeRaceRemainingTime.color = Config.Menu.WhitColor;
				OvertakeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
			}
			mOldRemainingTime = aRemainingTime;
			
			OvertakeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
			OvertakeRaceRemainingOvertake.text = aRemainingOvertake.ToString();
		}
	}
	
	public void UpdatePointBasedRace(int aRemainingPoint, float aRemainingTime)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.UpdatePointBasedRace(aRemainingPoint, aRemainingTime);
		}
		else
		{
			if(aRemainingTime < 10 && mOldRemainingTime > 10)
			{
				PointBasedRaceRemainingTime.color = Config.Menu.RedColor;
				PointBasedRaceRemainingTime.effectColor = Config.Menu.RedColor;
			}
			else if(aRemainingTime > 10 && mOldRemainingTime < 10)
			{
				PointBasedRaceRemainingTime.color = Config.Menu.WhitColor;
				PointBasedRaceRemainingTime.effectColor = Config.Menu.WhitColor;
			}
			mOldRemainingTime = aRemainingTime;
			
			PointBasedRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
			PointBasedRaceRemainingPoint.text = aRemainingPoint.ToString();
		}
	}
	
	public void UpdateMultiplayerRace(Vector2 aPlayerVehiclePosition, Vector2 aOpponentVehiclePosition)
	{
		if(mRightGaugesEnabled)
		{
			RightGauges.UpdateMultiplayerRace(aPlayerVehiclePosition, aOpponentVehiclePosition);
		}
		else
		{
			// X 0 maps to minus half the widget width and aLength to plus half, and Y is negated.
			// With the ratios above, (1500, 5) maps to (0, -20).
			PlayerVehicle.transform.localPosition = new Vector3(aPlayerVehiclePosition.x * mMultiplayerLengthRatio - MultiplayerRace.width / 2, - aPlayerVehiclePosition.y * mMultiplayerWidthRatio, 0);
			OpponentVehicle.transform.localPosition = new Vector3(aOpponentVehiclePosition.x * mMultiplayerLengthRatio - MultiplayerRace.width / 2, - aOpponentVehiclePosition.y * mMultiplayerWidthRatio, 0);
		}
	}
}
