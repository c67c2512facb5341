/*
 * Drives the in-race progress gauge for the single-player carrier modes and for a two-car
 * multiplayer map. Start builds the slide and scale animation helpers, so it must run before Show,
 * Hide or AddTime. SetGaugeMode then turns on the panels for one mode and, for checkpoint and
 * multiplayer, works out the pixel scale. After that the caller feeds live values through the
 * Update method that matches the mode. All countdown updates share mOldRemainingTime, so a label's
 * colour changes only when the time crosses 10 seconds, not on every frame.
 */
using UnityEngine;

public class UICarrierMultiplayerGauge2 : MonoBehaviour
{
	public UIWidget RaceProgressWidget;
	public UIWidget CheckPointRace;
	public UIWidget TimeRace;
	public UIWidget OvertakeRace;
	public UIWidget PointBasedRace;
	public UIWidget MultiplayerRace;
	public UIWidget TimeAdded;
	public UIWidget PlayerVehicle;
	public UIWidget OpponentVehicle;

	/// <summary>
	/// Moves the whole gauge vertically between its placed position and an offset above it.
	/// </summary>
	private PositionAnimatedEnable mRaceProgressWidgetAE;
	/// <summary>
	/// Collapses or restores the time panel's height.
	/// </summary>
	private ScaleAnimatedEnable mTimeRaceWidgetAE;
	/// <summary>
	/// Collapses or restores the "+time" popup's height.
	/// </summary>
	private ScaleAnimatedEnable mTimeAddedWidgetAE;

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

	/// <summary>
	/// Pixels per track unit across and along the track, set by InitMultiplayerRace and used by
	/// UpdateMultiplayerRace.
	/// </summary>
	private float mMultiplayerWidthRatio;
	private float mMultiplayerLengthRatio;
	/// <summary>
	/// Pixels of progress-bar width per unit of distance driven, set by InitCheckPointRace.
	/// </summary>
	private float mPlayerCarPositionMultiplier;

	private int mDistance;
	private int mTime;
	private int mCount;

	/// <summary>
	/// Starts above 10 so that the first update below 10 counts as a crossing and turns the label
	/// red.
	/// </summary>
	private float mOldRemainingTime = 200;

	private bool mRaceInfoShowed;
	/// <summary>
	/// True when PlayerData.Units is non-zero, which makes the distance labels divide by 1.6.
	/// </summary>
	private bool mMilageUnits;

	private void Start()
	{	
		// The offset is the gap from the widget's root-space y to half the root height, plus half
		// the widget height, plus 100. For example, a root height of 1280, y of 500 and widget
		// height of 80 give 640-500+40+100 = 280.
		mRaceProgressWidgetAE = new PositionAnimatedEnable(RaceProgressWidget, new Vector3(0f, (UIRootUtils.Height/2 - Mathf.Abs(UIRootUtils.RootCoordinates(RaceProgressWidget.transform.position).y)) + (RaceProgressWidget.height/2) + 100, 0f));
		// A y scale of 0 flattens the widget to nothing while keeping its width.
		mTimeRaceWidgetAE = new ScaleAnimatedEnable(TimeRace, new Vector3(1f, 0f, 1f));
		mTimeAddedWidgetAE = new ScaleAnimatedEnable(TimeAdded, new Vector3(1f, 0f, 1f));

		mMilageUnits = DRAVATROSingletone<PlayerData>.Instance.Units == 0? false: true;
		mRaceInfoShowed = false;

		// Hides the popup at once so it is never seen before AddTime is called.
		mTimeAddedWidgetAE.Hide(0, 0, null, null);
	}
	
	public void Show(float aDuration)
	{
		mRaceProgressWidgetAE.Show(aDuration, 0f, null, null);
	}
	
	public void Hide(float aDuration, float aDelay)
	{
		mRaceProgressWidgetAE.Hide(aDuration, aDelay, null, null);
		// The popup is dropped at once, not animated, whatever aDelay the gauge uses.
		mTimeAddedWidgetAE.Hide(0, 0, null, null);
	}

