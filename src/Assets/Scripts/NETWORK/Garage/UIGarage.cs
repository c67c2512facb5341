/*
 * Drives the garage screen for one vehicle. SetVehicle binds the control, setup and saved-info
 * objects plus an optional reflection setup, and every later refresh and button handler reads and
 * writes them, so it has to be called first. Handlers change the setup, copy the same value into
 * the vehicle info, and for suspension and plate changes into the reflection setup too, then
 * redraw through RefreshUIData. Purchases take cash from the PlayerData singleton, update the
 * menu's cash display, and fall back to a not-enough-cash dialog. Performance figures are
 * simulated after a short delay and stored in the shared game config.
 */
using System;
using UnityEngine;

public class UIGarage : MonoBehaviour
{
    #region ExposedToInspector
    public Transform SoundController;

    public UISliderMinMax EngineLevelSlider;
    public UISliderMinMax BrakeLevelSlider;
    public UISliderMinMax HandlingLevelSlider;

    public UILabel EngineCylinderLabel;
    public UILabel EngineSizeLabel;
    public UILabel EngineTypelabel;
    public UILabel PowerLabel;
    public UILabel PowerRPM;
    public UILabel TorqueLabel;
    public UILabel TorqueRPM;
    public UILabel DriveTerrainLabel;
    public UILabel MassLabel;
    public UILabel TransmissionLabel;
    public UILabel PerformanceRatingValueLabel;

    public UILabel EngineUpgradeLevel;
    public UILabel EngineUpgradePrice;
    public UIButton EngineUpgradeButton;
    public UISprite EngineUpgratedSprite;

    public UILabel BrakeUpgradeLevel;
    public UILabel BrakeUpgradePrice;
    public UIButton BrakeUpgradeButton;
    public UISprite BrakeUpgratedSprite;

    public UILabel HandlingUpgradeLevel;
    public UILabel HandlingUpgradePrice;
    public UIButton HandlingUpgradeButton;
    public UISprite HandlingUpgratedSprite;

    public UILabel BodyPaintPrice;
    public UILabel RimPaintPrice;

    public UILabel PlateLabel;

    public UISlider GearRatioTuneSlider;
    public UILabel RideHeightTuneLabel;
    public UILabel FrontCamberTuneLabel;
    public UILabel RearCamberTuneLabel;

    public DRAVATROColorPicker RimColorPicker;
    public DRAVATROColorPicker BodyColorPicker;
    public UIWidget RimColorChangeButtons;
    public UIWidget BodyColorChangeButtons;

    public UILabel AccLabel;
    public UILabel BrakingLabel;
    public UILabel TopSpeedLabelPF;

    public UILabel PerfAccTimeLabel;
    public UILabel PerfBrakeTimeLabel;
    public UILabel PerfHandlingLabel;
    public UILabel PerfTopSpeedLabel;

    public UILabel VehiclePriceLabel;
    #endregion //ExposedToInspector

    #region Private
    private IVehicleControlInterface mVehicle;
    private IVehicleSetupInterface mVehicleSetup;
    /// <summary>
    /// Saved record for the vehicle; each handler writes its change here as well as into
    /// mVehicleSetup so the two stay equal.
    /// </summary>
    private PlayerData.VehicleInfo mVehicleInfo;
    /// <summary>
    /// May be null; every write to it is guarded.
    /// </summary>
    private ReflectionVehicleSetup mReflectionVehicleSetup;

    /// <summary>
    /// Animators for the rim and body accept/reject button rows, built in Awake and first hidden in
    /// Start.
    /// </summary>
    private ScaleAnimatedEnable mRimColorChangeButtonsAE;
    private ScaleAnimatedEnable mBodyColorChangeButtonsAE;

    private IMenuSoundInterface mSound;
    private IMenuManager mMenuManagerInterface;
    #endregion //Private
    #region Delegates
    /// <summary>
    /// Raised with the vehicle name after a successful purchase; skipped when nothing is
    /// subscribed.
    /// </summary>
    public event Action<string> OnVehiclePurchasedEvent;
    #endregion //Delegates

