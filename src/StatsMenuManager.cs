/*
 * Fills a stats screen and a points screen from the player data singleton in one pass through
 * Initialize. Raw game statistics are formatted into the Stats labels first, and several Point
 * value labels then reuse that text, so both screens show the same figures. The same raw
 * statistics, plus the current carrier stage index, go to the driver point calculator. Its
 * per-category scores and total fill the remaining Point labels. Nothing here updates on a timer,
 * so Initialize has to be called again whenever the statistics change.
 */
using UnityEngine;
using System;

public class StatsMenuManager : MonoBehaviour
{		
	#region VARIABLES
	public UILabel PlayerNameLabel;
	
	/// <summary>
	/// Value labels on the points screen. Apart from the carrier level, each one gets its text
	/// copied from the matching Stats label.
	/// </summary>
	public UILabel PointTotalDistanceValueLabel;
	public UILabel PointTotalOvertakesValueLabel;
	public UILabel PointTotalComboValueLabel;
	public UILabel PointReverseDirTimeValueLabel;
	public UILabel PointCarrierLevelValueLabel;
	public UILabel PointMultiplayerRaceWinValueLabel;
	public UILabel PointMoneyEarnedValueLabel;
	public UILabel PointCoinEarnedValueLabel;
	
	/// <summary>
	/// Score labels on the points screen, each showing one field of the point result;
	/// PointTotalPointLabel shows its Total.
	/// </summary>
	public UILabel PointTotalDistanceLabel;
	public UILabel PointTotalOvertakesLabel;
	public UILabel PointTotalComboLabel;
	public UILabel PointReverseDirTimeLabel;
	public UILabel PointCarrierLevelLabel;
	public UILabel PointMultiplayerRaceWinLabel;
	public UILabel PointMoneyEarnedLabel;
	public UILabel CoinEarnedSpendLabel;
	public UILabel PointTotalPointLabel;
	
	public UILabel StatsTotalDistanceValueLabel;
	public UILabel StatsTotalOvertakesValueLabel;
	public UILabel StatsTotalComboValueLabel;
	public UILabel StatsReverseDirTimeValueLabel;
	public UILabel StatsHighSpeedTimeValueLabel;
	public UILabel StatsMultiplayerRaceWinValueLabel;
	public UILabel StatsMoneyEarnedValueLabel;
	public UILabel StatsMoneySpendValueLabel;
	public UILabel StatsCoinEarnedValueLabel;
	public UILabel StatsNumberOfGamesPlayedValueLabel;
	public UILabel StatsTotalRaceTimeValueLabel;
	public UILabel StatsMaxSpeedValueLabel;
	public UILabel StatsAverageSpeedValueLabel;
	public UILabel StatsNumberOfCrashesValueLabel;
	public UILabel StatsNumberOfNitroUsedValueLabel;
	#endregion
	
	#region CONSTANTS
	/// <summary>
	/// Two fixed decimal places, so 12.345 is shown as "12.35" and 7 as "7.00".
	/// </summary>
	const string LabelFormat = "0.00";
	#endregion
	
	#region PROPERTIES	
	#endregion
	