	/// <summary>
	/// In single-player, checkpoint mode keeps the time panel active next to the checkpoint panel;
	/// any other unmatched mode leaves the panels as they were. Multiplayer ignores aMode and shows
	/// only the map.
	/// </summary>
	public void SetGaugeMode(bool aMultiplayer, PlayerData.CarrierInfo.ECarrierInfoType aMode, string aRaceInfo, string aPlayerVehicleSpriteName, int aDistance, int aTime, int aCount)
	{
		mDistance = aDistance;
		mTime = aTime;
		mCount = aCount;

		if (aMultiplayer == false)
		{
			if (aMode == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint)
			{
				CheckPointRace.gameObject.SetActive(true);
				TimeRace.gameObject.SetActive(true);
				OvertakeRace.gameObject.SetActive(false);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
				
				InitCheckPointRace(aDistance, aCount);
			}
			else if (aMode == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
			{
				CheckPointRace.gameObject.SetActive(false);
				TimeRace.gameObject.SetActive(true);
				OvertakeRace.gameObject.SetActive(false);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
			}
			else if (aMode == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake)
			{
				CheckPointRace.gameObject.SetActive(false);
				TimeRace.gameObject.SetActive(false);
				OvertakeRace.gameObject.SetActive(true);
				PointBasedRace.gameObject.SetActive(false);
				MultiplayerRace.gameObject.SetActive(false);
			}
			else if (aMode == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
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
			
			// The track length is aDistance and the track width is fixed at 15 units.
			InitMultiplayerRace(aDistance, 15);
		}
	}

	private void InitCheckPointRace(int aDistance, int aCount)
	{
		// Splits the bar into aCount equal parts. A width of 600 with 3 checkpoints gives spacing
		// 200, so the marks sit at 200, 400 and 600, and the last one is at the bar's end.
		float MarksStartXPosition = (float)DistanceSprite.width / (float)aCount;

		for (int i = 0; i < MarkSprites.Length; ++i)
		{
			// Marks beyond aCount are hidden; if aCount exceeds MarkSprites.Length, the extra
			// checkpoints get no mark.
			MarkSprites[i].gameObject.SetActive(i < aCount);

			if (i < aCount)
				MarkSprites[i].transform.localPosition = DistanceSprite.transform.localPosition + new Vector3(MarksStartXPosition * (i + 1), 0f, 0f);
		}
		
		// The player bar starts empty and grows as UpdateCheckpointRace sets its width.
		PlayerCarSprite.width = 0;
		
		// Scales the total race distance to the bar width. Width 600, aDistance 1000 and aCount 3
		// give 0.2, so a distance of 1500 draws a bar 300 wide.
		mPlayerCarPositionMultiplier =  (float)DistanceSprite.width / (float)(aDistance * aCount);
	}
	
	private void InitMultiplayerRace(float aLength, float aWidth)
	{	
		// Example: a 400-wide map for a length of 1000 gives 0.4 pixels per unit.
		mMultiplayerLengthRatio = MultiplayerRace.width / aLength;
		mMultiplayerWidthRatio = MultiplayerRace.height / aWidth;
	}

	public void UpdateCheckpointRace(int aPlayeVehicleDistance, float aRemainingDistance, float aRemainingTime)
	{
		// The cast truncates toward zero, so the bar grows in whole pixels.
		PlayerCarSprite.width = (int)(aPlayeVehicleDistance * mPlayerCarPositionMultiplier);
		TimeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);

		// An exact value of 10 on either side matches neither branch and leaves the colour
		// unchanged.
		if (aRemainingTime < 10 && mOldRemainingTime > 10)
		{
			TimeRaceRemainingTime.color = Config.Menu.RedColor;
			TimeRaceRemainingTime.effectColor = Config.Menu.RedColor;
		}
		else if (aRemainingTime > 10 && mOldRemainingTime < 10)
		{
			TimeRaceRemainingTime.color = Config.Menu.WhitColor;
			TimeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
		}

		mOldRemainingTime = aRemainingTime;
		
		// Divides the distance by 1000. For example, 12500 gives 12.5, which is shown as "12.50",
		// or as "07.81" after the 1.6 mile division.
		float aKm = (float)aRemainingDistance / 1000f;
		
		if (mMilageUnits)
		{
			aKm /= 1.6f;
			TimeRaceRemainingDistance.text = aKm.ToString("00.00");
		}
		else
		{
			TimeRaceRemainingDistance.text = aKm.ToString("00.00");
		}
	}

	public void AddTime(float aDuration, float aDelay, int aTime)
	{
		// Shows the added seconds with a leading plus, e.g. "+5".
		TimeAddedLabel.text = "+" + aTime.ToString();
		// The callback passed to Show starts a DelayedInvoke that hides the popup again after
		// aDelay, using the same animation duration.
		mTimeAddedWidgetAE.Show(aDuration, 0, ()=> 
                                {
                                    new DelayedInvoke(this, aDelay, () => {
									    mTimeAddedWidgetAE.Hide(aDuration, 0, null, null);
								    });
                                },
                                null);
	}

	/// <summary>
	/// Does the same colour and distance work as UpdateCheckpointRace, but has no progress bar.
	/// </summary>
	public void UpdateTimeRace(int aRemainingDistance, float aRemainingTime)
	{
		if (aRemainingTime < 10 && mOldRemainingTime > 10)
		{
			TimeRaceRemainingTime.color = Config.Menu.RedColor;
			TimeRaceRemainingTime.effectColor = Config.Menu.RedColor;
		}
		else if (aRemainingTime > 10 && mOldRemainingTime < 10)
		{
			TimeRaceRemainingTime.color = Config.Menu.WhitColor;
			TimeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
		}

		mOldRemainingTime = aRemainingTime;
		
		TimeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
		
		float aKm = (float)aRemainingDistance / 1000f;
		
		if (mMilageUnits)
		{
			aKm /= 1.6f;
			TimeRaceRemainingDistance.text = aKm.ToString("00.00");
		}
		else
		{
			TimeRaceRemainingDistance.text = aKm.ToString("00.00");
		}
	}

	public void UpdateOvertakeRace(int aRemainingOvertake, float aRemainingTime)
	{
		// Uses the same shared mOldRemainingTime as the other modes, so the 10-second crossing is
		// tracked across modes too.
		if (aRemainingTime < 10 && mOldRemainingTime > 10)
		{
			OvertakeRaceRemainingTime.color = Config.Menu.RedColor;
			OvertakeRaceRemainingTime.effectColor = Config.Menu.RedColor;
		}
		else if (aRemainingTime > 10 && mOldRemainingTime < 10)
		{
			OvertakeRaceRemainingTime.color = Config.Menu.WhitColor;
			OvertakeRaceRemainingTime.effectColor = Config.Menu.WhitColor;
		}
		
		mOldRemainingTime = aRemainingTime;
		
		OvertakeRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
		OvertakeRaceRemainingOvertake.text = aRemainingOvertake.ToString();
	}

	public void UpdatePointBasedRace(int aRemainingPoint, float aRemainingTime)
	{
		// Applies the same 10-second colour switch, this time on the point-based time label.
		if (aRemainingTime < 10 && mOldRemainingTime > 10)
		{
			PointBasedRaceRemainingTime.color = Config.Menu.RedColor;
			PointBasedRaceRemainingTime.effectColor = Config.Menu.RedColor;
		}
		else if (aRemainingTime > 10 && mOldRemainingTime < 10)
		{
			PointBasedRaceRemainingTime.color = Config.Menu.WhitColor;
			PointBasedRaceRemainingTime.effectColor = Config.Menu.WhitColor;
		}
		
		mOldRemainingTime = aRemainingTime;
		
		PointBasedRaceRemainingTime.text = DRAVATROSingletone<DRAVATROUtils>.Instance.FloatToTime(aRemainingTime);
		PointBasedRaceRemainingPoint.text = aRemainingPoint.ToString();
	}

	public void UpdateMultiplayerRace(Vector2 aPlayerVehiclePosition, Vector2 aOpponentVehiclePosition)
	{
		// x is shifted by half the map width so that 0 lands on the left edge. With a ratio of 0.4
		// and a width of 400, x = 500 maps to 0, the centre. y is negated, so positive track
		// offsets draw downward.
		PlayerVehicle.transform.localPosition = new Vector3((aPlayerVehiclePosition.x * mMultiplayerLengthRatio) - (MultiplayerRace.width / 2), -aPlayerVehiclePosition.y * mMultiplayerWidthRatio, 0f);
		OpponentVehicle.transform.localPosition 	= new Vector3((aOpponentVehiclePosition.x * mMultiplayerLengthRatio) - (MultiplayerRace.width / 2), -aOpponentVehiclePosition.y * mMultiplayerWidthRatio, 0f);
	}
	
}