    #region Properties
    /// <summary>
    /// Looks up the menu manager on the same GameObject on first use; if none is found the field
    /// stays null and each later read searches again.
    /// </summary>
    private IMenuManager MenuManagerInterface
    {
        get
        {
            if (null == mMenuManagerInterface)
            {
                mMenuManagerInterface = GetComponent<IMenuManager>();
                return mMenuManagerInterface;
            }

            return mMenuManagerInterface;
        }
    }
    #endregion //Properties

    #region Monobehaviour
    /// <summary>
    /// Subscribes to both pickers and builds the animators here, so they exist before Start and
    /// before any picker event arrives.
    /// </summary>
    void Awake()
    {
        RimColorPicker.OnColorChangeEvent += OnRimColorChanged;
        BodyColorPicker.OnColorChangeEvent += OnBodyColorChanged;

        mRimColorChangeButtonsAE = new ScaleAnimatedEnable(RimColorChangeButtons, new Vector3(1.0f, 0.0f, 1.0f));
        mBodyColorChangeButtonsAE = new ScaleAnimatedEnable(BodyColorChangeButtons, new Vector3(1.0f, 0.0f, 1.0f));
    }

    void Start()
    {
        // Zero duration and delay hide both rows at once on the first frame.
        mRimColorChangeButtonsAE.Hide(0.0f, 0.0f, true);
        mBodyColorChangeButtonsAE.Hide(0.0f, 0.0f, true);

        // Sound is optional; each Play helper below does nothing when no sound interface was
        // found.
        if (null != SoundController)
        {
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
        }
    }
    #endregion //Monobehaviour

    #region Methods
    private void PlayButtonSound()
    {
        if (null != mSound)
        {
            mSound.PlayButtonSound();
        }
    }

    private void PlaySetupSound()
    {
        if (null != mSound)
        {
            mSound.PlaySetupSound();
        }
    }

    private void PlayCashRegisterSound()
    {
        if (null != mSound)
        {
            mSound.PlayCashRegisterSound();
        }
    }

    /// <summary>
    /// Loads the saved info into the setup and, if present, the reflection setup, then sets the
    /// three stat sliders. Max is the standard value plus upgrade count times gain, and Min is the
    /// standard value: standard power 300 with 5 upgrades of 40 gives Max 500 and Min 300.
    /// </summary>
    public void SetVehicle(IVehicleControlInterface aVehicle, PlayerData.VehicleInfo aVehicleInfo, ReflectionVehicleSetup aReflectionVehicleSetup, bool fistVehicleOnSceneLoad)
    {
        mVehicle = aVehicle;
        mVehicleInfo = aVehicleInfo;
        mVehicleSetup = aVehicle.VehicleSetup;
        mReflectionVehicleSetup = aReflectionVehicleSetup;

        mVehicleSetup.Load(mVehicleInfo, false);
        if (null != mReflectionVehicleSetup)
        {
            mReflectionVehicleSetup.Load(aVehicleInfo);
        }

        EngineLevelSlider.Range = 700.0f;
        EngineLevelSlider.MaxValue = mVehicleSetup.EngineUpgradeCount_ * mVehicleSetup.EngineUpgradeGain_ + mVehicleSetup.StandartPower;
        EngineLevelSlider.MinValue = mVehicleSetup.StandartPower;

        BrakeLevelSlider.Range = 250.0f;
        BrakeLevelSlider.MaxValue = mVehicleSetup.BrakeUpgradeCount_ * mVehicleSetup.BrakeUpgradeGain_ + mVehicleSetup.StandartBrake;
        BrakeLevelSlider.MinValue = mVehicleSetup.StandartBrake;

        HandlingLevelSlider.Range = 1.5f;
        HandlingLevelSlider.MaxValue = mVehicleSetup.HandlingUpgradeCount_ * mVehicleSetup.HandlingUpgradeGain_ + mVehicleSetup.StandartHandling;
        HandlingLevelSlider.MinValue = mVehicleSetup.StandartHandling;

        // Draws only the properties part; the tuning rows are drawn by RefreshVehicleTunningUIData
        // or RefreshUIData.
        RefreshVehiclePropertiesUIData(fistVehicleOnSceneLoad);
    }

