/*
 * Handles in-menu purchases of tracks and time-of-day variants paid with the player's cash. Each
 * click handler takes a price from Game.Prices; for evening and night the current GameScenario
 * level decides which price applies. If PlayerData holds at least that much cash, the handler sets
 * the matching unlock flag and runs CommonPurchaseProcess; otherwise CommonCantPurchaseProcess
 * opens the not-enough-cash dialog. The flag is set before the common step, so SetTrackEnabled,
 * which receives all eight flags, already reflects the purchase.
 */
using UnityEngine;
using Config;

public class MenuPurchaseManager : MonoBehaviour
{
    public Transform SoundController;

    private IMenuManager mMenuManagerInterface;
    private IMenuSoundInterface mSound;

    /// <summary>
    /// Fetched from this GameObject on first access and cached. If no component implements
    /// IMenuManager, it stays null and the lookup is retried on each access.
    /// </summary>
    private IMenuManager MenuManagerInterface
    {
        get
        {
            if (mMenuManagerInterface == null)
            {
                mMenuManagerInterface = GetComponent<IMenuManager>();
                return mMenuManagerInterface;
            }
            return mMenuManagerInterface;
        }
    }

    /// <summary>
    /// Silent when no sound controller was assigned or it has no IMenuSoundInterface.
    /// </summary>
    void PlayCashRegisterSound()
    {
        if (mSound != null)
        {
            mSound.PlayCashRegisterSound();
        }
    }
    
    // Use this for initialization
    void Start()
    {
        if (SoundController != null)
        {
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
        }
    }

    /// <summary>
    /// The caller has already checked that cost does not exceed Cash, so Cash stays non-negative.
    /// Deducts the cash, adds the cost to the money-spent statistic, refreshes the cash display,
    /// plays the register sound and pushes every unlock flag to the menu.
    /// </summary>
    private void CommonPurchaseProcess(int cost)
    {
        DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
        DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

        MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1f);

        PlayCashRegisterSound();

        // Passes all eight unlock flags, not just the one bought, so the menu redraws every lock
        // state in one call.
        MenuManagerInterface.SetTrackEnabled(DRAVATROSingletone<PlayerData>.Instance.DesertTrackEnabled, 
                                DRAVATROSingletone<PlayerData>.Instance.CityTrackEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.HighwayEveningEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.HighwayNightEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.DesertEveningEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.DesertNightEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.CityEveningEnabled,
                                DRAVATROSingletone<PlayerData>.Instance.CityNightEnabled);
    }

    /// <summary>
    /// Called when cost exceeds Cash. With store inventory loaded, the shortfall goes to
    /// InAppRecomender for a recommendation; cost 5000 with cash 3200 gives 1800. Without
    /// inventory, the dialog opens with an empty string.
    /// </summary>
    private void CommonCantPurchaseProcess(int cost)
    {
        if (DRAVATROPurchaseManager.Instance.InventoryLoaded)
        {
            int remainingCash = cost - DRAVATROSingletone<PlayerData>.Instance.Cash;
            string recommendationString = DRAVATROSingleManager<InAppRecomender>.Instance.GetPropertyPurchaseRecomend(remainingCash);
            MenuManagerInterface.OnNotEnoughCashDialog(recommendationString, true);
        }
        else
        {
            MenuManagerInterface.OnNotEnoughCashDialog(string.Empty);
        }
    }
    public void OnPurchaseDesertClicked()
    {
        int cost = Game.Prices.DesertTrackPrice;
        // Equal cash is enough: a cost of 1000 with Cash of 1000 buys the item and leaves 0.
        if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
        {
            DRAVATROSingletone<PlayerData>.Instance.DesertTrackEnabled = true;
            CommonPurchaseProcess(cost);
        }
        else
        {
			CommonCantPurchaseProcess(cost);
        }
    }

    public void OnPurchaseCityClicked()
    {
        int cost = Game.Prices.CityTrackPrice;
        if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
        {
            DRAVATROSingletone<PlayerData>.Instance.CityTrackEnabled = true;
            CommonPurchaseProcess(cost);
        }
        else
        {
            CommonCantPurchaseProcess(cost);
        }
    }

    /// <summary>
    /// Level is compared to exact strings, so any other level makes the click do nothing.
    /// </summary>
    public void OnPurchaseEvenningClicked()
    {
        if(DRAVATROSingletone<GameScenario>.Instance.Level == "Highway")
        {
            int cost = Game.Prices.HighwayEveningPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.HighwayEveningEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.Level == "Desert")
        {
            int cost = Game.Prices.DesertEveningPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.DesertEveningEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.Level == "City")
        {
            int cost = Game.Prices.DesertEveningPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.CityEveningEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
    }

    /// <summary>
    /// Same structure as the evening handler, using the night prices and flags.
    /// </summary>
    public void OnPurchaseNightClicked()
    {
        if (DRAVATROSingletone<GameScenario>.Instance.Level == "Highway")
        {
            int cost = Game.Prices.HighwayNightPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.HighwayNightEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.Level == "Desert")
        {
            int cost = Game.Prices.DesertNightPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.DesertNightEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
        else if (DRAVATROSingletone<GameScenario>.Instance.Level == "City")
        {
            int cost = Game.Prices.CityNightPrice;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.CityNightEnabled = true;
                CommonPurchaseProcess(cost);
            }
            else
            {
                CommonCantPurchaseProcess(cost);
            }
        }
    }



}
