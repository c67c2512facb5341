using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Main Menu script that handles all UI on main screen and main camera animations
/// </summary>
public class MenuManager : MonoBehaviour, IMenuManager
{
    /// <summary>
    /// Config part that holds all animation times and delays in one place
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Base duration in seconds for menu slides. Many delays derive from it, such as 0.18 / 2 =
        /// 0.09 and 0.18 × 1.5 = 0.27.
        /// </summary>
        public static float MenuTranstitionTime = 0.18f;
        /// <summary>
        /// Horizontal step for the info panel. Resting offsets are multiples of it: 1 shift = −140,
        /// 4 shifts = −560, 7.9 shifts = −1106.
        /// </summary>
        public static float ScenerioInfoShift = 140.0f;
        public static float MenuDelayTime = 0.03f;
        /// <summary>
        /// Wait before a direct mode or level click takes effect. The Next button path uses no
        /// wait.
        /// </summary>
        public static float ModeAndLevelDirectSelectionDelay = 0.15f;
    }

    /// <summary>
    /// Names of the menu states that determines state functions
    /// </summary>
    public enum EMenuState
    {
        eMainMenu = 0,
        eModeSelecttion,
        eTrackSelection,
        eCarrierLevelSelection,
        eMultiplayerSelection,
        eScenerioOptionsSelection,
        /// <summary>
        /// Explicit values pin eGarage to 8 and the transition marker to 50. Adding members before
        /// eGarage does not shift the later values.
        /// </summary>
        eGarage = 8,
        eSettings,
        eStore,
        eNotEnoughCash,
        eGameServicesMenu,
        eStats,
        eGifts,
        eMultiplayerSearching,
        eComboStore,
        eDailyBonus,
        eMessageBox,
        eSaveLoad,
        /// <summary>
        /// Marks an animation in progress. Handlers check for this value to ignore input until a
        /// completion callback sets the real state.
        /// </summary>
        eMenuTranstiton = 50
    }

    /// <summary>
    /// Reference to qwe
    /// </summary>
    public int qwe;

    /// <summary>
    /// Reference to DailyBonusController
    /// </summary>
    public DailyBonusController mDailyBonusController;

    /// <summary>
    /// Reference to InAppPurchaseComboMenu
    /// </summary>
    public InAppPurchaseComboMenu mInAppPurchaseComboMenu;

    /// <summary>
    /// Reference to RateUsMenuManager
    /// </summary>
    public RateUsMenuManager mRateUsMenu;

    /// <summary>
    /// Reference to ExitGameManager
    /// </summary>
    public ExitGameManager mExitGameMenu;


    /// <summary>
    /// Reference holder for sound manager game object
    /// </summary>
    public Transform SoundController = null;

    /// <summary>
    /// Reference to main menu parent animation anchor
    /// </summary>
    public UIWidget ParentAnchor = null;

    /// <summary>
    /// Reference to main menu down menu animation anchor
    /// </summary>
    public UIWidget MainDownMenu = null;

    /// <summary>
    /// Reference to main menu down menu buttons animation anchor
    /// </summary>
    public UIWidget MainDownMenuButtons = null;

    /// <summary>
    /// Reference to main menu right menu animation anchor
    /// </summary>
    public UIWidget MainRightMenu = null;

    /// <summary>
    /// Reference to starter kit widget animation anchor
    /// </summary>
    public UIWidget StarterKitWidget = null;

    /// <summary>
    /// Reference to Rate Us widget animation anchor
    /// </summary>
    public UIWidget RateUsButton = null;

    /// <summary>
    /// Reference to mode selection menu animation anchor
    /// </summary>
    public UIWidget ModeSelectionMenu = null;

    /// <summary>
    /// Reference to carrier level selection menu animation anchor
    /// </summary>
    public UIWidget CarrierSelectionMenu = null;

    /// <summary>
    /// Reference to track selection menu animation anchor
    /// </summary>
    public UIWidget TrackSelectionMenu = null;

    /// <summary>
    /// Reference to scenerio options menu animation anchor
    /// </summary>
    public UIWidget ScenerioOptionsMenu = null;

    /// <summary>
    /// Reference to multiplayer searching menu animation anchor
    /// </summary>
    public UIWidget MultiplayerSearchingMenu = null;

    /// <summary>
    /// Reference to traffic density widget animation anchor
    /// </summary>
    public UIWidget TrafficDensityWidget = null;

    /// <summary>
    /// Reference to time of day widget animation anchor
    /// </summary>
    public UIWidget TimeOfDayWidget = null;

    /// <summary>
    /// Reference to way type widget animation anchor
    /// </summary>
    public UIWidget WayTypeWidget = null;


    /// <summary>
    /// Reference to use nitro widget animation anchor
    /// </summary>
    public UIWidget UseNitroWidget = null;

    /// <summary>
    /// Reference to multiplayer race type widget animation anchor
    /// </summary>
    public UIWidget MultiplayerRaceTypeWidget = null;


    /// <summary>
    /// Reference to options nitro on/off toggle
    /// </summary>
    public ToggleOnOff OptionsNitroOnOff = null;

    /// <summary>
    /// Reference to carrier nitro on/off toggle
    /// </summary>
    public ToggleOnOff CarrierNitroOnOff = null;

    /// <summary>
    /// Reference to the traffic density slider
    /// </summary>
    public UISlider TrafficDensitySlider = null;

    
    /// <summary>
    /// Reference to the background image of scenario selection
    /// </summary>
    public UIWidget ScenarioSelectionBackGround = null;

    /// <summary>
    /// Reference to scenario selection info
    /// </summary>
    public UIWidget ScenarioSelectionInfo = null;
        
    /// <summary>
    /// Reference to the left menu background
    /// </summary>
    public UIWidget LeftMenuBackGround = null;

    /// <summary>
    /// Reference to garage down menu widget
    /// </summary>
    public UIWidget GarageDownMenu = null;

    /// <summary>
    /// Reference to garage up menu widget
    /// </summary>
    public UIWidget GarageUpMenu = null;

    /// <summary>
    /// Reference to garage left menu widget
    /// </summary>
    public UIWidget GarageLeftMenu = null;

    /// <summary>
    /// Reference to garage performance rating widget
    /// </summary>
    public UIWidget GaragePerformanceRating = null;

    /// <summary>
    /// Reference to garage main menu widget
    /// </summary>
    public UIWidget GarageTuningMainMenu = null;

    /// <summary>
    /// Reference to garage unlock menu widget
    /// </summary>
    public UIWidget GarageUnlockMenu = null;

    /// <summary>
    /// Reference to garage change vehicle buttons widget
    /// </summary>
    public UIWidget GarageChangeCarButtons = null;

    /// <summary>
    /// Reference to garage prev car button
    /// </summary>
    public UIButton GarageChangePrevButton = null;

    /// <summary>
    /// Reference to garage next car button
    /// </summary>
    public UIButton GarageChangeNextButton = null;


    /// <summary>
    /// Reference to settings menu widget
    /// </summary>
    public UIWidget SettingsMenu = null;

    /// <summary>
    /// Reference to game services menu widget
    /// </summary>
    public UIWidget GameServicesMenu = null;

    /// <summary>
    /// Reference to Stats menu widget
    /// </summary>
    public UIWidget StatsMenu = null;

    /// <summary>
    /// Reference to InAppPurchases menu widget
    /// </summary>
    public UIWidget InAppPurchasesMenu = null;

    /// <summary>
    /// Reference to NotEnoughCash menu widget
    /// </summary>
    public UIWidget NotEnoughCashMenu = null;

    /// <summary>
    /// Reference to Gifts menu widget
    /// </summary>
    public UIWidget GiftsMenu = null;


    /// <summary>
    /// Reference to selected vehicle name sprite
    /// </summary>
    public UISprite SeletedVehicleSprite = null;

    /// <summary>
    /// Reference to selected mode name sprite
    /// </summary>
    public UISprite SeletedModeSprite = null;

    /// <summary>
    /// Reference to selected level name sprite
    /// </summary>
    public UISprite SeletedLevelSprite = null;

    /// <summary>
    /// Reference to selected options 1 name sprite
    /// </summary>
    public UISprite SeletedOptions1Sprite = null;

    /// <summary>
    /// Reference to selected options 2 name sprite
    /// </summary>
    public UISprite SeletedOptions2Sprite = null;

    /// <summary>
    /// Reference to selected options 3 name sprite
    /// </summary>
    public UISprite SeletedOptions3Sprite = null;

    /// <summary>
    /// Reference to carrier mode info main widget
    /// </summary>
    public UIWidget CarrierModeInfoMainWidget = null;

    /// <summary>
    /// Reference to multiplayer mode info main widget
    /// </summary>
    public UIWidget MultiplayerModeInfoMainWidget = null;

    /// <summary>
    /// Reference to carrier mode main label
    /// </summary>
    public UILabel CarrierModeMainLabel = null;

    /// <summary>
    /// Reference to carrier mode label for price text
    /// </summary>
    public UILabel CarrierModePriceTextLabel = null;

    /// <summary>
    /// Reference to carrier mode label for price
    /// </summary>
    public UILabel CarrierModePriceLabel = null;

    /// <summary>
    /// Reference to carrier mode label for bonus text
    /// </summary>
    public UILabel CarrierModeBonusTextLabel = null;

    /// <summary>
    /// Reference to carrier mode label for bonus
    /// </summary>
    public UILabel CarrierModeBonusLabel = null;


    /// <summary>
    /// Reference to filter sprite animation anchor
    /// </summary>
    public UIWidget FilterSprite = null;


    /// <summary>
    /// References to time of day sprite toggles
    /// </summary>
    public ToggleAnimation[] TimeOfDays = null;

    /// <summary>
    /// References to way type sprite toggles
    /// </summary>
    public ToggleAnimation[] WayTypes = null;

    /// <summary>
    /// References to race mode sprite toggles
    /// </summary>
    public ToggleAnimation[] RaceModes = null;

    /// <summary>
    /// References to level sprite toggles
    /// </summary>
    public ToggleAnimation[] Levels = null;

    /// <summary>
    /// References to multiplayer sprite toggles
    /// </summary>
    public ToggleAnimation[] MultiplayerRaceTypes = null;


    /// <summary>
    /// Reference to NotEnoughCash menu
    /// </summary>
    public NotEnoughCashMenu NotEnoughCash = null;

    /// <summary>
    /// Reference to next button widget animation anchor
    /// </summary>
    public UIWidget NextButton = null;

    /// <summary>
    /// Reference to UIButton component on NextButton
    /// </summary>
    private UIButton mNextButtonCompoent = null;

    /// <summary>
    /// Function that replaces the next button's default behaviour
    /// </summary>
    private Action mNextButtonOverrideFunction = null;

    /// <summary>
    /// Reference to back button widget animation anchor
    /// </summary>
    public UIWidget BackButton = null;

    /// <summary>
    /// Reference to scenario label
    /// </summary>
    public UILabel ScenarioLabel = null;

    /// <summary>
    /// Reference to scenario selection line
    /// </summary>
    public UIWidget ScenarioLine = null;

    /// <summary>
    /// Reference to mode label
    /// </summary>
    public UILabel ModeLabel = null;

    /// <summary>
    /// Reference to track label
    /// </summary>
    public UILabel TrackLabel = null;

    /// <summary>
    /// Reference to level label
    /// </summary>
    public UILabel LevelLabel = null;

    /// <summary>
    /// Reference to options label
    /// </summary>
    public UILabel OptionsLabel = null;

    /// <summary>
    /// Reference to selected scenario & mode widget
    /// </summary>
    public UIWidget SelectedScenarioModeWidget = null;


    /// <summary>
    /// Reference to cash label
    /// </summary>
    public UILabel CashLabel = null;

    /// <summary>
    /// Reference to gold label
    /// </summary>
    public UILabel CoinLabel = null;

    /// <summary>
    /// Reference to one way high score label
    /// </summary>
    public UILabel OneWayHighScore = null;

    /// <summary>
    /// Reference to two way high score label
    /// </summary>
    public UILabel TwoWayHighScore = null;

    /// <summary>
    /// Reference to random multiplayer race high score label
    /// </summary>
    public UILabel RandomMultiplayerHighScore = null;

    /// <summary>
    /// Reference to invite multiplayer race high score label
    /// </summary>
    public UILabel InviteMultiplayerHighScore = null;


    /// <summary>
    /// Reference to desert purchase widget
    /// </summary>
    public UIWidget DesertPurchaseWidget = null;

    /// <summary>
    /// Reference to city purchase widget
    /// </summary>
    public UIWidget CityPurchaseWidget = null;

    /// <summary>
    /// Reference to evening purchase widget
    /// </summary>
    public UIWidget EveningPurchaseWidget = null;

    /// <summary>
    /// Reference to night purchase widget
    /// </summary>
    public UIWidget NightPurchaseWidget = null;

    /// <summary>
    /// Reference to desert price label
    /// </summary>
    public UILabel DesertPriceLabel = null;

    /// <summary>
    /// Reference to city price label
    /// </summary>
    public UILabel CityPriceLabel = null;

    /// <summary>
    /// Reference to evening price label
    /// </summary>
    public UILabel EveningPriceLabel = null;

    /// <summary>
    /// Reference to night price label
    /// </summary>
    public UILabel NightPriceLabel = null;


    /// <summary>
    /// Reference to player avatar texture
    /// </summary>
    public UITexture PlayerAvatarTexture = null;

    /// <summary>
    /// Reference to player name label
    /// </summary>
    public UILabel PlayerNameLabel = null;

    /// <summary>
    /// Reference to daily bonus animation
    /// </summary>
    public TweenRotation DailyBonusButtonAnimation = null;

    /// <summary>
    /// Reference to first multiplayer searching animation
    /// </summary>
    public TweenRotation MultiplayerSearchAnimation1 = null;

    /// <summary>
    /// Reference to second multiplayer searching animation
    /// </summary>
    public TweenRotation MultiplayerSearchAnimation2 = null;

    /// <summary>
    /// Reference to multiplayer searching status label
    /// </summary>
    public UILabel MultiplayerSearchingLabel = null;


    /// <summary>
    /// Reference to LoadingScene component
    /// </summary>
    public UILoadingScene LoadingScene = null;


    /// <summary>
    /// Positional animated enabler reference to mode selection menu
    /// </summary>
    private PositionAnimatedEnable mModeSelectionAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to track selection menu
    /// </summary>
    private PositionAnimatedEnable mTrackSelectionAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to carrier level selection menu
    /// </summary>
    private PositionAnimatedEnable mCarrierSelectionMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to scenerio options menu
    /// </summary>
    private PositionAnimatedEnable mScenerioOptionsAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to multiplayer searching menu
    /// </summary>
    private PositionAnimatedEnable mMultiplayerSearchingAnimEn = null;
    
    /// <summary>
    /// Positional animated enabler reference to main down menu
    /// </summary>
    private PositionAnimatedEnable mMainDownMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to main down menu buttons
    /// </summary>
    private PositionAnimatedEnable mMainDownMenuButtonsAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to main right menu
    /// </summary>
    private PositionAnimatedEnable mMainRightMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to starter kit widget
    /// </summary>
    private PositionAnimatedEnable mStarterKitWidgetAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to Rate Us widget
    /// </summary>
    private PositionAnimatedEnable mRateUsButtonAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to next button
    /// </summary>
    private PositionAnimatedEnable mNextButtonAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to back button
    /// </summary>
    private PositionAnimatedEnable mBackButtonAnimEn = null;


    /// <summary>
    /// Positional animated enabler reference to left menu background
    /// </summary>
    private PositionAnimatedEnable mLeftMenuBackGroundAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage down menu
    /// </summary>
    private PositionAnimatedEnable mGarageDownMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage up menu
    /// </summary>
    private PositionAnimatedEnable mGarageUpMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage left menu
    /// </summary>
    private PositionAnimatedEnable mGarageLeftMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage performance rating
    /// </summary>
    private PositionAnimatedEnable mGaragePerformanceRatingAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage tuning main menu
    /// </summary>
    private PositionAnimatedEnable mGarageTuningMainMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage unlock menu
    /// </summary>
    private PositionAnimatedEnable mGarageUnlockMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to garage change vehicle buttons
    /// </summary>
    private PositionAnimatedEnable mGarageChangeCarButtonsAnimEn = null;


    /// <summary>
    /// Positional animated enabler reference to scenario label
    /// </summary>
    private PositionAnimatedEnable mScenarioLabelAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to scenario line
    /// </summary>
    private PositionAnimatedEnable mScenarioLineAnimEn = null;
        
    /// <summary>
    /// Positional animated enabler reference to mode label
    /// </summary>
    private PositionAnimatedEnable mModeLabelAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to track label
    /// </summary>
    private PositionAnimatedEnable mTrackLabelAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to level label
    /// </summary>
    private PositionAnimatedEnable mLevelLabelAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to options label
    /// </summary>
    private PositionAnimatedEnable mOptionsLabelAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to selected scenario & mode widget
    /// </summary>
    private PositionAnimatedEnable mSelectedScenarioModeWidgetAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to scenario selection info
    /// </summary>
    private PositionAnimatedEnable mScenarioSelectionInfoAnimEn = null;


    /// <summary>
    /// Positional animated enabler reference to settings menu
    /// </summary>
    private PositionAnimatedEnable mSettingsMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to game services menu
    /// </summary>
    private PositionAnimatedEnable mGameServicesMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to stats menu
    /// </summary>
    private PositionAnimatedEnable mStatsMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to InAppPurchases menu
    /// </summary>
    private PositionAnimatedEnable mInAppPurchasesMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to NotEnoughCash menu
    /// </summary>
    private PositionAnimatedEnable mNotEnoughCashMenuAnimEn = null;

    /// <summary>
    /// Positional animated enabler reference to Gifts menu
    /// </summary>
    private PositionAnimatedEnable mGiftsMenuAnimEn = null;


    /// <summary>
    /// Fade animated enabler reference to filter sprite
    /// </summary>
    private FadeAnimatedEnable mFilterSpriteAnimEn = null;


    /// <summary>
    /// Reference to sound interface
    /// </summary>
    private IMenuSoundInterface mSound = null;

    /// <summary>
    /// Resting position of the info panel. Every slide is this position plus a multiple of
    /// ScenerioInfoShift.
    /// </summary>
    private Vector3 mScenarioSelectionInfoStartPosition;
    private Vector3 mTargetSelectedScenarioModeWidgetTrackLabelPosition;

    /// <summary>
    /// Lock flags for tracks and time-of-day options. False shows the purchase widget. Set only
    /// through SetTrackEnabled.
    /// </summary>
    private bool mDesertEnabled            = false;
    private bool mCityEnabled              = false;
    private bool mHighwayEveningEnabled    = false;
    private bool mHighwayNightEnabled      = false;
    private bool mDesertEveningEnabled     = false;
    private bool mDesertNightEnabled       = false;
    private bool mCityEveningEnabled       = false;
    private bool mCityNightEnabled         = false;

    private int mDesertPrice;
    private int mCityPrice;
    private int mHighwayEveningPrice;
    private int mHighwayNightPrice;
    private int mDesertEveningPrice;
    private int mDesertNightPrice;
    private int mCityEveningPrice;
    private int mCityNightPrice;

    /// <summary>
    /// Decides whether the garage shows tuning or unlock, and whether Next is allowed.
    /// </summary>
    private bool mOwnedVehicleLoaded    = false;

    /// <summary>
    /// True from the start of the garage show until its hide finishes.
    /// </summary>
    private bool mGarageEnabled         = false;
    private bool mStarterKitEnabled     = false;

    /// <summary>
    /// Must be true before multiplayer mode can be selected.
    /// </summary>
    private bool mIsAuthenticatedAndInternetConnectionOk = false;

    private MenuManager.EMenuState mInitialMenuState        = EMenuState.eMainMenu;
    /// <summary>
    /// Set to eMenuTranstiton at the start of each animated change, and set to the target state in
    /// the animation's completion callback. Most input handlers do nothing while it holds
    /// eMenuTranstiton, which keeps clicks from overlapping transitions.
    /// </summary>
    private MenuManager.EMenuState mMenuState               = EMenuState.eMainMenu;
    /// <summary>
    /// Single slot used by the overlay menus (settings, stats, store, gifts, game services,
    /// not-enough-cash). Opening one saves the current state here, and closing it restores this
    /// value.
    /// </summary>
    private MenuManager.EMenuState mLastMenuState           = EMenuState.eMainMenu;

    /// <summary>
    /// Function to set/call game loading action
    /// </summary>
    private Action<float> GameLoadingProgressAction         = null;

    /// <summary>
    /// Event function to load game
    /// </summary>
    public event Action<Action<float>> OnLoadGameEvent      = null;

    /// <summary>
    /// Event function to enter to garage
    /// </summary>
    public event Action OnGarageEnter                       = null;

    /// <summary>
    /// Event function to exit from garage
    /// </summary>
    public event Action<Action> OnGarageExit                = null;

    /// <summary>
    /// Event function to disable main camera when using garage menu
    /// </summary>
    public event Action OnDisableMainCamera                 = null;

    /// <summary>
    /// Event function to enable main camera during main menu
    /// </summary>
    public event Action OnEnableMainCamera                  = null;

    /// <summary>
    /// Event function to set time of day state
    /// </summary>
    public event Action<int> OnTimeOfDayChanged             = null;

    /// <summary>
    /// Event function to select carrier mode when it is selected in menu
    /// </summary>
    public event Action OnCarrierModeSelected               = null;

    /// <summary>
    /// Event function to select mode when it is selected in menu
    /// </summary>
    public event Action OnModeSelected                      = null;

    /// <summary>
    /// Event function to select track when it is selected in menu
    /// </summary>
    public event Action OnTrackSelected                     = null;

    /// <summary>
    /// Event function to fetch online stats data
    /// </summary>
    public event Action OnStatsOpened                       = null;

    /// <summary>
    /// Event function to show/hide daily bonus
    /// </summary>
    public event Action<bool> OnDailyBonusShowHide          = null;

    /// <summary>
    /// Event function to show/hide starter kit
    /// </summary>
    public event Action<bool> OnStarterKitShowHide          = null;

    /// <summary>
    /// Event function for searching multiplayer room
    /// </summary>
    public event Action<int> OnSearchMultiplayerGameEvent   = null;

    /// <summary>
    /// Event function to cancel multiplayer searching
    /// </summary>
    public event Action OnCancelMultiplayerSearchEvent      = null;

    /// <summary>
    /// Initializes animation enablers
    /// </summary>
    public void InitializeAnimationEnablers()
    {
        // One-time guard. mModeLabelAnimEn doubles as the flag for the whole set, so a second call
        // leaves every enabler and captured position unchanged.
        if (mModeLabelAnimEn == null)
        {
            // Captured before the zero-duration hides at the end of this block move anything.
            // Every later slide of the info panel is an offset from this position.
            mScenarioSelectionInfoStartPosition          = ScenarioSelectionInfo.transform.localPosition;
            // TrackLabel itself slides in and out, so its resting position is saved here. The
            // selected mode widget can then be sent to it at any time.
            mTargetSelectedScenarioModeWidgetTrackLabelPosition = TrackLabel.transform.localPosition;


            // The hidden offset moves the widget below the bottom edge with a 20 margin. Example:
            // y = -250, screen height 720, widget height 100 gives -(−250 + 360 + 50) − 20 = -180,
            // so the centre goes to -430, the top edge to -380, 20 below the edge at -360.
            mModeSelectionAnimEn            = new PositionAnimatedEnable(ModeSelectionMenu,
                                                                         new Vector3(0.0f, -(ModeSelectionMenu.transform.localPosition.y + UIRootUtils.Height / 2 + ModeSelectionMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mTrackSelectionAnimEn           = new PositionAnimatedEnable(TrackSelectionMenu,
                                                                         new Vector3(0.0f, -(TrackSelectionMenu.transform.localPosition.y + UIRootUtils.Height / 2 + TrackSelectionMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mCarrierSelectionMenuAnimEn     = new PositionAnimatedEnable(CarrierSelectionMenu,
                                                                         new Vector3(0.0f, -(CarrierSelectionMenu.transform.localPosition.y + UIRootUtils.Height / 2 + CarrierSelectionMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mScenerioOptionsAnimEn          = new PositionAnimatedEnable(ScenerioOptionsMenu,
                                                                         new Vector3(0.0f, -(ScenerioOptionsMenu.transform.localPosition.y + UIRootUtils.Height / 2 + ScenerioOptionsMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mMultiplayerSearchingAnimEn     = new PositionAnimatedEnable(MultiplayerSearchingMenu,
                                                                         new Vector3(0.0f, -(MultiplayerSearchingMenu.transform.localPosition.y + UIRootUtils.Height / 2 + MultiplayerSearchingMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mMainDownMenuAnimEn             = new PositionAnimatedEnable(MainDownMenu,
                                                                         new Vector3(0.0f, -(MainDownMenu.transform.localPosition.y + UIRootUtils.Height / 2 + MainDownMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            // Same below-the-edge offset, but based on the widget's position converted to root
            // coordinates rather than its local position.
            mMainDownMenuButtonsAnimEn      = new PositionAnimatedEnable(MainDownMenuButtons,
                                                                         new Vector3(0.0f, -(UIRootUtils.RootCoordinates(MainDownMenuButtons.transform.position).y + UIRootUtils.Height / 2 + MainDownMenuButtons.height / 2) - 20.0f, 0.0f)
                                                                        );

            // Right-edge offset: W/2 − |x| + w/2 + 20. Example: width 1280, x = 500, widget width
            // 200 gives 640 − 500 + 100 + 20 = 260, so the left edge ends at 660, 20 past the
            // right edge.
            mMainRightMenuAnimEn            = new PositionAnimatedEnable(MainRightMenu,
                                                                         new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(MainRightMenu.transform.position).x) + MainRightMenu.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                        );

            // SetStarterKitEnabled may already have created this enabler if it ran before Start.
            // The null check stops a second enabler from being made for the same widget.
            if (mStarterKitWidgetAnimEn == null)
            {
                mStarterKitWidgetAnimEn = new PositionAnimatedEnable(StarterKitWidget,
                                                                     new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(StarterKitWidget.transform.position).x) + StarterKitWidget.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                    );
                // A zero-duration hide sets the starting state. The kit only appears later through
                // SetStarterKitEnabled or ShowRightMenu.
                mStarterKitWidgetAnimEn.Hide(0.0f, 0.0f, null, null, -1, true);
            }

            mRateUsButtonAnimEn             = new PositionAnimatedEnable(RateUsButton,
                                                                         new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(RateUsButton.transform.position).x) + RateUsButton.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                        );
            // Sets the Rate Us button's starting state at once, with no animation.
            if (mRateUsMenu.IsRateUsEnabled())
                mRateUsButtonAnimEn.Show(0.0f, 0.0f, null, null, -1, true);
            else
                mRateUsButtonAnimEn.Hide(0.0f, 0.0f, null, null, -1, true);

            mNextButtonAnimEn               = new PositionAnimatedEnable(NextButton,
                                                                         new Vector3(0.0f, -(UIRootUtils.RootCoordinates(NextButton.transform.position).y + UIRootUtils.Height / 2 + NextButton.height / 2) - 20.0f, 0.0f)
                                                                        );

            mBackButtonAnimEn               = new PositionAnimatedEnable(BackButton,
                                                                         new Vector3(0.0f, -(UIRootUtils.RootCoordinates(BackButton.transform.position).y + UIRootUtils.Height / 2 + BackButton.height / 2) - 20.0f, 0.0f)
                                                                        );


            mGarageDownMenuAnimEn            = new PositionAnimatedEnable(GarageDownMenu,
                                                                         new Vector3(0.0f, -(UIRootUtils.RootCoordinates(GarageDownMenu.transform.position).y + UIRootUtils.Height / 2 + GarageDownMenu.height / 2) - 20.0f, 0.0f)
                                                                        );

            mGarageUpMenuAnimEn             = new PositionAnimatedEnable(GarageUpMenu,
                                                                         new Vector3(0.0f, UIRootUtils.Height / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(GarageUpMenu.transform.position).y) + GarageUpMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            // Left-edge offset, the mirror of the right-edge formula, negated so the widget moves
            // left.
            mGarageLeftMenuAnimEn           = new PositionAnimatedEnable(GarageLeftMenu,
                                                                         new Vector3(-(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(GarageLeftMenu.transform.position).x) + GarageLeftMenu.width / 2 + 20.0f), 0.0f, 0.0f)
                                                                        );

            mGaragePerformanceRatingAnimEn  = new PositionAnimatedEnable(GaragePerformanceRating, 
                                                                         new Vector3(-(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(GaragePerformanceRating.transform.position).x) + GaragePerformanceRating.width / 2 + 20.0f), 0.0f, 0.0f)
                                                                        );

            mGarageTuningMainMenuAnimEn     = new PositionAnimatedEnable(GarageTuningMainMenu,
                                                                         new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(GarageTuningMainMenu.transform.position).x) + GarageTuningMainMenu.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                        );

            mGarageUnlockMenuAnimEn         = new PositionAnimatedEnable(GarageUnlockMenu,
                                                                         new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(GarageUnlockMenu.transform.position).x) + GarageUnlockMenu.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                        );

            mGarageChangeCarButtonsAnimEn   = new PositionAnimatedEnable(GarageChangeCarButtons,
                                                                         new Vector3(0.0f, -(UIRootUtils.RootCoordinates(GarageChangeCarButtons.transform.position).y + UIRootUtils.Height / 2 + GarageChangeCarButtons.height / 2) - 20.0f, 0.0f)
                                                                        );


            // Left offset built from the signed x, like the bottom-edge formula turned sideways.
            mLeftMenuBackGroundAnimEn       = new PositionAnimatedEnable(LeftMenuBackGround,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(LeftMenuBackGround.transform.position).x + UIRootUtils.Width / 2 +  LeftMenuBackGround.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );


            mScenarioLabelAnimEn            = new PositionAnimatedEnable(ScenarioLabel,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(ScenarioLabel.transform.position).x + UIRootUtils.Width / 2 +  ScenarioLabel.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mScenarioLineAnimEn             = new PositionAnimatedEnable(ScenarioLine,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(ScenarioLine.transform.position).x + UIRootUtils.Width / 2 +  ScenarioLine.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mModeLabelAnimEn                = new PositionAnimatedEnable(ModeLabel,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(ModeLabel.transform.position).x + UIRootUtils.Width / 2 +  ModeLabel.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mTrackLabelAnimEn               = new PositionAnimatedEnable(TrackLabel,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(TrackLabel.transform.position).x + UIRootUtils.Width / 2 +  TrackLabel.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mLevelLabelAnimEn               = new PositionAnimatedEnable(LevelLabel,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(LevelLabel.transform.position).x + UIRootUtils.Width / 2 +  LevelLabel.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mOptionsLabelAnimEn             = new PositionAnimatedEnable(OptionsLabel,
                                                                         new Vector3(-(UIRootUtils.RootCoordinates(OptionsLabel.transform.position).x + UIRootUtils.Width / 2 +  OptionsLabel.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                        );

            mSelectedScenarioModeWidgetAnimEn              = new PositionAnimatedEnable(SelectedScenarioModeWidget,
                                                                                        new Vector3(-(UIRootUtils.RootCoordinates(SelectedScenarioModeWidget.transform.position).x + UIRootUtils.Width / 2 +  SelectedScenarioModeWidget.width / 2) - 20.0f, 0.0f, 0.0f)
                                                                                       );

            // Fixed 200-unit slide instead of an edge-based offset.
            mScenarioSelectionInfoAnimEn    = new PositionAnimatedEnable(ScenarioSelectionInfo, 
                                                                         new Vector3(200.0f, 0.0f, 0.0f)
                                                                        );


            // Top-edge offset: y + H/2 + h/2 + 20. Example: y = 0, height 720, panel height 400
            // gives 360 + 200 + 20 = 580, so the bottom edge ends at 380, 20 above the top edge.
            mSettingsMenuAnimEn              = new PositionAnimatedEnable(SettingsMenu,
                                                                         new Vector3(0.0f, UIRootUtils.RootCoordinates(SettingsMenu.transform.position).y + UIRootUtils.Height / 2 + SettingsMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            mGameServicesMenuAnimEn          = new PositionAnimatedEnable(GameServicesMenu,
                                                                         new Vector3(0.0f, UIRootUtils.RootCoordinates(GameServicesMenu.transform.position).y + UIRootUtils.Height / 2 + GameServicesMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            mStatsMenuAnimEn                 = new PositionAnimatedEnable(StatsMenu,
                                                                         new Vector3(0.0f, UIRootUtils.RootCoordinates(StatsMenu.transform.position).y + UIRootUtils.Height / 2 + StatsMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            mInAppPurchasesMenuAnimEn        = new PositionAnimatedEnable(InAppPurchasesMenu,
                                                                         new Vector3(0.0f, UIRootUtils.RootCoordinates(InAppPurchasesMenu.transform.position).y + UIRootUtils.Height / 2 + InAppPurchasesMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            mNotEnoughCashMenuAnimEn         = new PositionAnimatedEnable(NotEnoughCashMenu,
                                                                         new Vector3(0.0f, UIRootUtils.RootCoordinates(NotEnoughCashMenu.transform.position).y + UIRootUtils.Height / 2 + NotEnoughCashMenu.height / 2 + 20.0f, 0.0f)
                                                                        );

            mGiftsMenuAnimEn                 = new PositionAnimatedEnable(GiftsMenu,
                                                                          new Vector3(0.0f, UIRootUtils.RootCoordinates(GiftsMenu.transform.position).y + UIRootUtils.Height / 2 + GiftsMenu.height / 2 + 20.0f, 0.0f)
                                                                         );

            // Starts at alpha 0. Overlay Show/Hide helpers fade it together with their panel.
            mFilterSpriteAnimEn              = new FadeAnimatedEnable(FilterSprite, 0.0f);


            // Zero-duration hides put every submenu and overlay in its hidden state before the
            // first frame, whatever the scene layout was.
            HideScanerioSelectionMenu(0.0f, 0.0f, null);
            HideLeftMenuBackGround(0.0f, 0.0f, null);

            HideTrackSelectionMenu(0.0f, 0.0f, null);
            HideCarrierLevelSelectionMenu(0.0f, 0.0f, null);

            HideModeSelectionMenu(0.0f, 0.0f, null);
            HideScenerioOptionsMenu(0.0f, 0.0f, null);

            HideMultiplayerSearchingMenu(0.0f, 0.0f, null);

            HideBackButton(0.0f, 0.0f, null);
            HideGarageMenu(0.0f, 0.0f, null);
        
            HideSettingsMenu(0.0f, 0.0f, null);
            HideGameServicesMenu(0.0f, 0.0f, null);
            HideStatsMenu(0.0f, 0.0f, null);
            HideNotEnoughCashMenu(0.0f, 0.0f, null);
            HideInAppMenu(0.0f, 0.0f, null);
            HideGiftsMenu(0.0f, 0.0f, null);
        }
    }

    /// <summary>
    /// Sets authenticated and internet connection is ok
    /// </summary>
    /// <param name="ok">True if authenticated and connection is ok otherwise false</param>
    public void SetAuthenticatedAndInternetConnectionOK(bool ok)
    {
        mIsAuthenticatedAndInternetConnectionOk = ok;
    }


    /// <summary>
    /// Sets loaded vehicle name, vehicle owned state and hides current menu if on garage page
    /// </summary>
    /// <param name="aName">Vehicle name</param>
    /// <param name="aOwned">True if vehicle is owned otherwise false</param>
    /// <param name="onHide">Callback function to execute after hide menu</param>
    public void SetLoadedVehicleInfo(string aName, bool aOwned, Action onHide = null)
    {
        SeletedVehicleSprite.spriteName    = aName;
        mOwnedVehicleLoaded                = aOwned;

        // Only in the garage are the tuning and unlock panels swapped. onHide runs between the
        // hide and the show.
        if (mMenuState == EMenuState.eGarage)
        {
            if (mOwnedVehicleLoaded)
            {
                mGarageUnlockMenuAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, () => { if (onHide != null) onHide(); mGarageTuningMainMenuAnimEn.Show(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, 0, true); }, null, 0, true);
            }
            else
            {
                mGarageTuningMainMenuAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, () => { if (onHide != null) onHide(); mGarageUnlockMenuAnimEn.Show(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, 0, true); },  null, 0, true);
            }
        }
        else
        {
            // Outside the garage nothing animates, so the callback runs at once.
            if (onHide != null)
                onHide();
        }

        // Next is allowed only for an owned vehicle.
        if (mNextButtonCompoent != null)
        {
            mNextButtonCompoent.isEnabled = mOwnedVehicleLoaded;
        }
    }

    /// <summary>
    /// Sets next button state with override function
    /// </summary>
    /// <param name="aEnabled">True if button is enabled</param>
    /// <param name="aOverrideFunction">Override function to replace nexyt buttons function</param>
    public void SetNextButtonState(bool aEnabled, System.Action aOverrideFunction = null)
    {
        if (mNextButtonCompoent != null)
            mNextButtonCompoent.isEnabled = aEnabled;

        // Always overwritten, so the default null removes any earlier override. Every
        // SetNextButtonState(true/false) call without a function therefore also restores the
        // normal Next behaviour.
        mNextButtonOverrideFunction  = aOverrideFunction;
    }

    /// <summary>
    /// Initializes toggles' initial state
    /// </summary>
    /// <param name="aTimeOfDay">Time of day state</param>
    /// <param name="aWayType">Way type state</param>
    /// <param name="aRaceMode">Race type state</param>
    /// <param name="aMultiplayerType">Multiplayer type state</param>
    /// <param name="aLevel">Level state</param>
    /// <param name="aTrafficDens">Traffic density state</param>
    public void InitializeToggles(string aSelectedVehicle, int aTimeOfDay, int aWayType, int aRaceMode, int aMultiplayerType, int aLevel, float aTrafficDens)
    {
        // Each toggle array is indexed by position. An index outside an array leaves all its
        // toggles unchecked here, but SetScenarioInfo below then throws.
        for(int i = 0;i < TimeOfDays.Length;i++)
        {
            TimeOfDays[i].SetInitialState(i == aTimeOfDay);
        }

        for(int i = 0;i < WayTypes.Length;i++)
        {
            WayTypes[i].SetInitialState(i == aWayType);
        }

        for(int i = 0;i < RaceModes.Length;i++)
        {
            RaceModes[i].SetInitialState(i == aRaceMode);
        }

        for(int i = 0;i < Levels.Length;i++)
        {
            Levels[i].SetInitialState(i == aLevel);
        }

        for (int i = 0; i < MultiplayerRaceTypes.Length; i++)
        {
            MultiplayerRaceTypes[i].SetInitialState(i == aMultiplayerType);
        }

        // Throws if aRaceMode is outside RaceModes. The `as` cast skips the traffic settings when
        // the reference widget is not a UISprite.
        UISprite sp = RaceModes[aRaceMode].ReferenceWidgetTransform as UISprite;
        if(sp != null)
        {
            // Traffic density is shown only for the "Free Ride" mode.
            TrafficDensityWidget.gameObject.SetActive(sp.spriteName == "Free Ride");
            TrafficDensitySlider.value = aTrafficDens;
        }

        SeletedVehicleSprite.spriteName = aSelectedVehicle;

        SetScenarioInfo(aTimeOfDay, aWayType, aRaceMode, aMultiplayerType, aLevel);
    }

    /// <summary>
    /// Sets scenario info
    /// </summary>
    /// <param name="aTimeOfDay">Time of day state</param>
    /// <param name="aWayType">Way type state</param>
    /// <param name="aRaceMode">Race type state</param>
    /// <param name="aMultiplayerType">Multiplayer type state</param>
    /// <param name="aLevel">Level state</param>
    /// <param name="withAnimation">Specifies to play change info animation</param>
    public void SetScenarioInfo(int aTimeOfDay, int aWayType, int aRaceMode, int aMultiplayerType, int aLevel, bool withAnimation = false, Action onSet = null)
    {
        // Direct casts throw if a reference widget is not a UISprite. The null checks below only
        // cover missing references. Every index must be inside its array.
        UISprite timeOfDaysSprite             = (UISprite)TimeOfDays[aTimeOfDay].ReferenceWidgetTransform;
        UISprite wayTypesSprite               = (UISprite)WayTypes[aWayType].ReferenceWidgetTransform;
        UISprite levelSprite                  = (UISprite)Levels[aLevel].ReferenceWidgetTransform;
        UISprite modeSprite                   = (UISprite)RaceModes[aRaceMode].ReferenceWidgetTransform;
        UISprite multiplayerTypeSprite        = (UISprite)MultiplayerRaceTypes[aMultiplayerType].ReferenceWidgetTransform;

        if (withAnimation)
        {
            // Distance of the info panel from its start position. Under 2 units counts as already
            // at the start.
            float d         = Mathf.Abs(ScenarioSelectionInfo.transform.localPosition.x - mScenarioSelectionInfoStartPosition.x);

            // At the start position the sprites are swapped at once and the panel then slides.
            // Elsewhere it first slides to one shift (-140), swaps inside the callback, and then
            // slides on.
            if (d < 2.0f)
            {
                if (levelSprite != null)
                {
                    SeletedLevelSprite.spriteName = levelSprite.spriteName;
                }

                if (modeSprite != null)
                {
                    SeletedModeSprite.spriteName  = modeSprite.spriteName;
                }

                if (timeOfDaysSprite != null)
                {
                    SeletedOptions1Sprite.spriteName = timeOfDaysSprite.spriteName;
                }

                if (wayTypesSprite != null)
                {
                    SeletedOptions2Sprite.spriteName = wayTypesSprite.spriteName;
                }

                if (multiplayerTypeSprite != null)
                {
                    SeletedOptions3Sprite.spriteName = multiplayerTypeSprite.spriteName;
                }

                if (onSet != null)
                {
                    onSet();
                }

                // Slides to 140 × 7.9 = 1106 units left of the start, after a delay of 0.18 × 0.1
                // = 0.018 s.
                new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 7.9f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime * 0.1f, null, null, 0, true);
            }
            else
            {
                new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, 0.0f,
                    delegate()
                    {
                        if (levelSprite != null)
                        {
                            SeletedLevelSprite.spriteName = levelSprite.spriteName;
                        }

                        if (modeSprite != null)
                        {
                            SeletedModeSprite.spriteName  = modeSprite.spriteName;
                        }

                        if (timeOfDaysSprite != null)
                        {
                            SeletedOptions1Sprite.spriteName = timeOfDaysSprite.spriteName;
                        }

                        if (wayTypesSprite != null)
                        {
                            SeletedOptions2Sprite.spriteName = wayTypesSprite.spriteName;
                        }

                        if (multiplayerTypeSprite != null)
                        {
                            SeletedOptions3Sprite.spriteName = multiplayerTypeSprite.spriteName;
                        }

                        if (onSet != null)
                        {
                            onSet();
                        }

                        new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 7.9f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime * 0.1f, null, null, 0, true);
                    },
                    null, 0, true
                );
            }
        }
        else
        {
            // Without animation the sprites and the onSet callback are applied at once, in the
            // same order as in the animated branches.
            if (levelSprite != null)
            {
                SeletedLevelSprite.spriteName = levelSprite.spriteName;
            }

            if (modeSprite != null)
            {
                SeletedModeSprite.spriteName  = modeSprite.spriteName;
            }

            if (timeOfDaysSprite != null)
            {
                SeletedOptions1Sprite.spriteName = timeOfDaysSprite.spriteName;
            }

            if (wayTypesSprite != null)
            {
                SeletedOptions2Sprite.spriteName = wayTypesSprite.spriteName;
            }

            if (multiplayerTypeSprite != null)
            {
                SeletedOptions3Sprite.spriteName = multiplayerTypeSprite.spriteName;
            }

            if (onSet != null)
            {
                onSet();
            }
        }
    }


    /// <summary>
    /// Sets carrier mode info
    /// </summary>
    /// <param name="aMainText">Main text</param>
    /// <param name="aPriceText">Price text</param>
    /// <param name="aPrice">Price</param>
    /// <param name="aBonusText">Bonus text</param>
    /// <param name="aBonus">Bonus</param>
    public void SetCarrierRaceInfo(string aMainText, string aPriceText, string aPrice, string aBonusText, string aBonus)
    {
        CarrierModeMainLabel.text      = aMainText;

        CarrierModePriceTextLabel.text = aPriceText;
        CarrierModePriceLabel.text     = aPrice;

        CarrierModeBonusTextLabel.text = aBonusText;
        CarrierModeBonusLabel.text     = aBonus;
    }

    /// <summary>
    /// Sets disabled tracks' info
    /// </summary>
    /// <param name="aDesertEnabled">Desert is enabled</param>
    /// <param name="aCityEnabled">City is enabled</param>
    /// <param name="aHighwayEveningEnabled">Highway evening is enabled</param>
    /// <param name="aHighwayNightEnabled">Highway night is enabled</param>
    /// <param name="aDesertEveningEnabled">Desert evening is enabled</param>
    /// <param name="aDesertNightEnabled">Desert night is enabled</param>
    /// <param name="aCityEveningEnabled">City evening is enabled</param>
    /// <param name="aCityNightEnabled">City night is enabled</param>
    public void SetTrackEnabled(bool aDesertEnabled, bool aCityEnabled, bool aHighwayEveningEnabled, bool aHighwayNightEnabled, bool aDesertEveningEnabled, bool aDesertNightEnabled, bool aCityEveningEnabled, bool aCityNightEnabled)
    {
        mDesertEnabled          = aDesertEnabled;
        mCityEnabled            = aCityEnabled;
        mHighwayEveningEnabled  = aHighwayEveningEnabled;
        mHighwayNightEnabled    = aHighwayNightEnabled;
        mDesertEveningEnabled   = aDesertEveningEnabled;
        mDesertNightEnabled     = aDesertNightEnabled;
        mCityEveningEnabled     = aCityEveningEnabled;
        mCityNightEnabled       = aCityNightEnabled;

        // Refreshes the lock widgets and price labels now, without waiting for the next menu show.
        AdjustPurchasedOptions();

        AdjustPurchasedTracks();
    }

    /// <summary>
    /// Sets disabled tracks prices
    /// </summary>
    /// <param name="aDesertPrice">Dessert price</param>
    /// <param name="aCityPrice">City price</param>
    /// <param name="aHighwayEveningPrice">Highway evening price</param>
    /// <param name="aHighwayNightPrice">Highway night price</param>
    /// <param name="aDesertEveningPrice">Desert evening price</param>
    /// <param name="aDesertNightPrice">Desert night price</param>
    /// <param name="aCityEveningPrice">City evening price</param>
    /// <param name="aCityNightPrice">City night price</param>
    public void SetTrackPrices(int aDesertPrice, int aCityPrice, int aHighwayEveningPrice, int aHighwayNightPrice, int aDesertEveningPrice, int aDesertNightPrice, int aCityEveningPrice, int aCityNightPrice)
    {
        // Only stores the prices. Labels update on the next AdjustPurchasedTracks or
        // AdjustPurchasedOptions call, so set prices before SetTrackEnabled.
        mDesertPrice          = aDesertPrice;
        mCityPrice            = aCityPrice;
        mHighwayEveningPrice  = aHighwayEveningPrice;
        mHighwayNightPrice    = aHighwayNightPrice;
        mDesertEveningPrice   = aDesertEveningPrice;
        mDesertNightPrice     = aDesertNightPrice;
        mCityEveningPrice     = aCityEveningPrice;
        mCityNightPrice       = aCityNightPrice;
    }

    /// <summary>
    /// Checks if garage is enabled
    /// </summary>
    public bool IsGarageEnabled()
    {
        return mGarageEnabled;
    }

    /// <summary>
    /// Sets cash label
    /// </summary>
    /// <param name="aCash">Cash amount</param>
    /// <param name="withEffect">Specifies to play cash rising effect on gui update</param>
    /// <param name="withSound">Specifies to play cash rising sound on gui update</param>
    /// <param name="animationTime">Animation time for cash rising effect</param>
    public void SetCash(int aCash, bool withEffect, bool withSound, float animationTime = 1.0f)
    {
        // The count-up starts from the number on the label. A label that is not an integer makes
        // TryParse give 0, so counting starts at zero.
        if (withEffect)
        {
            int currentCash  = 0;
            int.TryParse(CashLabel.text, out currentCash);

            PointsCounter p  = new PointsCounter(string.Empty, CashLabel, PointsCounter.EPointsCounterFormat.INTEGER, currentCash, aCash, animationTime);
        }
        else
        {
            CashLabel.text   = aCash.ToString();
        }

        if (withSound)
        {
            // The sound lasts as long as the count-up.
            PlayCashSound(animationTime);
        }
    }

    /// <summary>
    /// Sets gold label
    /// </summary>
    /// <param name="aGold">Gold amount</param>
    /// <param name="withEffect">Specifies to play cash rising effect on gui update</param>
    /// <param name="withSound">Specifies to play cash rising sound on gui update</param>
    /// <param name="animationTime">Animation time for cash rising effect</param>
    public void SetGold(int aGold, bool withEffect, bool withSound, float animationTime = 1.0f)
    {
        if (withEffect)
        {
            int currentGold  = 0;
            int.TryParse(CoinLabel.text, out currentGold);

            PointsCounter p  = new PointsCounter(string.Empty, CoinLabel, PointsCounter.EPointsCounterFormat.INTEGER, currentGold, aGold, animationTime);
        }
        else
        {
            CoinLabel.text   = aGold.ToString();
        }

        if (withSound)
        {
            PlayGoldSound(animationTime);
        }
    }

    /// <summary>
    /// Sets player info
    /// </summary>
    /// <param name="aAvatar">Player avatar</param>
    /// <param name="aPlayerName">Player name</param>
    public void SetPlayerInfo(Texture2D aAvatar, string aPlayerName)
    {
        // A null avatar or name keeps the value already shown.
        if(aAvatar != null)
        {
            PlayerAvatarTexture.mainTexture = aAvatar;
        }

        if(aPlayerName != null)
        {
            PlayerNameLabel.text            = aPlayerName;
        }
    }

    /// <summary>
    /// Sets hight scores
    /// </summary>
    /// <param name="aOneWay">One way high score</param>
    /// <param name="aTwoWay">Two way high score</param>
    /// <param name="aRandomMultiplayer">Random multiplayer high score</param>
    /// <param name="aInviteMultiplayer">Invite multiplayer high score</param>
    public void SetHighScores(int aOneWay, int aTwoWay, int aRandomMultiplayer, int aInviteMultiplayer)
    {
        // Zero or negative scores show "-".
        if(aOneWay > 0)
        {
            OneWayHighScore.text             = aOneWay.ToString();
        }
        else
        {
            OneWayHighScore.text             = "-";
        }

        if(aTwoWay > 0)
        {
            TwoWayHighScore.text             = aTwoWay.ToString();
        }
        else
        {
            TwoWayHighScore.text             = "-";
        }

        if(aRandomMultiplayer > 0)
        {
            RandomMultiplayerHighScore.text  = aRandomMultiplayer.ToString();
        }
        else
        {
            RandomMultiplayerHighScore.text  = "-";
        }

        if(aInviteMultiplayer > 0)
        {
            InviteMultiplayerHighScore.text  = aInviteMultiplayer.ToString();
        }
        else
        {
            InviteMultiplayerHighScore.text  = "-";
        }
    }

    /// <summary>
    /// Sets nitro usage state
    /// </summary>
    /// <param name="aEnabled">True for enable otherwise false</param>
    public void SetNitroUsage(bool aEnabled)
    {
        // Both nitro toggles are kept in the same state.
        CarrierNitroOnOff.SetState(aEnabled);
        OptionsNitroOnOff.SetState(aEnabled);
    }

    /// <summary>
    /// Calls NotEnoughCash menu
    /// </summary>
    /// <param name="text">Text for NotEnoughCash menu</param>
    /// <param name="inventoryloaded">Inventory loaded</param>
    /// <param name="isGold">Specifies if transaction currency is gold of cash</param>
    public void OnNotEnoughCashDialog(string text, bool inventoryloaded, bool isGold = false)
    {
        // Opens only when not in transition and not already open. If it is already open, only the
        // text is replaced.
        if ((mMenuState != EMenuState.eMenuTranstiton)&&(mMenuState != EMenuState.eNotEnoughCash))
        {
            NotEnoughCash.SetText(text, inventoryloaded, isGold);
            ShowNotEnoughCashMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eNotEnoughCash; 
                }
            );
            PlayButtonSound();
            // Saved before the marker overwrites the state, so closing returns to the menu this
            // dialog was opened from.
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
        else
        {
            if (mMenuState == EMenuState.eNotEnoughCash)
            {
                NotEnoughCash.SetText(text, inventoryloaded, isGold);
            }
        }
    }

    /// <summary>
    /// Sets intial menu state
    /// </summary>
    /// <param name="aState">Initial menu state</param>
    public void SetInitialState(EMenuState aState)
    {
        mInitialMenuState = aState;
    }

    /// <summary>
    /// Sets menu state
    /// </summary>
    /// <param name="aState">Menu state</param>
    public void SetState(EMenuState aState)
    {
        // Sets the state directly with no animation and no callbacks.
        mMenuState = aState;
    }

    /// <summary>
    /// Enables/disables animation for daily bonus button
    /// </summary>
    /// <param name="enabled">True if animation is enabled otherwise false</param>
    public void SetDailyBonusAnimationEnabled(bool enabled)
    {
        DailyBonusButtonAnimation.enabled = enabled;
    }

    /// <summary>
    /// Enables/disables starter kit widget
    /// </summary>
    /// <param name="enabled">True if starter kit is enabled otherwise false</param>
    public void SetStarterKitEnabled(bool enabled)
    {
        mStarterKitEnabled  =  enabled;
        // Animates only on the main menu. In other states the flag is stored and ShowRightMenu
        // uses it when the main menu returns.
        if (mMenuState == EMenuState.eMainMenu)
        {
            if (mStarterKitWidgetAnimEn == null)
            {
                mStarterKitWidgetAnimEn = new PositionAnimatedEnable(StarterKitWidget,
                                                                     new Vector3(UIRootUtils.Width / 2 - Mathf.Abs(UIRootUtils.RootCoordinates(StarterKitWidget.transform.position).x) + StarterKitWidget.width / 2 + 20.0f, 0.0f, 0.0f)
                                                                    );
                mStarterKitWidgetAnimEn.Hide(0.0f, 0.0f, null, null, -1, true);
            }

            if (enabled)
            {
                // Delay of 0.18 / 2 = 0.09 s, the same as the right menu when it returns.
                mStarterKitWidgetAnimEn.Show(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null, null, 0, true);
            }
            else
            {
                mStarterKitWidgetAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null, null, 0, true);
            }
        }
    }

    /// <summary>
    /// Cancels multiplayer game
    /// </summary>
    public void CancelMultiplayerGame()
    {
        // Acts only while searching. The options menu returns after the searching menu hides, with
        // a 0.03 s delay.
        if (mMenuState == EMenuState.eMultiplayerSearching)
        {
            // Re-enables Next, which the search disabled.
            SetNextButtonState(true);
            HideMultiplayerSearchingMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    float scenarioModeIconsDelay = MenuManager.Config.MenuDelayTime;
                    ShowScenerioOptionsMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                        delegate()
                        {
                            mMenuState = MenuManager.EMenuState.eScenerioOptionsSelection;
                        }
                    );
                }
            );
        }
    }

    /// <summary>
    /// Sets multiplayer searching
    /// </summary>
    /// <param name="text">Searching text</param>
    /// <param name="searching">Specifies searching</param>
    public void SetMultiplayerSearching(string text, bool searching)
    {
        MultiplayerSearchingLabel.text     = text;
        MultiplayerSearchAnimation1.enabled  = searching;
        MultiplayerSearchAnimation2.enabled  = searching;
    }

    /// <summary>
    /// Loads game
    /// </summary>
    public void LoadGame()
    {
        // Passes the loading scene's progress action, so the loader can report progress as a
        // float.
        if (OnLoadGameEvent != null)
            OnLoadGameEvent(LoadingScene.LoadingAction);
    }

    /// <summary>
    /// Closes settings menu and goes to main menu
    /// </summary>
    public void CloseSettingsThenGoHome()
    {
        HideSettingsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
            delegate()
            {
                // Restores the state saved when settings opened, so GoToMainMenu knows which
                // submenu to hide. Skipping this leaves the state as eSettings, which matches no
                // case there.
                mMenuState = mLastMenuState;
                GoToMainMenu();
            }
        );
    }

    /// <summary>
    /// Sets vehicle next/prev buttons states of garage
    /// </summary>
    /// <param name="prevEnabbled">Prev car button state</param>
    /// <param name="nextEnabled">Next car button state</param>
    public void SetNextPrevChangeVehicleButtonsState(bool prevEnabbled, bool nextEnabled)
    {
        GarageChangePrevButton.isEnabled            = prevEnabbled;
        GarageChangeNextButton.isEnabled            = nextEnabled;
    }

    /// <summary>
    /// MenuState getter
    /// </summary>
    public EMenuState MenuState
    {
        get { return mMenuState; }
    }


    /// <summary>
    /// Called just before Start
    /// </summary>
    private void Awake()
    {

    }

    /// <summary>
    /// Called at the first frame of process
    /// </summary>
    private void Start()
    {
        if (SoundController != null)
        {
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
        }

        // Found once here. Methods that use it before Start see null: SetNextButtonState and
        // SetLoadedVehicleInfo check for that, but ShowGarageMenu does not.
        mNextButtonCompoent = NextButton.GetComponentInChildren<UIButton>();

        // Must run after the next button lookup and before anything calls a Show/Hide helper.
        // Every helper dereferences the enablers created there.
        InitializeAnimationEnablers();

        // Opening straight into carrier level selection runs the main-menu-to-scenario steps with
        // zero duration, then selects carrier mode as a half-length animation.
        if (mInitialMenuState == EMenuState.eCarrierLevelSelection)
        {
            float time1 = 0.0f;
            ShowBackButton(time1, 0.0f, null);
            HideRightMenu(time1, 0.0f, null);

            new TweenedFadeTransition(ScenarioSelectionBackGround, 0.0f, 1.0f, time1, 0.0f, delegate()
            {
                if (OnDisableMainCamera != null)
                {
                    OnDisableMainCamera();
                }
            }
            );

            ShowLeftMenuBackGround(time1, 0.0f,
                delegate()
                {
                    ShowScanarioSelectionMenu(MenuManager.Config.MenuTranstitionTime / 2.0f, 0.0f, null);
                    mScenarioSelectionInfoAnimEn.Show(MenuManager.Config.MenuTranstitionTime / 2.0f, 0.0f, null, null, 1, true);

                    // OnCommonRaceModeClicked only acts in eModeSelecttion, so this state must be
                    // set before the call.
                    mMenuState = EMenuState.eModeSelecttion;
                    OnCommonRaceModeClicked("CarrierMode", MenuManager.Config.MenuTranstitionTime /2.0f);
                }
            );
        }
        else
        {
            mMenuState = EMenuState.eMainMenu;
            mRateUsMenu.WarnForRateUs();
        }

        // After the Rate Us dialog closes, the button slides away once rating is no longer
        // enabled.
        mRateUsMenu.OnClosedEvent  += delegate()
        {
            if (!mRateUsMenu.IsRateUsEnabled())
            {
                mRateUsButtonAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, -1, true);
            }
        };
    }

    /// <summary>
    /// Called at each frame of process
    /// </summary>
    private void Update()
    {
        // Escape closes the topmost popup first, in this order. Only when none is open does it act
        // on the menu state.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (mExitGameMenu.IsOpen())
            {
                mExitGameMenu.OnCancelButtonClicked();
            }
            else if (mRateUsMenu.IsOpen())
            {
                mRateUsMenu.OnCloseButtonClicked();
            }
            else if (DRAVATROSingleManager<UIMessageBox>.Instance.IsOpen())
            {
                DRAVATROSingleManager<UIMessageBox>.Instance.OnCloseButtonClicked();
            }
            else if (DRAVATROSingleManager<UISaveLoad>.Instance.IsOpen())
            {
                DRAVATROSingleManager<UISaveLoad>.Instance.OnCloseButtonClicked();
            }
            else if (mDailyBonusController.IsOpen())
            {
                mDailyBonusController.OnCloseButtonClicked();
            }
            else if (mInAppPurchaseComboMenu.IsOpen())
            {
                mInAppPurchaseComboMenu.OnCloseButtonClicked();
            }
            else
            {
                // States not listed, including eMenuTranstiton, ignore Escape.
                switch (mMenuState)
                {
                    case EMenuState.eModeSelecttion:
                    case EMenuState.eTrackSelection:
                    case EMenuState.eCarrierLevelSelection:
                    case EMenuState.eMultiplayerSelection:
                    case EMenuState.eScenerioOptionsSelection:
                    case EMenuState.eGarage:
                    case EMenuState.eMultiplayerSearching:
                        OnBackButtonClicked();
                        break;

                    // On the main menu Escape opens the exit dialog.
                    case EMenuState.eMainMenu:
                        mExitGameMenu.FadeInUI(MenuManager.Config.MenuTranstitionTime, 0.0f);
                        break;

                    case EMenuState.eSettings:
                        OnCloseSettingsButtonClicked();
                        break;

                    case EMenuState.eStore:
                        OnCloseStoreButtonClicked();
                        break;

                    case EMenuState.eGameServicesMenu:
                        OnCloseGameServicesButtonClicked();
                        break;

                    case EMenuState.eStats:
                        OnCloseStatsButtonClicked();
                        break;

                    case EMenuState.eGifts:
                        OnCloseGiftsButtonClicked();
                        break;

                    case EMenuState.eNotEnoughCash:
                        OnCloseNotEnoughCashButtonClicked();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Queries PlayButtonSound to sound interface
    /// </summary>
    private void PlayButtonSound()
    {
        if (mSound != null)
        {
            mSound.PlayButtonSound();
        }
    }

    /// <summary>
    /// Queries PlayCashSound to sound interface
    /// </summary>
    private void PlayCashSound(float time)
    {
        if (mSound != null)
        {
            mSound.PlayCashSound(time);
        }
    }

    /// <summary>
    /// Queries PlayGoldSound to sound interface
    /// </summary>
    private void PlayGoldSound(float time)
    {
        if (mSound != null)
        {
            mSound.PlayGoldSound(time);
        }
    }

    /// <summary>
    /// Function to call when next button is clicked
    /// </summary>
    public void OnNextButtonClicked()
    {
        PlayButtonSound();
     
        // While an override is set it replaces the whole state switch below. SetNextButtonState
        // clears it whenever it is called without one, so one call with no second argument is
        // enough to restore the normal flow.
        if (mNextButtonOverrideFunction != null)
        {
                mNextButtonOverrideFunction();
        }
        else
        {
            switch (mMenuState)
            {
                case EMenuState.eGarage:
                    {
                        // The state becomes the transition marker at once (below). eModeSelecttion
                        // is set only when the mode menu has finished showing.
                        HideGarageMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                            delegate()
                            {
                                float clickDelay = MenuManager.Config.MenuDelayTime;

                                new TweenedFadeTransition(ScenarioSelectionBackGround, 0.0f, 1.0f, MenuManager.Config.MenuTranstitionTime, clickDelay, null);
                        
                                mScenarioSelectionInfoAnimEn.Show(MenuManager.Config.MenuTranstitionTime, clickDelay, null, null, 1, true);

                                ShowScanarioSelectionMenu(MenuManager.Config.MenuTranstitionTime, clickDelay, null);

                                ShowMainDownMenu(MenuManager.Config.MenuTranstitionTime, clickDelay, null);

                                ShowModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, clickDelay,
                                    delegate()
                                    {
                                        mMenuState = EMenuState.eModeSelecttion;

                                        // Called once mode selection is showing. Its callback
                                        // turns the main camera off after the garage exit
                                        // finishes.
                                        if (OnGarageExit != null)
                                        {
                                            OnGarageExit(
                                                delegate()
                                                {
                                                    if (OnDisableMainCamera != null)
                                                    {
                                                        OnDisableMainCamera();
                                                    }
                                                }
                                            );
                                        }
                                    }
                                );
                            }
                        );

                        mMenuState = EMenuState.eMenuTranstiton;
                    }
                    break;

                case EMenuState.eMainMenu:
                    {
                        // Zero delay: the fade, buttons and left background all start together.
                        // The scenario panels follow when the background has arrived.
                        float time1 = 0.0f;

                        new TweenedFadeTransition(ScenarioSelectionBackGround, 0.0f, 1.0f, MenuManager.Config.MenuTranstitionTime, time1, null);

                        ShowBackButton(MenuManager.Config.MenuTranstitionTime, time1, null);
                        HideRightMenu(MenuManager.Config.MenuTranstitionTime, time1, null);

                        ShowLeftMenuBackGround(MenuManager.Config.MenuTranstitionTime, time1,
                            delegate()
                            {
                                mScenarioSelectionInfoAnimEn.Show(MenuManager.Config.MenuTranstitionTime, time1, null, null, 1, true);

                                ShowScanarioSelectionMenu(MenuManager.Config.MenuTranstitionTime, time1, null);

                                ShowModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, time1,
                                    delegate()
                                    {
                                        mMenuState = EMenuState.eModeSelecttion;

                                        if (OnDisableMainCamera != null)
                                        {
                                            OnDisableMainCamera();
                                        }
                                    }
                                );
                            }
                        );

                        mMenuState = EMenuState.eMenuTranstiton;
                    }
                    break;

                case EMenuState.eModeSelecttion:
                    {
                        OnCommonRaceModeClicked();
                    }
                    break;

                // The state stays on the transition marker after loading starts, so no further
                // menu input is accepted.
                case EMenuState.eCarrierLevelSelection:
                    {
                        LoadGame();

                        mMenuState   = EMenuState.eMenuTranstiton;
                    }
                    break;

                case EMenuState.eTrackSelection:
                    {
                        OnCommonLevelClicked();
                    }
                    break;

                // Retries the search and keeps Next disabled until CancelMultiplayerGame or an
                // override enables it again.
                case EMenuState.eMultiplayerSearching:
                    {
                        SetNextButtonState(false);

                        if(OnSearchMultiplayerGameEvent != null)
                        {
                            OnSearchMultiplayerGameEvent(0);
                        }
                    }
                    break;

                case EMenuState.eScenerioOptionsSelection:
                    {
                        // Multiplayer goes to the searching menu and starts a search once the
                        // options menu has hidden. Other modes load the game at once.
                        if (SeletedModeSprite.spriteName == "Multiplayer Mode")
                        {
                            SetNextButtonState(false);

                            HideScenerioOptionsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                                delegate()
                                {
                                    mMenuState  = EMenuState.eMultiplayerSearching;

                                    float time1 = MenuManager.Config.MenuDelayTime;
                                    ShowMultiplayerSearchingMenu(MenuManager.Config.MenuTranstitionTime, time1, null);

                                    if(OnSearchMultiplayerGameEvent != null)
                                    {
                                        OnSearchMultiplayerGameEvent(0);
                                    }
                                }
                            );
                        }
                        else
                        {
                            LoadGame();
                        }

                        // For multiplayer, the hide callback above later sets
                        // eMultiplayerSearching.
                        mMenuState    = EMenuState.eMenuTranstiton;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Function to call when back button is clicked
    /// </summary>
    public void OnBackButtonClicked()
    {
        PlayButtonSound();

        // In the searching state CancelMultiplayerGame enables Next itself.
        if (mMenuState != EMenuState.eMultiplayerSearching)
        {
            SetNextButtonState(true);
        }

        switch(mMenuState)
        {
            case EMenuState.eModeSelecttion:
                {
                    if (OnEnableMainCamera != null)
                    {
                        OnEnableMainCamera();
                    }

                    ShowRightMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null);
                    HideBackButton(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null);
                    // The scenario panels hide over 1.5 × 0.18 = 0.27 s. The left background waits
                    // one full transition (0.18 s) and ends the change by setting eMainMenu.
                    HideScanerioSelectionMenu(MenuManager.Config.MenuTranstitionTime * 1.5f, 0.0f, null);
                    HideModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
                    HideLeftMenuBackGround(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime,
                        delegate()
                        {
                            mMenuState    = EMenuState.eMainMenu;
                        }
                    );

                    mMenuState = EMenuState.eMenuTranstiton;
                }
                break;

            case EMenuState.eGarage:
            case EMenuState.eTrackSelection:
                {
                    if (mMenuState == EMenuState.eGarage)
                    {
                        ShowRightMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null);
                        HideBackButton(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime / 2.0f, null);
                        HideGarageMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
                        ShowMainDownMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime, null);
                        HideLeftMenuBackGround(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime,
                            delegate()
                            {
                                mMenuState    = EMenuState.eMainMenu;
                            }
                        );


                        // No callback here, since the main camera is shown again on the way back
                        // to the main menu.
                        if (OnGarageExit != null)
                        {
                            OnGarageExit(null);
                        }
                    }
                    else
                    {
                        HideTrackSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                            delegate()
                            {
                                float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                                // Stepping back from track selection puts the selected mode widget
                                // on the mode label and the info panel at its start.
                                new TweenedPositionTransition(SelectedScenarioModeWidget, ModeLabel.transform.localPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                                new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                                ShowModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                                    delegate()
                                    {
                                        mMenuState = EMenuState.eModeSelecttion;
                                    }
                                );
                            }
                        );
                    }

                    mMenuState = EMenuState.eMenuTranstiton;
                }
                break;

            case EMenuState.eScenerioOptionsSelection:
                {
                    HideScenerioOptionsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                            // Stepping back from options puts the widget on the track label and
                            // the info panel one shift (-140) left.
                            new TweenedPositionTransition(SelectedScenarioModeWidget, TrackLabel.transform.localPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                            ShowTrackSelectionMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                                delegate()
                                {
                                    mMenuState = EMenuState.eTrackSelection;
                                }
                            );
                        }
                    );

                    mMenuState = EMenuState.eMenuTranstiton;
                }
                break;

            case EMenuState.eCarrierLevelSelection:
                {
                    HideCarrierLevelSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                            new TweenedPositionTransition(SelectedScenarioModeWidget, ModeLabel.transform.localPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                            ShowModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                                delegate()
                                {
                                    mMenuState = EMenuState.eModeSelecttion;
                                }
                            );
                        }
                    );

                    mMenuState = EMenuState.eMenuTranstiton;
                }
                break;
                
            // Cancelling sets no transition marker here. CancelMultiplayerGame handles the state
            // change.
            case EMenuState.eMultiplayerSearching:
                {
                    CancelMultiplayerGame();

                    if (OnCancelMultiplayerSearchEvent != null)
                        OnCancelMultiplayerSearchEvent();
                }
                break;
        }
    }

    private void GoToMainMenu()
    {
        // Nothing to do when already on the main menu. Without this return the state would be left
        // as eMenuTranstiton with no callback to clear it.
        if (mMenuState == EMenuState.eMainMenu)
            return;

        if (mMenuState != EMenuState.eMultiplayerSearching)
        {
            SetNextButtonState(true);
        }

        HideBackButton(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null);
        HideLeftMenuBackGround(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime, null);
        HideScanerioSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, 
            delegate()
            {
                mMenuState    = EMenuState.eMainMenu;
            }
        );

        // Reads the state from before this call. It must run before the final assignment below,
        // which replaces it with the transition marker.
        switch(mMenuState)
        {
            case EMenuState.eModeSelecttion:
                {
                    HideModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
                }
                break;

            case EMenuState.eTrackSelection:
                {
                    HideTrackSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                        }
                    );
                }
                break;

            case EMenuState.eScenerioOptionsSelection:
                {
                    HideScenerioOptionsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                        }
                    );
                }
                break;

            case EMenuState.eCarrierLevelSelection:
                {
                    HideCarrierLevelSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                        }
                    );
                }
                break;
        }

        if (OnEnableMainCamera != null)
        {
            OnEnableMainCamera();
        }

        ShowRightMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime/2.0f, null);

        // The HideScanerioSelectionMenu callback above later sets eMainMenu.
        mMenuState = EMenuState.eMenuTranstiton;
    }

    /// <summary>
    /// Function to call when garage button is clicked
    /// </summary>
    public void OnGarageButtonClicked()
    {
        // Runs on every call, even when the state below blocks the garage. It also clears any Next
        // override. ShowGarageMenu then sets Next from ownership.
        SetNextButtonState(true);

        if (mMenuState == EMenuState.eMainMenu)
        {
            // Marked before the animations start. The garage state is set only after the down menu
            // hides and the garage finishes showing.
            mMenuState = EMenuState.eMenuTranstiton;

            ShowBackButton(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime, null);
            HideRightMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime, null);
            // Left background starts after 0.18 / 3 = 0.06 s. The back button and right menu wait
            // a full 0.18 s.
            ShowLeftMenuBackGround(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime /3.0f, null);

            HideMainDownMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    ShowGarageMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                        delegate()
                        {
                            mMenuState = EMenuState.eGarage;
                        }
                    );
                }
            );

            if (OnGarageEnter != null)
            {
                OnGarageEnter();
            }

            PlayButtonSound();
        }
        else
        {
            // Carrier level selection can also enter the garage. The camera is re-enabled and the
            // scenario panels are hidden first.
            if (mMenuState == EMenuState.eCarrierLevelSelection)
            {
                mMenuState = EMenuState.eMenuTranstiton;

                if (OnEnableMainCamera != null)
                {
                    OnEnableMainCamera();
                }

                HideScanerioSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
                HideCarrierLevelSelectionMenu(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
                HideMainDownMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                    delegate()
                    {
                        ShowGarageMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                            delegate()
                            {
                                mMenuState = EMenuState.eGarage;
                            }
                        );
                    }
                );

                if (OnGarageEnter != null)
                {
                    OnGarageEnter();
                }

                PlayButtonSound();
            }
        }
    }


    /// <summary>
    /// Function to call when game services button is clicked
    /// </summary>
    public void OnGameServicesButtonClicked()
    {
        // Blocked during transitions and while searching. Stats, gifts and store check only for
        // transitions.
        if ((mMenuState != EMenuState.eMenuTranstiton)&&(mMenuState != EMenuState.eMultiplayerSearching))
        {
            ShowGameServicesMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eGameServicesMenu;
                }
            );
            PlayButtonSound();
            // Saves the state before it is overwritten with the transition marker. The close
            // handler restores this value, so swapping these two lines would return to
            // eMenuTranstiton and lock input.
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close game services button is clicked
    /// </summary>
    public void OnCloseGameServicesButtonClicked()
    {
        // Closing restores the state saved when the overlay opened.
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideGameServicesMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when more games button is clicked
    /// </summary>
    public void OnMoreGamesButtonClicked()
    {
        PlayButtonSound();

        // Opens the page 0.3 s after the click sound starts.
        new DelayedInvoke(this, 0.3f,
            delegate()
            {
                Application.OpenURL(DRAVATROSingleManager<DRAVATROStringKeys>.Instance.DRAVATROGamesPageLinkAndroid);
            }
        );
    }

    /// <summary>
    /// Function to call when settings button is clicked
    /// </summary>
    public void OnSettingsButtonClicked()
    {
        if ((mMenuState != EMenuState.eMenuTranstiton)&&(mMenuState != EMenuState.eMultiplayerSearching))
        {
            ShowSettingsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eSettings;
                }
            );
            PlayButtonSound();
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close settings button is clicked
    /// </summary>
    public void OnCloseSettingsButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideSettingsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when daily bonus is clicked
    /// </summary>
    public void OnDailyBonusButtonCliced()
    {
        PlayButtonSound();
        mDailyBonusController.FadeInUI(MenuManager.Config.MenuTranstitionTime, 0.0f);
    }


    /// <summary>
    /// Called when share button clicked
    /// </summary>
    public void OnShareButtonClicked()
    {
        PlayButtonSound();

        DRAVATROSharing.Share(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Share(), DRAVATROSingleManager<LocalizedStringBuilder>.Instance.TakeLookAtThis(), "https://play.google.com/store/apps/details?id=com.example.racinggame");
    }

    /// <summary>
    /// Function to call when rate us is clicked
    /// </summary>
    public void OnRateUsButtonClicked()
    {
        PlayButtonSound();
        mRateUsMenu.FadeInUI(MenuManager.Config.MenuTranstitionTime, 0.0f, null);
    }

    /// <summary>
    /// Function to call when starter kit button is clicked
    /// </summary>
    public void OnStarterKitButtonCliced()
    {
        PlayButtonSound();
        mInAppPurchaseComboMenu.FadeInUI(MenuManager.Config.MenuTranstitionTime, 0.0f);
    }

    /// <summary>
    /// Function to call when stats button is clicked
    /// </summary>
    public void OnStatsButtonClicked()
    {
        // The stats data request goes out before the panel animates in.
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            if (OnStatsOpened != null)
                OnStatsOpened();

            ShowStatsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eStats;
                }
            );
            PlayButtonSound();
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close stats button is clicked
    /// </summary>
    public void OnCloseStatsButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideStatsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close not enough cash button is clicked
    /// </summary>
    public void OnCloseNotEnoughCashButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideNotEnoughCashMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close gifts button is clicked
    /// </summary>
    public void OnCloseGiftsButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideGiftsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when gifts button is clicked
    /// </summary>
    public void OnGiftsButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            ShowGiftsMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eGifts;
                }
            );
            PlayButtonSound();
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when store button is clicked
    /// </summary>
    public void OnStoreButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            ShowInAppMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = EMenuState.eStore;
                }
            );
            PlayButtonSound();
            mLastMenuState = mMenuState;
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when close store button is clicked
    /// </summary>
    public void OnCloseStoreButtonClicked()
    {
        if (mMenuState != EMenuState.eMenuTranstiton)
        {
            HideInAppMenu(MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    mMenuState = mLastMenuState;
                }
            );
            PlayButtonSound();
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }


    /// <summary>
    /// Function to call when carrier mode button is clicked
    /// </summary>
    public void OnCarrierModeClicked()
    {
        OnCommonRaceModeClicked("CarrierMode", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when infinite mode button is clicked
    /// </summary>
    public void OnInfiniteModeClicked()
    {
        OnCommonRaceModeClicked("Enless Mode", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when against time mode button is clicked
    /// </summary>
    public void OnAgainstTimeModeClicked()
    {
        OnCommonRaceModeClicked("Against Time", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when free drive mode button is clicked
    /// </summary>
    public void OnFreeDriveModeClicked()
    {
        OnCommonRaceModeClicked("Free Ride", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when multiplayer button is clicked
    /// </summary>
    public void OnMultiplayerModeClicked()
    {
        OnCommonRaceModeClicked("Multiplayer Mode", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when common mode option button is clicked
    /// </summary>
    /// <param name="spriteName">Toggle name</param>
    /// <param name="delay">Toggle animation delay</param>
    private void OnCommonRaceModeClicked(string spriteName = "", float delay = 0.0f)
    {
        if (mMenuState == EMenuState.eModeSelecttion)
        {
            PlayButtonSound();

            SetNextButtonState(true);

            // Runs after the delay (ModeAndLevelDirectSelectionDelay, 0.15 s, for direct clicks; 0
            // for the Next button path). The state is already eMenuTranstiton, so repeated clicks
            // during the delay are ignored.
            new DelayedInvoke(this, delay,
                delegate()
                {
                    // An empty name keeps the mode already selected. The Next button path relies
                    // on this to confirm the current selection.
                    if (spriteName != string.Empty)
                    {
                        SeletedModeSprite.spriteName  = spriteName;

                        TrafficDensityWidget.gameObject.SetActive(spriteName == "Free Ride");
                    }

                    // Carrier mode uses the level label instead of the track and options labels.
                    // Each branch hides the labels the other one shows.
                    if (SeletedModeSprite.spriteName == "CarrierMode")
                    {
                        mOptionsLabelAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, -1, true);
                        mTrackLabelAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, -1, true);
                    }
                    else
                    {
                        mLevelLabelAnimEn.Hide(MenuManager.Config.MenuTranstitionTime, 0.0f, null, null, -1, true);
                    }

                    // Multiplayer needs authentication and a working connection. Without them a
                    // message box is shown and the mode selection stays on screen.
                    bool _isMultiplayerNotAllowed = !mIsAuthenticatedAndInternetConnectionOk && 
                                                    SeletedModeSprite.spriteName == "Multiplayer Mode";

                    if (_isMultiplayerNotAllowed)
                    {
                        // Both the button callback and the close callback restore eModeSelecttion.
                        // Without that, the transition marker set below would stay and block all
                        // mode input.
                        DRAVATROSingleManager<UIMessageBox>.Instance.ShowWithOneButton(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.NoConnection(),
                                                                                  DRAVATROSingleManager<LocalizedStringBuilder>.Instance.YouNeedToBeConnected(),
                                                                                  DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Done(), 
                                                                                  delegate()
                                                                                  {
                                                                                      mMenuState = EMenuState.eModeSelecttion;
                                                                                  },
                                                                                  delegate()
                                                                                  {
                                                                                      mMenuState = EMenuState.eModeSelecttion;
                                                                                  }, false);
                    }
                    else
                    {
                        HideModeSelectionMenu(MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuDelayTime,
                            delegate()
                            {
                                float scenarioModeIconsDelay  = MenuManager.Config.MenuDelayTime;
                                // Uses the track label position captured at start-up, since the
                                // label itself may be off-screen now.
                                new TweenedPositionTransition(SelectedScenarioModeWidget, mTargetSelectedScenarioModeWidgetTrackLabelPosition, MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                                if (SeletedModeSprite.spriteName == "CarrierMode")
                                {
                                    SeletedOptions3Sprite.gameObject.SetActive(false);
                                    CarrierModeInfoMainWidget.gameObject.SetActive(true);
                                    MultiplayerModeInfoMainWidget.gameObject.SetActive(false);

                                    if (OnCarrierModeSelected != null)
                                    {
                                        OnCarrierModeSelected();
                                    }

                                    mLevelLabelAnimEn.Show(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                                    ShowCarrierLevelSelectionMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                                        delegate()
                                        {
                                            mMenuState = EMenuState.eCarrierLevelSelection;
                                        }
                                    );
                                }
                                else
                                {
                                    SeletedOptions3Sprite.gameObject.SetActive(true);
                                    CarrierModeInfoMainWidget.gameObject.SetActive(false);
                                    MultiplayerModeInfoMainWidget.gameObject.SetActive(true);

                                    if (OnModeSelected != null)
                                    {
                                        OnModeSelected();
                                    }

                                    // Non-carrier modes rest one shift (−140) left of the start
                                    // during track selection.
                                    new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);

                                    mTrackLabelAnimEn.Show(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                                    mOptionsLabelAnimEn.Show(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay, null, null, 1, true);
                                    ShowTrackSelectionMenu(MenuManager.Config.MenuTranstitionTime, scenarioModeIconsDelay,
                                        delegate()
                                        {
                                            mMenuState = EMenuState.eTrackSelection;
                                        }
                                    );
                                }
                            }
                        );
                    }
                }
            );

            // Set before the delayed work runs. Every branch above ends by setting a real state
            // from a callback.
            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when HighWay level button is clicked
    /// </summary>
    public void OnHighwayClicked()
    {
        OnCommonLevelClicked("HighWay", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when desert level button is clicked
    /// </summary>
    public void OnDesertClicked()
    {
        OnCommonLevelClicked("Desert", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when city level button is clicked
    /// </summary>
    public void OnCityClicked()
    {
        OnCommonLevelClicked("City", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when winter level button is clicked
    /// </summary>
    public void OnWinterClicked()
    {
        OnCommonLevelClicked("Winter", MenuManager.Config.ModeAndLevelDirectSelectionDelay);
    }

    /// <summary>
    /// Function to call when common level option button is clicked
    /// </summary>
    /// <param name="spriteName">Toggle name</param>
    /// <param name="delay">Toggle animation delay</param>
    private void OnCommonLevelClicked(string spriteName = "", float delay = 0.0f)
    {
        if (mMenuState == EMenuState.eTrackSelection)
        {
            PlayButtonSound();

            new DelayedInvoke(this, delay,
                delegate()
                {
                    if (spriteName != string.Empty)
                    {
                        SeletedLevelSprite.spriteName = spriteName;
                    }

                    float trackSelectionDelay  = MenuManager.Config.MenuDelayTime;

                    // Takes the last checked toggle, so if several are checked the highest index
                    // wins. If none is checked, morning (0) is used.
                    int _currentTimeOfDay      = 0;
                    for(int i = 0;i < TimeOfDays.Length;i++)
                    {
                        if(TimeOfDays[i].IsChecked)
                        {
                            _currentTimeOfDay  = i;
                        }
                    }

                    if (SeletedLevelSprite.spriteName == "HighWay")
                    {
                        // Locked times of day step down one at a time: night (2) falls back to
                        // evening (1) when night is locked, then evening falls back to morning (0)
                        // when evening is locked. The night check must come first, so night on a
                        // level with both locked ends at 0. Levels other than HighWay, Desert and
                        // City have no locks and keep the chosen index.
                        if (_currentTimeOfDay == 2 && !mHighwayNightEnabled)
                        {
                            _currentTimeOfDay  = 1;
                        }
                        if (_currentTimeOfDay == 1 && !mHighwayEveningEnabled)
                        {
                            _currentTimeOfDay  = 0;
                        }
                    }
                    else if (SeletedLevelSprite.spriteName == "Desert")
                    {
                        if (_currentTimeOfDay == 2 && !mDesertNightEnabled)
                        {
                            _currentTimeOfDay  = 1;
                        }
                        if (_currentTimeOfDay == 1 && !mDesertEveningEnabled)
                        {
                            _currentTimeOfDay  = 0;
                        }
                    }
                    else if (SeletedLevelSprite.spriteName == "City")
                    {
                        if (_currentTimeOfDay == 2 && !mCityNightEnabled)
                        {
                            _currentTimeOfDay  = 1;
                        }
                        if (_currentTimeOfDay == 1 && !mCityEveningEnabled)
                        {
                            _currentTimeOfDay  = 0;
                        }
                    }

                    // Multiplayer replaces the nitro and way-type widgets with the race-type
                    // widget, and re-anchors the time-of-day widget.
                    bool _isMultiplayer = false;
                    if(SeletedModeSprite.spriteName == "Multiplayer Mode")
                    {
                        _isMultiplayer = true;

                        UseNitroWidget.gameObject.SetActive(false);
                        WayTypeWidget.gameObject.SetActive(false);
                        MultiplayerRaceTypeWidget.gameObject.SetActive(true);

                        TimeOfDayWidget.leftAnchor.absolute  = 100;
                        TimeOfDayWidget.rightAnchor.absolute = 730;

                        MultiplayerRaceTypeWidget.leftAnchor.absolute  = -503;
                        MultiplayerRaceTypeWidget.rightAnchor.absolute = -98;
                    }
                    else
                    {
                        // Traffic density is re-anchored only while active, meaning Free Ride
                        // mode.
                        if(TrafficDensityWidget.gameObject.activeInHierarchy)
                        {
                            TrafficDensityWidget.leftAnchor.absolute  = 5;
                            TrafficDensityWidget.rightAnchor.absolute = 443;
                        }

                        UseNitroWidget.gameObject.SetActive(true);
                        WayTypeWidget.gameObject.SetActive(true);
                        MultiplayerRaceTypeWidget.gameObject.SetActive(false);

                        TimeOfDayWidget.leftAnchor.absolute            = 10;
                        TimeOfDayWidget.rightAnchor.absolute           = 640;
                    }

                    // Re-checks the toggles to match the index after any fallback. This keeps the
                    // UI and the value sent to OnTimeOfDayChanged in agreement.
                    for(int i = 0;i < TimeOfDays.Length;i++)
                    {
                        TimeOfDays[i].SetInitialState(i == _currentTimeOfDay);
                    }

                    // Sent with the index after any fallback for locked options.
                    if(OnTimeOfDayChanged != null)
                    {
                        OnTimeOfDayChanged(_currentTimeOfDay);
                    }

                    if(OnTrackSelected != null)
                    {
                        OnTrackSelected();
                    }

                    HideTrackSelectionMenu(MenuManager.Config.MenuTranstitionTime, trackSelectionDelay,
                        delegate()
                        {
                            new TweenedPositionTransition(SelectedScenarioModeWidget, OptionsLabel.transform.localPosition, MenuManager.Config.MenuTranstitionTime, trackSelectionDelay, null, null, 1, true);

                            if (_isMultiplayer)
                            {
                                // Multiplayer stops at −1106 and other modes at −560, matching the
                                // resting offsets used by the option handlers.
                                new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 7.9f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, trackSelectionDelay, null, null, 1, true);
                            }
                            else
                            {
                                new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 4.0f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, trackSelectionDelay, null, null, 1, true);
                            }

                            ShowScenerioOptionsMenu(MenuManager.Config.MenuTranstitionTime, trackSelectionDelay,
                                delegate()
                                {
                                    mMenuState = EMenuState.eScenerioOptionsSelection;
                                }
                            );

                            // update layout changes
                            TimeOfDayWidget.UpdateAnchors();
                            // Applies the anchor values set above. It runs in the hide callback,
                            // after the options menu has started showing.
                            MultiplayerRaceTypeWidget.UpdateAnchors();
                        }
                    );
                }
            );

            mMenuState = EMenuState.eMenuTranstiton;
        }
    }

    /// <summary>
    /// Function to call when morning button is clicked
    /// </summary>
    public void OnMorningClicked()
    {
        OnCommonTimeOfDayClicked("Morning");
    }

    /// <summary>
    /// Function to call when evening button is clicked
    /// </summary>
    public void OnEveningClicked()
    {
        OnCommonTimeOfDayClicked("Evening");
    }

    /// <summary>
    /// Function to call when midnight button is clicked
    /// </summary>
    public void OnMidnightClicked()
    {
        OnCommonTimeOfDayClicked("Midnight");
    }

    /// <summary>
    /// Function to call when common time of day button is clicked
    /// </summary>
    /// <param name="spriteName">Toggle name</param>
    private void OnCommonTimeOfDayClicked(string spriteName = "")
    {
        // Clicking the option already shown does nothing. No state check applies, so this works in
        // any menu state.
        if (SeletedOptions1Sprite.spriteName != spriteName)
        {
            PlayButtonSound();

            // Multiplayer shows the extra race-type slot, so the final offset uses 4 + 3.9 = 7.9
            // shifts.
            float additionalShift = 0.0f;
            if(SeletedModeSprite.spriteName == "Multiplayer Mode")
            {
                additionalShift = 3.9f;
            }

            // Slides to −140 × 2 + 5 = −275 over 1.5 × 0.18 = 0.27 s, and swaps the sprite while
            // out of sight of its slot.
            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 2.0f + 5.0f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime * 1.5f, 0.0f,
                delegate()
                {
                    SeletedOptions1Sprite.spriteName = spriteName;
                    // Returns to −140 × 4 = −560, or −140 × 7.9 = −1106 in multiplayer, after
                    // 0.018 s.
                    new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * (4.0f + additionalShift), 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime * 1.5f, MenuManager.Config.MenuTranstitionTime * 0.1f, null, null, 0, true);
                },
                null,
                0, true
            );
        }
    }

    /// <summary>
    /// Function to call when one way button is clicked
    /// </summary>
    public void OnOneWayClicked()
    {
        OnCommonWayTypeClicked("OneWay");
    }

    /// <summary>
    /// Function to call when two way button is clicked
    /// </summary>
    public void OnTwoWayClicked()
    {
        OnCommonWayTypeClicked("TwoWay");
    }

    /// <summary>
    /// Function to call when common way type button is clicked
    /// </summary>
    /// <param name="spriteName">Toggle name</param>
    private void OnCommonWayTypeClicked(string spriteName = "")
    {
        if (SeletedOptions2Sprite.spriteName != spriteName)
        {
            PlayButtonSound();

            // Out to −140 × 3 + 5 = −415, then back to −560.
            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 3.0f + 5.0f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    SeletedOptions2Sprite.spriteName = spriteName;
                    new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 4.0f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime * 0.1f, null, null, 0, true);
                },
                null,
                0, true
            );
        }
    }

    /// <summary>
    /// Function to call when random multiplayer race button is clicked
    /// </summary>
    public void OnRandomMultiplayerRaceClicked()
    {
        OnCommonMultiplayerTypeClicked("RandomUser");
    }

    /// <summary>
    /// Function to call when invite multiplayer race button is clicked
    /// </summary>
    public void OnInviteMultiplayerRaceClicked()
    {
        OnCommonMultiplayerTypeClicked("InviteUser");
    }

    /// <summary>
    /// Function to call when common multiplayer race type button is clicked
    /// </summary>
    /// <param name="spriteName">Toggle name</param>
    private void OnCommonMultiplayerTypeClicked(string spriteName = "")
    {
        if (SeletedOptions3Sprite.spriteName != spriteName)
        {
            PlayButtonSound();

            // Out to −140 × 4 + 5 = −555, then back to −1106.
            new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 4.0f + 5.0f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, 0.0f,
                delegate()
                {
                    SeletedOptions3Sprite.spriteName = spriteName;
                    new TweenedPositionTransition(ScenarioSelectionInfo, mScenarioSelectionInfoStartPosition + new Vector3(-MenuManager.Config.ScenerioInfoShift * 7.9f, 0.0f, 0.0f), MenuManager.Config.MenuTranstitionTime, MenuManager.Config.MenuTranstitionTime * 0.1f, null, null, 0, true);
                },
                null,
                0, true
            );
        }
    }

    
    private void HideMainDownMenuButtons(float duration, float delay, System.Action onComplete = null)
    {
        mMainDownMenuButtonsAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowMainDownMenuButtons(float duration, float delay, System.Action onComplete = null)
    {
        mMainDownMenuButtonsAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }

    private void HideMainDownMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMainDownMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowMainDownMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMainDownMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }


    private void HideGarageMenu(float duration, float delay, System.Action onComplete = null)
    {
        // Change-car buttons leave first in half the duration, and the other panels start only
        // after that. The delay therefore counts twice.
        mGarageChangeCarButtonsAnimEn.Hide(duration / 2.0f, delay, 
            delegate() 
            {
                mGarageDownMenuAnimEn.Hide(duration, delay, null, null, -1, true); 
                mGarageLeftMenuAnimEn.Hide(duration, delay, null, null, -1, true); 
                mGaragePerformanceRatingAnimEn.Hide(duration, delay, null, null, 0, true); 
                mGarageTuningMainMenuAnimEn.Hide(duration, delay, null, null, -1, true); 
                mGarageUnlockMenuAnimEn.Hide(duration, delay, null, null, -1, true); 
                // The up menu's completion stands for the whole garage hide. The garage is marked
                // disabled and onComplete is called.
                mGarageUpMenuAnimEn.Hide(duration, delay,
                    delegate()
                    {
                        mGarageEnabled  = false;
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }, null, -1, true); 
            }, null, -1, true); 
    }

    private void ShowGarageMenu(float duration, float delay, System.Action onComplete = null)
    {
        // Set at the start of the show, and cleared only when the hide has finished.
        mGarageEnabled  = true;
        if (mOwnedVehicleLoaded)
        {
            mGarageUnlockMenuAnimEn.Hide(0.0f, 0.0f, 
                delegate() 
                {
                    mGarageTuningMainMenuAnimEn.Show(duration, 0.0f, null, null, 0, true);
                }, null, 0, true);

            // Tuning is shown for an owned vehicle and unlock for one not owned. The other panel
            // is hidden in zero time first, so both never show together. Next follows ownership.
            mNextButtonCompoent.isEnabled  = true;
        }
        else
        {
            mGarageTuningMainMenuAnimEn.Hide(0.0f, 0.0f, 
                delegate() 
                {
                    mGarageUnlockMenuAnimEn.Show(duration, 0.0f, null, null, 0, true);
                }, null, 0, true);

            mNextButtonCompoent.isEnabled  = false;
        }

        mGarageLeftMenuAnimEn.Show(duration, delay, null, null, 1, true); 
        mGaragePerformanceRatingAnimEn.Show(duration, delay, null, null, 1, true); 
        mGarageUpMenuAnimEn.Show(duration, delay, null, null, 1, true); 
        // onComplete waits for the down menu and then the change-car buttons. Both use the delay,
        // so the full wait is twice the delay plus two durations.
        mGarageDownMenuAnimEn.Show(duration, delay,
            delegate() 
            {
                mGarageChangeCarButtonsAnimEn.Show(duration, delay, onComplete, null, 1, true); 
            }, null, 1, true); 
    }


    private void HideGameServicesMenu(float duration, float delay, System.Action onComplete = null)
    {
        mGameServicesMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        // The filter fades with the panel, using the same duration and delay.
        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowGameServicesMenu(float duration, float delay, System.Action onComplete = null)
    {
        mGameServicesMenuAnimEn.Show(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }


    private void HideSettingsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mSettingsMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowSettingsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mSettingsMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }


    private void HideStatsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mStatsMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowStatsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mStatsMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }


    private void HideInAppMenu(float duration, float delay, System.Action onComplete = null)
    {
        mInAppPurchasesMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowInAppMenu(float duration, float delay, System.Action onComplete = null)
    {
        mInAppPurchasesMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }


    private void HideNotEnoughCashMenu(float duration, float delay, System.Action onComplete = null)
    {
        mNotEnoughCashMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowNotEnoughCashMenu(float duration, float delay, System.Action onComplete = null)
    {
        mNotEnoughCashMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }


    private void HideGiftsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mGiftsMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);

        mFilterSpriteAnimEn.Hide(duration, delay, null);
    }

    private void ShowGiftsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mGiftsMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        mFilterSpriteAnimEn.Show(duration, delay, null);
    }



    private void HideScanerioSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        int stateShow = -1;

        mScenarioLabelAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mScenarioLineAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mModeLabelAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mTrackLabelAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mLevelLabelAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mOptionsLabelAnimEn.Hide(duration, delay, null, null, stateShow, true);
        mSelectedScenarioModeWidgetAnimEn.Hide(duration, delay, null, null, stateShow, true);

        mScenarioSelectionInfoAnimEn.Hide(duration, delay, null, null, stateShow, true);
        // Alpha is forced to full so the fade always starts from 1, even when a previous fade was
        // cut short.
        ScenarioSelectionBackGround.alpha     = 1.0f;
        new TweenedFadeTransition(ScenarioSelectionBackGround, 1.0f, 0.0f, duration, delay, delegate()
            {
                // The info panel is deactivated only after the fade ends, and onComplete runs
                // after that.
                ScenarioSelectionInfo.gameObject.SetActive(false);

                if (onComplete != null)
                {
                    onComplete();
                }
            }
        );
    }

    private void ShowScanarioSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        int stateShow = 1;

        // Snaps the selected mode widget to the mode label before the panels slide in.
        SelectedScenarioModeWidget.transform.localPosition   = ModeLabel.transform.localPosition;

        mScenarioLabelAnimEn.Show(duration, delay, null, null, stateShow, true);
        mScenarioLineAnimEn.Show(duration, delay, null, null, stateShow, true);
        mModeLabelAnimEn.Show(duration, delay, null, null, stateShow, true);
        mSelectedScenarioModeWidgetAnimEn.Show(duration, delay, null, null, stateShow, true);

        // Carrier mode shows the level label. Other modes show the track and options labels.
        if (SeletedModeSprite.spriteName == "CarrierMode")
        {
            mLevelLabelAnimEn.Show(duration, delay, null, null, 1, true);
        }
        else
        {
            mTrackLabelAnimEn.Show(duration, delay, null, null, 1, true);
            mOptionsLabelAnimEn.Show(duration, delay, onComplete, null, stateShow, true);
        }
    }


    private void HideLeftMenuBackGround(float duration, float delay, System.Action onComplete = null)
    {
        mLeftMenuBackGroundAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowLeftMenuBackGround(float duration, float delay, System.Action onComplete = null)
    {
        mLeftMenuBackGroundAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }


    private void HideRightMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMainRightMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);
        // Starter kit and Rate Us share the right side, so they hide with it.
        mStarterKitWidgetAnimEn.Hide(duration, delay, null, null, -1, true);
        mRateUsButtonAnimEn.Hide(duration, delay, null, null, -1, true);
    }

    private void ShowRightMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMainRightMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);

        // Starter kit and Rate Us come back only while enabled. HideRightMenu hides them
        // regardless.
        if (mStarterKitEnabled)
            mStarterKitWidgetAnimEn.Show(duration, delay, null, null, 1, true);

        if (mRateUsMenu.IsRateUsEnabled())
            mRateUsButtonAnimEn.Show(duration, delay, null, null, 1, true);
    }


    private void HideModeSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
            mModeSelectionAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowModeSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        mModeSelectionAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }


    private void HideTrackSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        mTrackSelectionAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowTrackSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        mTrackSelectionAnimEn.Show(duration, delay, onComplete, null, 1, true);
        
        // Refreshes locks and prices each time the track menu opens.
        AdjustPurchasedTracks();
    }


    private void HideMultiplayerSearchingMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMultiplayerSearchingAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowMultiplayerSearchingMenu(float duration, float delay, System.Action onComplete = null)
    {
        mMultiplayerSearchingAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }


    private void HideCarrierLevelSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        mCarrierSelectionMenuAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowCarrierLevelSelectionMenu(float duration, float delay, System.Action onComplete = null)
    {
        mCarrierSelectionMenuAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }

    private void AdjustPurchasedTracks()
    {
        DesertPurchaseWidget.gameObject.SetActive(!mDesertEnabled);
        CityPurchaseWidget.gameObject.SetActive(!mCityEnabled);

        // Price text is written only while its label is active in the hierarchy. Labels hidden now
        // keep old text until the next call.
        if(DesertPriceLabel.isActiveAndEnabled)
        {
            DesertPriceLabel.text  = mDesertPrice.ToString();
        }
        if(CityPriceLabel.isActiveAndEnabled)
        {
            CityPriceLabel.text    = mCityPrice.ToString();
        }
    }

    private void HideScenerioOptionsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mScenerioOptionsAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowScenerioOptionsMenu(float duration, float delay, System.Action onComplete = null)
    {
        mScenerioOptionsAnimEn.Show(duration, delay, onComplete, null, 1, true);

        // Refreshes locks and prices each time the options menu opens.
        AdjustPurchasedOptions();
    }

    private void AdjustPurchasedOptions()
    {
        // Only HighWay, Desert and City have locked options. Other levels leave the purchase
        // widgets as they were.
        if(SeletedLevelSprite.spriteName == "HighWay")
        {
            EveningPurchaseWidget.gameObject.SetActive(!mHighwayEveningEnabled);
            NightPurchaseWidget.gameObject.SetActive(!mHighwayNightEnabled);

            if(EveningPriceLabel.isActiveAndEnabled)
            {
                EveningPriceLabel.text = mHighwayEveningPrice.ToString();
            }
            if(NightPriceLabel.isActiveAndEnabled)
            {
                NightPriceLabel.text   = mHighwayNightPrice.ToString();
            }
        }
        else if(SeletedLevelSprite.spriteName == "Desert")
        {
            EveningPurchaseWidget.gameObject.SetActive(!mDesertEveningEnabled);
            NightPurchaseWidget.gameObject.SetActive(!mDesertNightEnabled);

            if(EveningPriceLabel.isActiveAndEnabled)
            {
                EveningPriceLabel.text = mDesertEveningPrice.ToString();
            }
            if(NightPriceLabel.isActiveAndEnabled)
            {
                NightPriceLabel.text   = mDesertNightPrice.ToString();
            }
        }
        else if(SeletedLevelSprite.spriteName == "City")
        {
            EveningPurchaseWidget.gameObject.SetActive(!mCityEveningEnabled);
            NightPurchaseWidget.gameObject.SetActive(!mCityNightEnabled);

            if(EveningPriceLabel.isActiveAndEnabled)
            {
                EveningPriceLabel.text = mCityEveningPrice.ToString();
            }
            if(NightPriceLabel.isActiveAndEnabled)
            {
                NightPriceLabel.text   = mCityNightPrice.ToString();
            }
        }
    }

    private void HideNextButton(float duration, float delay, System.Action onComplete = null)
    {
        mNextButtonAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowNextButton(float duration, float delay, System.Action onComplete = null)
    {
        mNextButtonAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }

    private void HideBackButton(float duration, float delay, System.Action onComplete = null)
    {
        mBackButtonAnimEn.Hide(duration, delay, onComplete, null, -1, true);
    }

    private void ShowBackButton(float duration, float delay, System.Action onComplete = null)
    {
        mBackButtonAnimEn.Show(duration, delay, onComplete, null, 1, true);
    }
}