    /// <summary>
    /// Redraws tuning values and the three upgrade rows. For each row the level is the accumulated
    /// upgrade divided by its gain; while it is below the upgrade count, the next step costs (level
    /// + 1) times the step cost. With gain 50, upgrade 100 and cost 2000 the level is 2 and the
    /// price 6000. At the cap the price and gain labels hide, the button is disabled and the maxed
    /// sprite shows.
    /// </summary>
    public void RefreshVehicleTunningUIData()
    {
        string format = "0";

        VehiclePriceLabel.text = mVehicleInfo.Price.ToString();

        RideHeightTuneLabel.text = mVehicleSetup.RideHeightAdjusment.ToString(format) + " MM";
        FrontCamberTuneLabel.text = mVehicleSetup.FrontCamberAdjustment.ToString("F1") + " °";
        RearCamberTuneLabel.text = mVehicleSetup.RearCamberAdjustment.ToString("F1") + " °";

        // Integer division, so a partial step rounds down; a gain of 0 throws
        // DivideByZeroException here.
        int level = mVehicleSetup.EngineUpgrade / mVehicleSetup.EngineUpgradeGain_;
        if (level < mVehicleSetup.EngineUpgradeCount_)
        {
            EngineUpgradePrice.gameObject.SetActive(true);
            EngineUpgradeLevel.gameObject.SetActive(true);
            EngineUpgradeButton.isEnabled = true;
            EngineUpgratedSprite.gameObject.SetActive(false);
            EngineUpgradeLevel.text = "+" + mVehicleSetup.EngineUpgradeGain_.ToString(format) + " HP";
            EngineUpgradePrice.text = ((level + 1) * mVehicleSetup.EngineUpgradeCost_).ToString(format);
        }
        else
        {
            EngineUpgradePrice.gameObject.SetActive(false);
            EngineUpgradeLevel.gameObject.SetActive(false);
            EngineUpgradeButton.isEnabled = false;
            EngineUpgratedSprite.gameObject.SetActive(true);
        }

        level = mVehicleSetup.BrakeUpgrade / mVehicleSetup.BrakeUpgradeGain_;
        if (level < mVehicleSetup.BrakeUpgradeCount_)
        {
            BrakeUpgradeLevel.gameObject.SetActive(true);
            BrakeUpgradePrice.gameObject.SetActive(true);
            BrakeUpgradeButton.isEnabled = true;
            BrakeUpgratedSprite.gameObject.SetActive(false);
            BrakeUpgradeLevel.text = "+" + mVehicleSetup.BrakeUpgradeGain_.ToString(format) + " KN";
            BrakeUpgradePrice.text = ((level + 1) * mVehicleSetup.BrakeUpgradeCost_).ToString(format);
        }
        else
        {
            BrakeUpgradeLevel.gameObject.SetActive(false);
            BrakeUpgradePrice.gameObject.SetActive(false);
            BrakeUpgradeButton.isEnabled = false;
            BrakeUpgratedSprite.gameObject.SetActive(true);
        }

        // Handling values are floats, so the quotient is rounded instead of truncated; a result
        // just under a whole number still counts as that level.
        level = Mathf.RoundToInt(mVehicleSetup.HandlingUpgrade / mVehicleSetup.HandlingUpgradeGain_);
        if (level < mVehicleSetup.HandlingUpgradeCount_)
        {
            HandlingUpgradeLevel.gameObject.SetActive(true);
            HandlingUpgradePrice.gameObject.SetActive(true);
            HandlingUpgradeButton.isEnabled = true;
            HandlingUpgratedSprite.gameObject.SetActive(false);
            HandlingUpgradeLevel.text = "+" + mVehicleSetup.HandlingUpgradeGain_.ToString("0.00") + " G";
            HandlingUpgradePrice.text = ((level + 1) * mVehicleSetup.HandlingUpgradeCost_).ToString(format);
        }
        else
        {
            HandlingUpgradeLevel.gameObject.SetActive(false);
            HandlingUpgradePrice.gameObject.SetActive(false);
            HandlingUpgradeButton.isEnabled = false;
            HandlingUpgratedSprite.gameObject.SetActive(true);
        }

        // The adjustment runs from 0 to 10 under the gear ratio handlers and is scaled into the
        // slider's 0 to 1 range, so 7 becomes 0.7.
        GearRatioTuneSlider.value = (float)mVehicleSetup.FinalDriveAdjustment * 0.1f;

        BodyPaintPrice.text = mVehicleSetup.PaintUpgradeCost_.ToString(format);
        // Rim and body paint share the one paint cost.
        RimPaintPrice.text = BodyPaintPrice.text;

        // Moves both picker thumbs back to the last paid positions.
        BodyColorPicker.ThumbPosition = mVehicleSetup.BodyColorThumbPosition_;
        RimColorPicker.ThumbPosition = mVehicleSetup.RimColorThumbPosition_;
    }

