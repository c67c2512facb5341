using System;

/// <summary>
/// The daily bonus popup: opened on a new day it gives that day's reward (Config.Menu.DailyBonusCash) and moves on to
/// the next day; opened again the same day it asks the player to come tomorrow.
/// </summary>
public class DailyBonusController : MenuPopup
{
	public UILabel RewardLabel;

	public event Action OnRewardEvent;

	private PlayerData Player { get { return DRAVATROSingletone<PlayerData>.Instance; } }

	/// <summary>True while today's reward is not collected (the last one was collected before today).</summary>
	public bool RewardWaits
	{
		get { return new DateTime(Player.DailyBonusCurrentTime).Date < DateTime.Now.Date; }
	}

	public override void FadeInUI(float time, float delay)
	{
		if (RewardWaits)
		{
			int day = Player.DailyBonusCurrentDay;
			int reward = Config.Menu.DailyBonusCash[day - 1];
			Player.AddConsumable("cash", reward);
			Player.DailyBonusBonusDay = day;
			Player.DailyBonusCurrentDay = day % Config.Menu.DailyBonusCash.Length + 1;
			Player.DailyBonusCurrentTime = DateTime.Now.Ticks;
			RewardLabel.text = "+" + reward;
			if (OnRewardEvent != null)
			{
				OnRewardEvent();
			}
		}
		else
		{
			RewardLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.ComeTomarrowDailyBonus();
		}
		base.FadeInUI(time, delay);
	}
}