	#region PUBLIC_METHODS
	public void Initialize()
	{
		// Distances and speeds are divided by this factor, which becomes 1.6 only when Units is 1.
		// A stored 16 then shows as "10.00"; any other Units value keeps the raw figure.
		float units = 1.0f;
		if (DRAVATROSingletone<PlayerData>.Instance.Units == 1)
			units = 1.6f;
		
		StatsTotalDistanceValueLabel.text 			= (DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled / units).ToString(LabelFormat);
		StatsTotalOvertakesValueLabel.text 			= DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalOvertakesTaken.ToString();
		StatsTotalComboValueLabel.text 				= DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo.ToString();
		// Times are cast to long before formatting, which drops fractions of a second, so 59.9
		// becomes 59.
		StatsReverseDirTimeValueLabel.text 			= DRAVATROSingletone<DRAVATROUtils>.Instance.LongSecondsToTime_Hour((long)DRAVATROSingletone<PlayerData>.Instance.GameStat.ReverseDirTime);
		StatsHighSpeedTimeValueLabel.text 			= DRAVATROSingletone<DRAVATROUtils>.Instance.LongSecondsToTime_Hour((long)DRAVATROSingletone<PlayerData>.Instance.GameStat.HighSpeedTime);
		StatsMultiplayerRaceWinValueLabel.text 		= DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins.ToString();
		StatsMoneyEarnedValueLabel.text 			= DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned.ToString();
		StatsMoneySpendValueLabel.text 				= DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend.ToString();
		StatsCoinEarnedValueLabel.text 				= DRAVATROSingletone<PlayerData>.Instance.GameStat.GoldEarned.ToString();
		StatsNumberOfGamesPlayedValueLabel.text 	= DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfGamesPlayed.ToString();
		StatsTotalRaceTimeValueLabel.text 			= DRAVATROSingletone<DRAVATROUtils>.Instance.LongSecondsToTime_Hour((long)DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalRaceTime);
		StatsMaxSpeedValueLabel.text 				= (DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxSpeed / units).ToString(LabelFormat);
		StatsAverageSpeedValueLabel.text 			= (DRAVATROSingletone<PlayerData>.Instance.GameStat.AverageSpeed / units).ToString(LabelFormat);
		StatsNumberOfCrashesValueLabel.text 		= DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfCrashes.ToString();
		StatsNumberOfNitroUsedValueLabel.text 		= DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfNitroUsed.ToString();

		// If no carrier info matches the current stage, the carrier level label keeps whatever
		// text it had and the point calculation receives index 0.
		var carrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
		int carrierIndex = 0;
		if (carrierInfo != null)
		{
			carrierIndex = carrierInfo.Index;
			PointCarrierLevelValueLabel.text = carrierIndex.ToString();
		}

		// These copies must stay after the Stats assignments above, because they read the already
		// formatted text; placed earlier they would show stale values.
		PointTotalDistanceValueLabel.text	= StatsTotalDistanceValueLabel.text;
		PointTotalOvertakesValueLabel.text	= StatsTotalOvertakesValueLabel.text;
		PointTotalComboValueLabel.text		= StatsTotalComboValueLabel.text;
		PointReverseDirTimeValueLabel.text	= StatsReverseDirTimeValueLabel.text;
		PointMultiplayerRaceWinValueLabel.text= StatsMultiplayerRaceWinValueLabel.text;
		PointMoneyEarnedValueLabel.text 	= StatsMoneyEarnedValueLabel.text;
		PointCoinEarnedValueLabel.text 		= StatsCoinEarnedValueLabel.text;

		// POINT MENU
		var point = Config.GameUtils.DrivePoint.CalculateDriverPoint( DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalOvertakesTaken,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.GameStat.ReverseDirTime,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned,
		                                                 			  DRAVATROSingletone<PlayerData>.Instance.GameStat.GoldEarned,
		                                                 			  carrierIndex);
		
		// The point calculation was fed the raw, unconverted distance, so these scores do not
		// change with the Units setting, unlike the displayed distance.
		PointTotalDistanceLabel.text			= point.TotalDistance.ToString();
		PointTotalOvertakesLabel.text			= point.TotalOvertake.ToString();
		PointTotalComboLabel.text				= point.MaxCombo.ToString();
		PointReverseDirTimeLabel.text			= point.ReverseDirTime.ToString();
		PointCarrierLevelLabel.text				= point.CarrierLevel.ToString();
		PointMultiplayerRaceWinLabel.text		= point.MultiplayerRaceWins.ToString();
		PointMoneyEarnedLabel.text				= point.MoneyEarned.ToString();
		CoinEarnedSpendLabel.text				= point.GoldEarned.ToString();
		PointTotalPointLabel.text				= point.Total.ToString();
	}
	#endregion
	
	#region PRIVATE_METHODS
	#endregion
}