    public void RefreshLocalizedUIData()
    {
        EngineCylinderLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.EngineCylinder(mVehicleSetup.EngineCylinderCount, mVehicleSetup.EngineCylinderType);
        EngineTypelabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.EngineType(mVehicleSetup.IsTurbo);
        TransmissionLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.GearCount(mVehicleSetup.TransmissionSpeedCount);
    }

    /// <summary>
    /// Redraws plate, stat sliders and spec labels right away, then schedules the performance
    /// simulation. Both colour button rows are hidden on every call, so any refresh closes a
    /// pending paint choice.
    /// </summary>
    public void RefreshVehiclePropertiesUIData(bool fistVehicleOnSceneLoad = false)
    {
        string format = "0";

        PlateLabel.text = mVehicleInfo.Plate;

        // Sliders show the upgraded figures against the Min and Max set in SetVehicle.
        EngineLevelSlider.Value = mVehicleSetup.Power;
        BrakeLevelSlider.Value = mVehicleSetup.BrakeWithUpgrade;
        HandlingLevelSlider.Value = mVehicleSetup.HandlingWithUpgrade;

        // The spec labels show the standard power and torque, not the upgraded values.
        PowerLabel.text = mVehicleSetup.StandartPower.ToString(format) + " HP";
        PowerRPM.text = "@  " + mVehicleSetup.PowerRPM;
        TorqueLabel.text = mVehicleSetup.StandartTorque.ToString(format) + " NM";
        TorqueRPM.text = "@  " + mVehicleSetup.TorqueRPM;
        EngineSizeLabel.text = mVehicleSetup.EngineSize;
        DriveTerrainLabel.text = mVehicleSetup.DriveTerrain;
        MassLabel.text = mVehicleSetup.VehicleMass.ToString(format) + " KG";

        RefreshLocalizedUIData();

        // The simulation waits 0.3 s, or 0.5 s for the first vehicle after the scene loads.
        float delayToSimulation = 0.3f;
        if (fistVehicleOnSceneLoad)
        {
            delayToSimulation = 0.5f;
        }
        new DelayedInvoke(this, delayToSimulation, () =>
        {
            // Runs inside the delayed callback, so each refresh schedules its own simulation.
            VehiclePerformanceData perf = mVehicle.PerformanceSimulation(0.01f, 250.0f);

            PerfHandlingLabel.text = mVehicleSetup.Handling.ToString("0.00");
            // Units 1 uses the mile-based times and divides the top speed by 1.6, matching the MPH
            // caption set in OnGarageEnter; any other value uses the km/h figures.
            if (DRAVATROSingletone<PlayerData>.Instance.Units == 1)
            {
                PerfAccTimeLabel.text = perf.AccTimeMil.ToString("0.0");
                PerfBrakeTimeLabel.text = perf.BrakingTimeMil.ToString("0.00");
                PerfTopSpeedLabel.text = Mathf.RoundToInt(perf.TopSpeed / 1.6f).ToString("0");
            }
            else
            {
                PerfAccTimeLabel.text = perf.AccTime.ToString("0.0");
                PerfBrakeTimeLabel.text = perf.BrakingTime.ToString("0.00");
                PerfTopSpeedLabel.text = Mathf.RoundToInt(perf.TopSpeed).ToString("0");
            }

            // The rating always uses the raw top speed and the non-mile times, whatever the
            // display units. Top speed 200, acc time 5, braking time 3 and handling 1.0 give 114 +
            // 100 + 14 + 11 = 239.
            perf.PerformanceRating = Mathf.RoundToInt((Mathf.RoundToInt(perf.TopSpeed) - 100) * 1.14f + 500.0f / perf.AccTime + 42.0f / perf.BrakingTime
                + mVehicleSetup.Handling * 11.0f);
            PerformanceRatingValueLabel.text = perf.PerformanceRating.ToString("0");
            // Stores the rated figures in the shared game config.
            Config.Game.PlayerVehiclePerformancedata = perf;
        });
        // Runs at once, not in the delayed callback.
        mBodyColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
        mRimColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
    }

