using System;
using UnityEngine;
using GameOverInfo = Config.Game.GameOverInfo;

/// <summary>
/// The game over screen: how the race ended, its figures and the money each earned (Config.Game.GameOverInfo),
/// the bonuses, the total added to the player's cash, the score and the driver's score; in a multiplayer race
/// both players and where each stands.
/// </summary>
public class UIGameOverManager : MonoBehaviour
{
	public UIWidget GameOverWidget;
	public UILabel GameOverTypeLabel;
	public UILabel DistanceLabel;
	public UILabel DistanceMoneyLabel;
	public UILabel SpeedingLabel;
	public UILabel SpeedingMoneyLabel;
	public UILabel OvertakesLabel;
	public UILabel OvertakesMoneyLabel;
	public UILabel OppositeLineLabel;
	public UILabel OppositeLineMoneyLabel;
	public UILabel MissionLabel;
	public UILabel MissionMoneyLabel;
	public UILabel Bonus1Label;
	public UILabel Bonus2Label;
	public UILabel TotalMoneyEarnedLabel;
	public UILabel ScoreLabel;
	public UILabel DriverScoreLabel;
	public UIWidget CashDoublerWidget;
	public UIWidget WatchVideoButton;
	public UIWidget CarrierModeBonusWidget;
	public UILabel CarrierModeBonusLabel;
	public UIWidget MultiplayerWidget;
	public UILabel PlayerNameLabel;
	public UILabel PlayerStatusLabel;
	public UILabel OpponentNameLabel;
	public UILabel OpponentStatusLabel;
	public UIWidget RaceAgainButton;

	private PositionAnimatedEnable mGameOverWidgetAE;
	private IMenuSoundInterface mSound;

	private void Start()
	{
		mGameOverWidgetAE = new PositionAnimatedEnable(GameOverWidget, new Vector3(0f, -UIRootUtils.Height, 0f));
	}

	public void SetSoundInterface(IMenuSoundInterface aSound)
	{
		mSound = aSound;
	}

	public void Show(float aDuration, float aDelay, bool aShowWatchVideo, bool aWithEffect, Action onComplete)
	{
		GameOverTypeLabel.text = GameOverInfo.GameOverType;
		DistanceLabel.text = GameOverInfo.DistanceTraveled.ToString("0.00") + " KM";
		DistanceMoneyLabel.text = GameOverInfo.DistanceTravelledMoney.ToString();
		SpeedingLabel.text = GameOverInfo.SpeedingSeconds.ToString("0.0") + " S";
		SpeedingMoneyLabel.text = GameOverInfo.SpeedingMoney.ToString();
		OvertakesLabel.text = GameOverInfo.CloseOvertakes.ToString();
		OvertakesMoneyLabel.text = GameOverInfo.CloseOvertakeMoney.ToString();
		OppositeLineLabel.text = GameOverInfo.OppositeLineSeconds.ToString("0.0") + " S";
		OppositeLineMoneyLabel.text = GameOverInfo.OppositeLineMoney.ToString();
		MissionLabel.text = GameOverInfo.MissionCompleted;
		MissionMoneyLabel.text = GameOverInfo.MissionCompletedMoney.ToString();
		Bonus1Label.text = GameOverInfo.Bonus1String + " " + GameOverInfo.TotalMoneyBonus1;
		Bonus1Label.gameObject.SetActive(GameOverInfo.Bonus1String != string.Empty);
		Bonus2Label.text = GameOverInfo.Bonus2String + " " + GameOverInfo.TotalMoneyBonus2;
		Bonus2Label.gameObject.SetActive(GameOverInfo.Bonus2String != string.Empty);
		TotalMoneyEarnedLabel.text = GameOverInfo.TotalMoneyEarned.ToString();
		ScoreLabel.text = GameOverInfo.Score.ToString();
		DriverScoreLabel.text = GameOverInfo.DriverScore + " (+" + GameOverInfo.DriverScoreForRace + ")";
		CashDoublerWidget.gameObject.SetActive(GameOverInfo.CashDoubler);
		WatchVideoButton.gameObject.SetActive(aShowWatchVideo);
		MultiplayerWidget.gameObject.SetActive(GameOverInfo.isMultiplayerRace);
		PlayerNameLabel.text = GameOverInfo.PlayerName;
		OpponentNameLabel.text = GameOverInfo.OpponentName;

		if (aWithEffect && mSound != null)
		{
			mSound.PlayCashSound(aDuration);
		}

		mGameOverWidgetAE.Show(aDuration, aDelay, onComplete);
	}

	public void Hide(float aDuration, float aDelay, Action onComplete)
	{
		CarrierModeBonusWidget.gameObject.SetActive(false);
		mGameOverWidgetAE.Hide(aDuration, aDelay, onComplete);
	}

	public void DuplicateEarning(float aDuration)
	{
		TotalMoneyEarnedLabel.text = GameOverInfo.TotalMoneyEarned.ToString();
		if (mSound != null)
		{
			mSound.PlayCashSound(aDuration);
		}
	}

	public void HideWatchVideoButton(float aDuration)
	{
		WatchVideoButton.gameObject.SetActive(false);
	}

	public void ShowCarrierModeBonusMenu(string aBonus, float aDuration, float aDelay)
	{
		CarrierModeBonusLabel.text = "+" + aBonus;
		new FadeAnimatedEnable(CarrierModeBonusWidget).Show(aDuration, aDelay);
		if (mSound != null)
		{
			mSound.PlayGoldSound(aDuration);
		}
	}

	public void SetPlayerStatus(string aStatus)
	{
		PlayerStatusLabel.text = aStatus;
	}

	public void SetOpponentStatus(string aStatus)
	{
		OpponentStatusLabel.text = aStatus;
	}

	public void SetRaceAgainState(bool aEnabled)
	{
		RaceAgainButton.gameObject.SetActive(aEnabled);
	}
}