    /// <summary>
    /// Sets the unit-dependent captions. RefreshVehiclePropertiesUIData only writes the numbers, so
    /// this has to run for the captions to match them.
    /// </summary>
    public void OnGarageEnter()
    {
        if (DRAVATROSingletone<PlayerData>.Instance.Units == 1)
        {
            AccLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Acceleration() + ". (30 - 95) :";
            BrakingLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Braking() + " (95 - 30) :";
            TopSpeedLabelPF.text = "MPH";
        }
        else
        {
            AccLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Acceleration() + ". (50 - 150) :";
            BrakingLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Braking() + " (150 - 50) :";
            TopSpeedLabelPF.text = "KMH";
        }
    }

    /// <summary>
    /// Tuning data first, then properties, which also schedules the simulation.
    /// </summary>
    public void RefreshUIData(bool fistVehicleOnSceneLoad = false)
    {
        RefreshVehicleTunningUIData();
        RefreshVehiclePropertiesUIData(fistVehicleOnSceneLoad);
    }
    #endregion //Methods

    #region MethodsExposedToInspector
    /// <summary>
    /// Buys one engine step while power is below the cap computed as in SetVehicle; at the cap the
    /// click does nothing. The cost uses the same (level + 1) formula as the shown price. Cash and
    /// spending stats change first, then the new upgrade goes into both setup and info.
    /// </summary>
    public void OnEngineUpgradeButtonClicked()
    {
        if (mVehicleSetup.Power < mVehicleSetup.EngineUpgradeCount_ * mVehicleSetup.EngineUpgradeGain_ + mVehicleSetup.StandartPower)
        {
            int level = mVehicleSetup.EngineUpgrade / mVehicleSetup.EngineUpgradeGain_;
            int cost = (level + 1) * mVehicleSetup.EngineUpgradeCost_;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
                DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

                MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
                PlayCashRegisterSound();

                int engineUpgrade = mVehicleSetup.EngineUpgrade + mVehicleSetup.EngineUpgradeGain_;
                mVehicleSetup.EngineUpgrade = engineUpgrade;
                mVehicleInfo.EngineUpgrade = engineUpgrade;

                RefreshUIData();
            }
            else
            {
                // true makes the dialog use the upgrade recommendation.
                CommonCantPurchaseProcess(cost, true);
            }
        }
    }
    
    /// <summary>
    /// Same flow as the engine upgrade, capped on BrakeWithUpgrade.
    /// </summary>
    public void OnBrakeUpgradeButtonClicked()
    {
        if (mVehicleSetup.BrakeWithUpgrade < mVehicleSetup.BrakeUpgradeCount_ * mVehicleSetup.BrakeUpgradeGain_ + mVehicleSetup.StandartBrake)
        {
            int level = mVehicleSetup.BrakeUpgrade / mVehicleSetup.BrakeUpgradeGain_;
            int cost = (level + 1) * mVehicleSetup.BrakeUpgradeCost_;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
                DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

                MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
                PlayCashRegisterSound();

                int brakeUpgrade = mVehicleSetup.BrakeUpgrade + mVehicleSetup.BrakeUpgradeGain_;
                mVehicleSetup.BrakeUpgrade = brakeUpgrade;
                mVehicleInfo.BrakeUpgrade = brakeUpgrade;

                RefreshUIData();
            }
            else
            {
                CommonCantPurchaseProcess(cost, true);
            }
        }
    }

    /// <summary>
    /// Same flow with float values; the level is rounded as in the refresh, so the charged price
    /// matches the one shown.
    /// </summary>
    public void OnHandlingUpgradeButtonClicked()
    {
        if (mVehicleSetup.HandlingWithUpgrade < mVehicleSetup.HandlingUpgradeCount_ * mVehicleSetup.HandlingUpgradeGain_ + mVehicleSetup.StandartHandling)
        {
            int level = Mathf.RoundToInt(mVehicleSetup.HandlingUpgrade / mVehicleSetup.HandlingUpgradeGain_);
            int cost = (level + 1) * mVehicleSetup.HandlingUpgradeCost_;
            if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
            {
                DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
                DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

                MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
                PlayCashRegisterSound();

                float handilgUpgrade = mVehicleSetup.HandlingUpgrade + mVehicleSetup.HandlingUpgradeGain_;
                mVehicleSetup.HandlingUpgrade = handilgUpgrade;
                mVehicleInfo.HandlingUpgrade = handilgUpgrade;

                RefreshUIData();
            }
            else
            {
                CommonCantPurchaseProcess(cost, true);
            }
        }
    }

    /// <summary>
    /// Charges the listed price and registers the vehicle with the menu manager by name. It marks
    /// the info as owned before redrawing and raising OnVehiclePurchasedEvent. A shortfall uses the
    /// purchase recommendation.
    /// </summary>
    public void OnPurchaseVehicleButtonClicked()
    {
        int cost = mVehicleInfo.Price;
        if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
        {
            DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
            DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

            MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
			MenuManagerInterface.SetLoadedVehicleInfo(mVehicleInfo.Name, true, null);
            PlayCashRegisterSound();

            mVehicleInfo.Owned = true;
            RefreshUIData();

            if (null != OnVehiclePurchasedEvent)
            {
                OnVehiclePurchasedEvent(mVehicleInfo.Name);
            }
        }
        else
        {
            CommonCantPurchaseProcess(cost, false);
        }
    }

    /// <summary>
    /// Gear ratio steps by 1 within 0 to 10, and the value is saved to the info as GearRatios.
    /// </summary>
    public void OnDecreaseGearRatioButtonClicked()
    {
        if (mVehicleSetup.FinalDriveAdjustment > 0)
        {
            PlaySetupSound();
            mVehicleSetup.FinalDriveAdjustment -= 1;
            mVehicleInfo.GearRatios = mVehicleSetup.FinalDriveAdjustment;
            RefreshUIData();
        }
    }
  
    public void OnIncreaseGearRatioButtonClicked()
    {
        if (mVehicleSetup.FinalDriveAdjustment < 10)
        {
            PlaySetupSound();
            mVehicleSetup.FinalDriveAdjustment += 1;
            mVehicleInfo.GearRatios = mVehicleSetup.FinalDriveAdjustment;
            RefreshUIData();
        }
    }

    /// <summary>
    /// Ride height moves in steps of 5 and each guard tests before stepping, so from 0 it stops at
    /// -35 going down and at 20 going up.
    /// </summary>
    public void OnDecreaseRideHeightButtonClicked()
    {
        if (mVehicleSetup.RideHeightAdjusment > -35)
        {
            PlaySetupSound();
            mVehicleSetup.RideHeightAdjusment -= 5;

            mVehicleInfo.RideHeight = mVehicleSetup.RideHeightAdjusment;
            // The reflection setup gets the same value so both stay in step.
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.RideHeightAdjusment = mVehicleSetup.RideHeightAdjusment;
            }

            RefreshUIData();
        }
    }

    public void OnIncreaseRideHeightButtonClicked()
    {
        if (mVehicleSetup.RideHeightAdjusment < 20)
        {
            PlaySetupSound();
            mVehicleSetup.RideHeightAdjusment += 5;

            mVehicleInfo.RideHeight = mVehicleSetup.RideHeightAdjusment;
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.RideHeightAdjusment = mVehicleSetup.RideHeightAdjusment;
            }

            RefreshUIData();
        }
    }

    /// <summary>
    /// Camber steps by 0.5. The 0.2 guard lets 0.5 step down to 0.0 and then stops, and the 9.8
    /// guard lets 9.5 reach 10.0, so starting from 0.0 the range is 0.0 to 10.0.
    /// </summary>
    public void OnDecreaseFrontCamberButtonClicked()
    {
        if (mVehicleSetup.FrontCamberAdjustment > 0.2f)
        {
            PlaySetupSound();
            mVehicleSetup.FrontCamberAdjustment -= 0.5f;

            mVehicleInfo.FrontCamber = mVehicleSetup.FrontCamberAdjustment;
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.FrontCamberAdjustment = mVehicleSetup.FrontCamberAdjustment;
            }

            RefreshUIData();
        }
    }

    public void OnIncreaseFrontCamberButtonClicked()
    {
        if (mVehicleSetup.FrontCamberAdjustment < 9.8f)
        {
            PlaySetupSound();
            mVehicleSetup.FrontCamberAdjustment += 0.5f;

            mVehicleInfo.FrontCamber = mVehicleSetup.FrontCamberAdjustment;
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.FrontCamberAdjustment = mVehicleSetup.FrontCamberAdjustment;
            }

            RefreshUIData();
        }
    }

    /// <summary>
    /// Same step and limits as the front camber.
    /// </summary>
    public void OnDecreaseRearCamberButtonClicked()
    {
        if (mVehicleSetup.RearCamberAdjustment > 0.2f)
        {
            PlaySetupSound();
            mVehicleSetup.RearCamberAdjustment -= 0.5f;

            mVehicleInfo.RearCamber = mVehicleSetup.RearCamberAdjustment;
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.RearCamberAdjustment = mVehicleSetup.RearCamberAdjustment;
            }

            RefreshUIData();
        }
    }

    public void OnIncreaseRearCamberButtonClicked()
    {
        if (mVehicleSetup.RearCamberAdjustment < 9.8f)
        {
            PlaySetupSound();
            mVehicleSetup.RearCamberAdjustment += 0.5f;

            mVehicleInfo.RearCamber = mVehicleSetup.RearCamberAdjustment;
            if (null != mReflectionVehicleSetup)
            {
                mReflectionVehicleSetup.RearCamberAdjustment = mVehicleSetup.RearCamberAdjustment;
            }

            RefreshUIData();
        }
    }

    /// <summary>
    /// The colour is already in the setup and info from OnRimColorChanged. Accepting charges the
    /// paint cost and records the picker position that later refreshes and rejections return to.
    /// Without enough cash the row stays open.
    /// </summary>
    public void OnAcceptRimColorButtonClicked()
    {
        int cost = mVehicleSetup.PaintUpgradeCost_;
        if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
        {
            DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
            DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

            MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
            PlayCashRegisterSound();

            mVehicleSetup.RimColorThumbPosition_ = RimColorPicker.ThumbPosition;

            mRimColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
        }
        else
        {
            CommonCantPurchaseProcess(cost, true);
        }
    }

    public void OnRejectRimColorButtonClicked()
    {
        PlayButtonSound();
        RejectRimColor();
    }

    /// <summary>
    /// Reverts without the button sound: the thumb goes back to the last paid position and the row
    /// hides.
    /// </summary>
    public void RejectRimColor()
    {
        RimColorPicker.ThumbPosition = mVehicleSetup.RimColorThumbPosition_;
        mRimColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
    }

    /// <summary>
    /// Same as the rim accept, for the body colour.
    /// </summary>
    public void OnAcceptBodyColorButtonClicked()
    {
        int cost = mVehicleSetup.PaintUpgradeCost_;
        if (cost <= DRAVATROSingletone<PlayerData>.Instance.Cash)
        {
            DRAVATROSingletone<PlayerData>.Instance.Cash -= cost;
            DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneySpend += cost;

            MenuManagerInterface.SetCash(DRAVATROSingletone<PlayerData>.Instance.Cash, false, false, 1.0f);
            PlayCashRegisterSound();

            mVehicleSetup.BodyColorThumbPosition_ = BodyColorPicker.ThumbPosition;

            mBodyColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
        }
        else
        {
            CommonCantPurchaseProcess(cost, true);
        }
    }

    public void OnRejectBodyColorButtonClicked()
    {
        PlayButtonSound();
        RejectBodyColor();
    }

    public void RejectBodyColor()
    {
        BodyColorPicker.ThumbPosition = mVehicleSetup.BodyColorThumbPosition_;
        mBodyColorChangeButtonsAE.Hide(0.05f, 0.0f, true);
    }
    #endregion //MethodsExposedToInspector
	#region customize
    /// <summary>
    /// Reads UIInput.current, so it has to run from a UIInput event callback. The plate goes into
    /// info, setup and the reflection setup, and only the properties part is redrawn.
    /// </summary>
    public void OnPlateButtonClicked()
	{
        mVehicleInfo.Plate = UIInput.current.value;
        mVehicleSetup.Plate = mVehicleInfo.Plate;
        if (null != mReflectionVehicleSetup)
        {
            mReflectionVehicleSetup.Plate = mVehicleInfo.Plate;
        }
        RefreshVehiclePropertiesUIData();
    }
	#endregion
    /// <summary>
    /// Applies the colour to setup and info on every call, before any payment. The accept/reject
    /// row opens only when changed is true. The null checks let the picker fire before SetVehicle
    /// has run.
    /// </summary>
    private void OnRimColorChanged(bool changed, Color col)
    {
        if (null != mVehicleSetup)
        {
            mVehicleSetup.RimColor = col;
            if (changed)
            {
                mRimColorChangeButtonsAE.Show(0.05f, 0.0f, true);
            }
        }
        if (null != mVehicleInfo)
        {
            mVehicleInfo.RimColor = col;
        }
    }

    private void OnBodyColorChanged(bool changed, Color col)
    {
        if (null != mVehicleSetup)
        {
            mVehicleSetup.BodyColor = col;
            if (changed)
            {
                mBodyColorChangeButtonsAE.Show(0.05f, 0.0f, true);
            }
        }
        if (null != mVehicleInfo)
        {
            mVehicleInfo.BodyColor = col;
        }
    }

    /// <summary>
    /// Shortfall is cost minus cash, so cost 1000 with 600 cash passes 400 to the recommender. When
    /// the purchase inventory is not loaded, the dialog gets an empty recommendation and false as
    /// its second argument.
    /// </summary>
    private void CommonCantPurchaseProcess(int cost, bool isUpgrade)
    {
        if (DRAVATROPurchaseManager.Instance.InventoryLoaded)
        {
            int missingCash = cost - DRAVATROSingletone<PlayerData>.Instance.Cash;
            
            string recommend = string.Empty;
            if (isUpgrade)
            {
                recommend = DRAVATROSingleManager<InAppRecomender>.Instance.GetVehicleUpgradeRecommend(missingCash);
            }
            else
            {
                recommend = DRAVATROSingleManager<InAppRecomender>.Instance.GetVehiclePurchaseRecommend(missingCash);
            }
            MenuManagerInterface.OnNotEnoughCashDialog(recommend, true, false);
        }
        else
        {
            MenuManagerInterface.OnNotEnoughCashDialog(string.Empty, false, false);
        }
    }
}
