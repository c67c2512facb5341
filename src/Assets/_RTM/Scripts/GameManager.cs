/*
 * Runs one race scene and is reached elsewhere through
 * DRAVATROSingleManager<GameManager>.Instance. When the scene loads it spawns the player car and,
 * in multiplayer, the opponent car, which it reduces to a network-driven copy. It also seeds the
 * road and traffic random sequences. Start wires the road, vehicle, camera, UI, input and mode
 * managers together, then either runs the countdown or waits in the multiplayer start menu. Each
 * frame Update adjusts quality from the average FPS, shifts the world back once the player passes
 * z 200, adds to the score and ticks the active mode manager. Crashes, timer expiry and
 * multiplayer events lead through BeforeGameOver, which can sell a continue, to GameOver, which
 * computes earnings, stats and high scores, guarded by the mGameOver and
 * mPlayerVehicleCrashedNonInfiniteMode flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Both mode managers must sit on this object: RetreiveDependicies fetches them with GetComponent,
/// and OnRaceStarted and PauseRace call Resume and Pause on both without null checks, whatever the
/// mode.
/// </summary>
[RequireComponent(typeof(CarrierModeManager))]
[RequireComponent(typeof(MultiplayerModeManager))]
public class GameManager : DRAVATROSingleManager<GameManager>, IGameManagerInterface
{
	/// <summary>
	/// eNothing is set while a crash or game-over sequence runs, so Escape does nothing then.
	/// ePaused and eRacing are toggled by SetPausedState. eGameOver is set only from the result
	/// menu's shown callback, and from then on Escape loads the main menu.
	/// </summary>
	public enum EGameState
	{
		eNothing,
		eCountingForStart,
		eRacing,
		ePaused,
		eGameOver
	}
	private EGameState mGameState;
	public GameObject PlayerVehicle;
	public GameObject OpponentVehicle;
	public GameObject PlayCamera;
	public bool AdjustTrafficDensity;
	public int TrafficDensity = 16;
	/// <summary>
	/// Raised from UpdateScore only on frames where the integer multiplier (1, 2 or 4) differs from
	/// the one stored the frame before.
	/// </summary>
	public event Action< int > OnScoreMultiplied; //arg1: new multiplier
	
	/// <summary>
	/// Cycles the stored camera mode through 1, 2, 3, 4 and back to 1: mode 4 becomes 5, which
	/// wraps to 1. The new mode is written back to PlayerData so the next race starts with it.
	/// Nothing happens until RetreiveDependicies has found a CameraController.
	/// </summary>
	public void ChangeCamera()
	{
		if(mCameraControl!=null)
		{
			int cameraMode = DRAVATROSingletone<PlayerData>.Instance.CameraMode;
			
			cameraMode++;
			
			if(cameraMode==5)
				cameraMode = 1;
			
			SetCameraMode(cameraMode);
			
			DRAVATROSingletone<PlayerData>.Instance.CameraMode = cameraMode;
		}
	}
	
	/// <summary>
	/// Reads the timer's Value directly. OnRaceTimerTicked and the crash sequence treat a value of
	/// 0 or less as time being up.
	/// </summary>
	public float RemainingRaceTime { get { return mRemainingRaceTimer.Value; }}
	/// <summary>
	/// Interval minus the current Value. For example, Interval 43200 with Value 43110 gives 90
	/// seconds.
	/// </summary>
	public float RaceTime { get { return mRaceTimer.Interval - mRaceTimer.Value; }}
	
	public int RaceMode { get { return mRaceMode; }}
	
	/// <summary>
	/// The float score is truncated toward zero, so 1234.9 reads as 1234 here, in GameOver and in
	/// the high-score checks.
	/// </summary>
	public int Score { get { return (int)mScore; }}
	
	private CarrierModeManager mCarrierModeManager;
	private MultiplayerModeManager mMultiplayerModeManager;
	
	public int OvertakeCombo { get { return mOvertakeCombo; }}
	
	/// <summary>
	/// Applies a camera mode to the camera, the visible car parts and the HUD. Mode 3 shows
	/// interior parts and hides the exterior and right carrier gauges. Mode 4 shows the player
	/// exterior without carrier gauges. Every other mode shows exterior parts, with the right
	/// carrier gauges only in mode 1. The mode is then also pushed to the vehicle and to the
	/// traffic manager.
	/// </summary>
	private void SetCameraMode(int cameraMode)
	{
		if(mCameraControl!=null)
		{
			mCameraControl.SetCameraMode(cameraMode);
			
			if(cameraMode==3)
			{
				mVehicleControlInterface.SetPartsEnabledState(DRAVATROPartsEnableState.eInteriorParts);
				mUIManager.SetExterriorGaugesActive(false);
				mUIManager.SetRightCarrierGaugesActive(false);
			}
			else if(cameraMode==4)
			{
				mVehicleControlInterface.SetPartsEnabledState(DRAVATROPartsEnableState.ePlayerExterrior);
				mUIManager.SetExterriorGaugesActive(true);
				mUIManager.SetRightCarrierGaugesActive(false);
			}
			else
			{
				mVehicleControlInterface.SetPartsEnabledState(DRAVATROPartsEnableState.eExterriorParts);
				mUIManager.SetExterriorGaugesActive(true);
				
				if(cameraMode==1)
					mUIManager.SetRightCarrierGaugesActive(true);
				else
					mUIManager.SetRightCarrierGaugesActive(false);
			}
			
			mVehicleControlInterface.CameraMode = cameraMode;
			mVehicleManager.SetCameraMode(cameraMode);
			
			// In multiplayer the opponent car's exterior is toggled on only for mode 3, the
			// interior view.
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER && mOpponentVehicleController!=null)
			{
				mOpponentVehicleController.SetMultiplayerExterriorEnabled(cameraMode==3);
			}
		}
	}
	
	private StartTimer mStartTimer;
	
	private CameraController mCameraControl;
	private IVehicleControlInterface mVehicleControlInterface;
	private OpponentVehicleController mOpponentVehicleController;
	private RoadManager mRoadManager;
	private VehicleManager mVehicleManager;
	private UIManager mUIManager;
	private DRAVATROTimer mRemainingRaceTimer;
	private DRAVATROTimer mRaceTimer;
	/// <summary>
	/// Init returns at once when this is true.
	/// </summary>
	private bool mInitiated = false;
	
	private float mScore = 0;
	
	private int mRaceMode = 0;
	
	
	//overtake combo
	private DRAVATROTimer mOvertakeComboTimer;
	/// <summary>
	/// mOvertakeCombo counts overtakes chained before mOvertakeComboTimer ticks back to zero.
	/// mMaxOvertakeCombo keeps the best chain of this race for UpdateStats.
	/// </summary>
	private int mOvertakeCombo;
	private int mMaxOvertakeCombo;
	/// <summary>
	/// Holds the multiplier UpdateScore computed last frame. It is compared against the new integer
	/// value to decide whether OnScoreMultiplied fires.
	/// </summary>
	private float mScoreMultiplier = 1f;
	
	private int mNumOfCrash = 0;
	
	/// <summary>
	/// Frame counter for the FPS-based quality check in Update. Resetting it to -60 after StartRace
	/// and after each crash gives about 70 frames of grace before the first check.
	/// </summary>
	private int mFPSCheckTimer = -60;
	
	/// <summary>
	/// While true, OnApplicationPause does not open the pause menu. It is set before a rewarded
	/// video is shown and cleared again by ContinueGame and Init.
	/// </summary>
	private bool mCancelGamePause = false;
	
	private EGameState mOldGameState;
	
	/// <summary>
	/// Counts continues offered. It starts at 1 and rises after each accepted continue, which
	/// raises the gold price in BeforeGameOver.
	/// </summary>
	private int mGameOverContinueCount = 1;
	
	private PlayerData.CarrierInfo mSelectedCarrierInfo;
	
	/// <summary>
	/// True from a time, carrier or multiplayer crash until its delayed sequence has finished.
	/// OnRaceTimerTicked and OnPeerDisconnected check it so they do not start a second game-over
	/// path in the meantime.
	/// </summary>
	private bool mPlayerVehicleCrashedNonInfiniteMode = false;
	/// <summary>
	/// Limits the infinite-mode extra life to once per race.
	/// </summary>
	private bool mExtraLifeUsed = false;
	/// <summary>
	/// Set by the first GameOver call, so later calls return early. EndMultiplayerGame and
	/// OnOpponentFinished also check it before calling GameOver.
	/// </summary>
	private bool mGameOver = false;
	
	/// <summary>
	/// Leaderboard reporting goes through this accessor in UpdateStats and UpdateHighScores.
	/// </summary>
	RtmInterface GameServiceInterface
	{
		get {return NetworkUtils.Rtm;}
	}
	
	/// <summary>
	/// Subscribing to sceneLoaded here, before Start, lets OnSceneLoaded spawn the vehicles before
	/// Init looks them up. OnDestroy removes the handler.
	/// </summary>
	private void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
	}
	
	/// <summary>
	/// Applies frame rate, time scale and the saved quality level, then runs Init and StartGame.
	/// Outside multiplayer the countdown starts at once. In multiplayer the race is paused and the
	/// start menu is shown, and the race begins only from StartMultiplayerRace once both sides are
	/// ready.
	/// </summary>
	private void Start()
	{
		Application.targetFrameRate = Config.Game.TargetFrameRate;
		Time.timeScale = Config.Game.TimeScale;
		QualitySettings.SetQualityLevel (DRAVATROSingletone<PlayerData>.Instance.LastQualityLevel);

		Init();
		StartGame();

		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {

			Config.Game.GameOverInfo.ResetMultiplayer();
			
			// PauseRace with the default argument sets the time scale to almost zero and disables
			// input, so nothing moves while the start menu is up.
			PauseRace();
			mStartTimer.Hide(0f, 0f);
			mUIManager.MultiplayerStartMenu.SetPlayerNitro(DRAVATROSingletone<GameScenario>.Instance.UseNitro, DRAVATROSingletone<PlayerData>.Instance.Gold >= 1);
			mUIManager.MultiplayerStartMenu.SetPlayerState(false);
			mUIManager.MultiplayerStartMenu.SetOpponentNitro(mOpponentVehicleController.GetNitroLevel() > 0f);
			mUIManager.MultiplayerStartMenu.SetOpponentState(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.IsReady);
			mUIManager.MultiplayerStartMenu.PlayerLabel.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.Name.ToUpper();

			mUIManager.MultiplayerStartMenu.OpponentLabel.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.Name.ToUpper();

			mUIManager.MultiplayerStartMenu.PlayerPerformanceRating.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.VehiclePerformanceIndex.ToString();
			mUIManager.MultiplayerStartMenu.OpponentPerformanceRating.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.VehiclePerformanceIndex.ToString();
			mUIManager.MultiplayerStartMenu.PlayerMultiplayerRaceWins.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.MultiplayerRaceWins.ToString();
			mUIManager.MultiplayerStartMenu.OpponentMultiplayerRaceWins.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.MultiplayerRaceWins.ToString();
			mUIManager.MultiplayerStartMenu.PlayerDriverScore.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.DriverScore.ToString();
			mUIManager.MultiplayerStartMenu.OpponentDriverScore.text = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.DriverScore.ToString();
			mUIManager.MultiplayerStartMenu.PlayerVehicleSprite.spriteName = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.VehicleName;
			mUIManager.MultiplayerStartMenu.OpponentVehicleSprite.spriteName = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.VehicleName;
			mUIManager.MultiplayerStartMenu.PlayerAvatar.mainTexture = NetworkUtils.Rtm.PlayerAvatarTexture;
			
			// With no opponent avatar URL the guest texture is used. Otherwise the texture is
			// loaded asynchronously and is applied only if the load returns a texture, so the slot
			// keeps its previous image on failure.
			if(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.AvatarURL == string.Empty)
			{
				mUIManager.MultiplayerStartMenu.OpponentAvatar.mainTexture = DRAVATROSingleManager<MultiplayerManager>.Instance.AvatarGuestTexture;
			}
			else
			{
				DRAVATROSingleManager<URLLoader>.Instance.LoadTexture(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.AvatarURL,
					(Texture2D texture)=>{
					if(texture != null)
					{
						mUIManager.MultiplayerStartMenu.OpponentAvatar.mainTexture = texture;
					}
				});
			}
			
			
			
			// Four callbacks follow, in order. The first buys nitro for 1 gold and fills it to
			// 100. The second marks the player ready, sends it and tries to start. The third
			// quits. The fourth refreshes the opponent's nitro icon.
			mUIManager.MultiplayerStartMenu.Show(
				()=>{
					DRAVATROSingletone<PlayerData>.Instance.Gold -= 1;
					mVehicleControlInterface.SetNitroLevel(100f);
					mUIManager.MultiplayerStartMenu.SetPlayerNitro(true, false);
				},
				()=>{
					mUIManager.MultiplayerStartMenu.SetPlayerState(true);
					DRAVATROSingleManager<MultiplayerManager>.Instance.SendReady();
					StartMultiplayerRace();
				},
				(bool quitTimeOut)=>{
					// A quit caused by timeout leaves the room as cancelled with no penalty. A
					// manual quit leaves the room with the penalty flag set, which GameOver turns
					// into -500 money.
					EndMultiplayerGame(true, !quitTimeOut, quitTimeOut);
				},
				()=>{
					mUIManager.MultiplayerStartMenu.SetOpponentNitro(mOpponentVehicleController.GetNitroLevel() > 0f);
				}
			);
			
			// The ready, finished and race-again handlers unsubscribe themselves after their first
			// call. OnDestroy removes all five.
			DRAVATROSingleManager<MultiplayerManager>.Instance.OnPeerDisconntectedEvent += OnPeerDisconnected;
			DRAVATROSingleManager<MultiplayerManager>.Instance.OnLoadGameEvent += ReloadGame;
			DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentReadyEvent += OnOpponentReadyToRace;
			DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentFinishedEvent += OnOpponentFinished;
			DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentRaceAgainEvent += OnOppenentRaceAgain;
			
			mUIManager.mGameOverManager.SetOpponentStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.InRace());
			mUIManager.mGameOverManager.SetPlayerStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.InRace());
			
			mMultiplayerModeManager.OnCompletedEvent += OnMultiplayerGameFinish;
			// This runs after Init, so mOpponentVehicleController, created in OnSceneLoaded, is
			// already set when it is passed in.
			mMultiplayerModeManager.Init (mUIManager.CarrierMultiGauge, 
				mRemainingRaceTimer, mVehicleControlInterface, mOpponentVehicleController);

		} else {
			StartRace();
		}
		
	}
	
	/// <summary>
	/// Per-frame work, in order: a mobile quality check, world shifting, the last-seconds HUD,
	/// scoring, the mode tick, camera follow data, the floating dashboard, the traffic density
	/// override and Escape handling.
	/// </summary>
	private void Update()
	{
		if(Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On Android and iOS the quality level is re-evaluated every 11 frames, since the
			// counter runs from 0 and fires when it passes 10.
			mFPSCheckTimer++;
			if(mFPSCheckTimer>10)
			{
				float avgFPS = DRAVATROSingletone<SBKFPS>.Instance.GetAverageFPS();
				// Switching up above 57.9 FPS and down below 52.9 FPS leaves a gap, so an average
				// around 55 keeps the current level instead of flipping back and forth. Each
				// change is saved to PlayerData.LastQualityLevel, which Start applies next race.
				if(avgFPS>58.0f-0.1f && QualitySettings.GetQualityLevel()==0)
				{
					DRAVATROSingletone<PlayerData>.Instance.LastQualityLevel = 1;
					QualitySettings.SetQualityLevel(1);
				}
				else if(avgFPS<53.0f-0.1f && QualitySettings.GetQualityLevel()==1)
				{
					DRAVATROSingletone<PlayerData>.Instance.LastQualityLevel = 0;
					QualitySettings.SetQualityLevel(0);
				}
				
				mFPSCheckTimer = 0;
			}
		}
		
		//update road positions and shifting
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eMULTIPLAYER)
		{
			// Once the player passes z 200, roads, traffic, the player transform, skid marks and
			// the camera all move by -400 together. The player therefore lands near z -200 and
			// world coordinates stay within a few hundred units. Multiplayer skips this shift.
			if(PlayerVehicle.transform.position.z>200f)
			{
				float shiftDelta = -400f;
				mRoadManager.ShiftRoads(shiftDelta);
				mVehicleManager.ShiftVehicles(shiftDelta);
				mVehicleControlInterface.SetDeltaTransform(new Vector3(0.0f, 0.0f, shiftDelta));
				DRAVATROSingleManager<SkidmarkManager>.Instance.ShiftSkidMarks(shiftDelta);
				mCameraControl.Shift(shiftDelta);
			}	
		}
		
		
		// The UI receives a 10-second threshold together with the remaining time.
		mUIManager.HandleLastSecond(10.0f, RemainingRaceTime);

		//score system
		UpdateScore();

		// Carrier and multiplayer modes hand per-frame logic to their managers. Infinite mode
		// instead changes traffic density within each 5000 m stretch. For example, 9320 m gives
		// 9320 % 5000 = 4320, inside the 4300-4330 window, so density becomes 18. Between 4960 and
		// 4999 m it drops to 13.
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER) {
			mCarrierModeManager.Tick ();
		} else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
			mMultiplayerModeManager.Tick ();
		} else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eINFINITE)
		{
			float distance = mVehicleControlInterface.GetDistanceMeters();
			float val = distance % 5000f;
			
			if(val>4300f && val<4330f)
			{
				DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 18f;
			}
			else if(val>4960f && val<4999f)
			{
				DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 13f;
			}
		}
		
		//CameraController setup
		mCameraControl.SetCameraFollowData(mVehicleControlInterface.GetCameraFollowData());
		
		// The raw acceleration goes to one gauge. A second gauge gets x and y halved and z fixed
		// at 1.
		if(DRAVATROSingletone<PlayerData>.Instance.FloatingDashboardEnabled)
		{
			Vector3 acc = mVehicleControlInterface.GetAcceleration();
			mUIManager.SetAcceleration(acc);
			acc = new Vector3(acc.x / 2f, acc.y / 2f, 1.0f);
			mUIManager.SetAcceleration2(acc);
		}
		
		// Runs after the infinite-mode schedule above, so when set it wins on every frame.
		if(AdjustTrafficDensity)
		{
			DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = TrafficDensity;
		}
		
		mOldGameState = mGameState;
		
		// Escape is routed to the topmost active element: the nitro offer, then the extra-life
		// menu, then the continue menu. Only then does the game state choose between pausing,
		// resuming through the countdown, or leaving to the main menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(mUIManager.IsBuyNitroActive())
			{
				mUIManager.HideBuyNitroMenu(null);
			}
			else if(mUIManager.IsExtraLifeActive())
			{
				mUIManager.RejectExtraLifeMenu();
			}
			else if(mUIManager.IsGameOverContinueActive())
			{
				mUIManager.RejectOverContinueMenu();
			}
			else if(mGameState==EGameState.eRacing)
			{
				OnApplicationPause();
			}
			else if(mGameState==EGameState.ePaused)
			{
				mUIManager.PlayButtonSound();
				mUIManager.OnPauseResumeButtonCliced();
				DRAVATROSingleManager<GameManager>.Instance.StartRace();
			}
			else if(mGameState==EGameState.eGameOver)
			{
				mUIManager.PlayButtonSound();
				LoadMainMenu();
			}
			
		}
	}

	/// <summary>
	/// Adds speed-based points each frame. The multiplier doubles for oncoming-lane driving and for
	/// high speed, giving 1, 2 or 4. The per-frame delta factor multiplies by 2.5 and 2.0, giving
	/// 1, 2, 2.5 or 5.
	/// </summary>
	private void UpdateScore()
	{
		int scoreMultiplier = 1;
		float scoreMultiplierDelta = 1;
		
		float acceleration = 4.0e-6f;
		
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eINFINITE)
		{
			acceleration = 2.6e-6f;
		}
		float reverseLineSeconds = mVehicleControlInterface.GetInstantReverseLineSeconds();

		float speed = mVehicleControlInterface.GetSpeed();
		
		if(reverseLineSeconds>0.01f)
		{
			scoreMultiplier *=2;
			scoreMultiplierDelta *= 2.5f;
		}
		
		if(speed>Config.Game.HighSpeedThrehsold)
		{
			scoreMultiplier*=2;
			scoreMultiplierDelta *=2.0f;
		}

		// OnScoreMultiplied compares the integer value with the stored float, so it fires on each
		// change between 1, 2 and 4.
		if(scoreMultiplier!=mScoreMultiplier && OnScoreMultiplied!=null)
		{
			OnScoreMultiplied(scoreMultiplier);
		}
		
		mScoreMultiplier = scoreMultiplier;
		
		
		// Points come only above 70. The speed is raised by 40, then cubed and scaled. At speed
		// 100: 140³ = 2,744,000, times 4e-6 gives about 10.98 points per second, or 54.9 with both
		// bonuses (delta 5). Infinite mode's 2.6e-6 gives about 7.13 per second.
		if(speed>70.0f)
		{
			speed += 40;
			float deltaScore = speed * speed * speed * scoreMultiplierDelta * acceleration;
			mScore+=deltaScore*Time.deltaTime;
		}

		// A point-based carrier stage caps the score at the stage's Count, so it can reach the
		// target but never exceed it.
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER) {
			if(mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
			{
				mScore = Mathf.Clamp(mScore, 0, mSelectedCarrierInfo.Count);
			}
		}
		
		
	}
	
	/// <summary>
	/// Maps the three night scene names to their base level names and uses other scene names
	/// unchanged. It then spawns vehicles and seeds the three ObviousRandom sequences before Start
	/// and Init run.
	/// </summary>
	private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		if (scene.name == "CityNight") {
			DRAVATROSingletone<GameScenario>.Instance.Level="City";
		} else if (scene.name == "HighwayNight") {
			DRAVATROSingletone<GameScenario>.Instance.Level="Highway";
		} else if (scene.name == "DesertNight") {
			DRAVATROSingletone<GameScenario>.Instance.Level="Desert";
		} else {
			DRAVATROSingletone<GameScenario>.Instance.Level=scene.name;
		}
		
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eMULTIPLAYER) {
			// A single-player car is placed at the x of lane index 2. All three sequences get the
			// same seed, from Random.Range(0, 22), so the value is 0 to 21.
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.Vehicle, new Vector3 (Config.Game.Lines [2], 0.0f, 0.0f), Vector3.zero);
			//setup obvious random for time sync of simple game
			int randomSeed = UnityEngine.Random.Range (0, 22);
			ObviousRandomRoadSequence.Seed (randomSeed);
			ObviousRandomVehiclePositions.Seed (randomSeed);
			ObviousRandomVehicleID.Seed(randomSeed);
		} else if (Config.Game.Multiplayer.SimulationEnabled) {
			// Simulation mode spawns both cars locally, the player in lane 3 and the opponent in
			// lane 2. It gives them fixed view ids and a local random seed instead of the room's
			// seed.
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.Vehicle, new Vector3 (Config.Game.Lines [3], 0.0f, 0.0f), Vector3.zero);
			DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.OpponentVehicle, new Vector3 (Config.Game.Lines [2], 0.0f, 0.0f), Vector3.zero);
			
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.GetComponent<CarEntity>().IsLocal = true;
			DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.GetComponent<CarEntity>().IsLocal = false;
			
			RtmView playerView = DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.AddComponent<RtmView>();
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.AddComponent<RtmPlayerSync>();
			RtmView opponentView = DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.AddComponent<RtmView>();
			DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.AddComponent<RtmPlayerSync>();
			
			OpponentVehicleSetup(DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle);
			
			playerView.ViewId = 2;
			opponentView.ViewId = 1;
			
			int randomSeed = UnityEngine.Random.Range (0, 22);
			ObviousRandomRoadSequence.Seed (randomSeed);
			ObviousRandomVehiclePositions.Seed (randomSeed);
			ObviousRandomVehicleID.Seed(randomSeed);
		} else {
			//setup obvious random for multiplayer
			List<string> sortedParticipants = NetworkUtils.Rtm.GetSortedParticipantIdList();
			RtmParticipant master = NetworkUtils.Rtm.GetParticipant(sortedParticipants[0]);
			byte playerViewId, opponentViewId;
			playerViewId = 0;
			opponentViewId = 0;

			if(master.IsLocal)
			{
				DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.Vehicle, new Vector3 (Config.Game.Lines [2], 0.0f, 0.0f), Vector3.zero);
				DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.OpponentVehicle, new Vector3 (Config.Game.Lines [3], 0.0f, 0.0f), Vector3.zero);
				playerViewId = 1;
				opponentViewId = 2;
			}
			else{
				DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.Vehicle, new Vector3 (Config.Game.Lines [3], 0.0f, 0.0f), Vector3.zero);
				DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem (DRAVATROSingletone<GameScenario>.Instance.OpponentVehicle, new Vector3 (Config.Game.Lines [2], 0.0f, 0.0f), Vector3.zero);
				playerViewId = 2;
				opponentViewId = 1;
			}
			
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.GetComponent<CarEntity>().IsLocal = true;
			DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.GetComponent<CarEntity>().IsLocal = false;
			
			
			
			RtmView playerView = DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.AddComponent<RtmView>();
			DRAVATROSingleManager<GameManager>.Instance.PlayerVehicle.AddComponent<RtmPlayerSync>();
			RtmView opponentView = DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.AddComponent<RtmView>();
			DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.AddComponent<RtmPlayerSync>();
			
			OpponentVehicleSetup(DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle);
			
			playerView.ViewId = playerViewId;
			opponentView.ViewId = opponentViewId;
			
			// Both peers seed from MultiplayerManager.ObviousRandomSeed rather than a local random
			// value.
			ObviousRandomRoadSequence.Seed (DRAVATROSingleManager<MultiplayerManager>.Instance.ObviousRandomSeed);
			ObviousRandomVehiclePositions.Seed (DRAVATROSingleManager<MultiplayerManager>.Instance.ObviousRandomSeed);
			ObviousRandomVehicleID.Seed(DRAVATROSingleManager<MultiplayerManager>.Instance.ObviousRandomSeed);
				
		}
	}

	/// <summary>
	/// Turns a second copy of the player prefab into the opponent car. The player-only controller
	/// is replaced by an OpponentVehicleController that receives its rotation points, particles,
	/// colliders and horn. Engine, interior and sound components are removed. Plate, colours and
	/// layers are applied, and an arrow marker is attached. The controller is added through the
	/// singleton's OpponentVehicle, which both callers pass in as the argument.
	/// </summary>
	private void OpponentVehicleSetup(GameObject vehcielObject)
	{
		mOpponentVehicleController = DRAVATROSingleManager<GameManager>.Instance.OpponentVehicle.AddComponent<OpponentVehicleController>();
		PlayerVehicleController controller = vehcielObject.GetComponent<PlayerVehicleController>();
		
		if(controller!=null)
		{
			mOpponentVehicleController.LateralRotationPoint = controller.LateralRotationPoint;
			mOpponentVehicleController.LongitudalRotationPoint = controller.LongitudalRotationPoint;
			mOpponentVehicleController.SteeringRotationPoint = controller.SteeringRotationPoint;
			mOpponentVehicleController.RightParticles = controller.RightParticles;
			mOpponentVehicleController.LeftParticles = controller.LeftParticles;
			mOpponentVehicleController.ExplostionTransform = controller.ExplostionTransform;
			mOpponentVehicleController.MainCollider = controller.MainCollider;
			
			mOpponentVehicleController.HornaSound = controller.HornaSound;
			mOpponentVehicleController.HornaSoundVolume = controller.HornaSoundVolume;
			// All parts are enabled before the original controller is removed.
			controller.SetPartsEnabledState(DRAVATROPartsEnableState.eAll);
			
			// Object.Destroy takes effect at the end of the frame, while the sound child objects
			// below use DestroyImmediate and disappear at once.
			GameObject.Destroy(controller);
		}
		
		EngineSimulator engineSimulator = vehcielObject.GetComponent<EngineSimulator>();
		if(engineSimulator!=null)
		{
			GameObject.Destroy(engineSimulator);
		}

		PlayerVehicleSetup vehcileSetup = vehcielObject.GetComponent<PlayerVehicleSetup>();
		if(vehcileSetup!=null)
		{
			mOpponentVehicleController.Plates = vehcileSetup.Plates;
			
			mOpponentVehicleController.RimRenderers = vehcileSetup.RimRenderers;
			mOpponentVehicleController.BodyRenderers = vehcileSetup.BodyRenderers;

			// The plate shows at most 12 characters: a 15-character name keeps its first 12.
			if(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.Name.Length > 12) {
				mOpponentVehicleController.Plate = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.Name.Remove(12);
			} else {
				mOpponentVehicleController.Plate = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.Name;
			}


			mOpponentVehicleController.BodyColor = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.BodyColor;
			mOpponentVehicleController.RimColor = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.RimColor;
			GameObject.Destroy(vehcileSetup);
		}
		
		CarInteriorController carInteriorController = vehcielObject.GetComponent<CarInteriorController>();
		if(carInteriorController!=null)
		{
			GameObject.Destroy(carInteriorController);
		}
		
		
		EngineSound es = vehcielObject.GetComponent<EngineSound>();
		if(es!=null)
		{
			GameObject.Destroy(es);
		}

		// Find is called on the vehicle transform for the "Vehicle/Body/GenericSounds" path.
		Transform genericSoundsTransform = vehcielObject.transform.Find("Vehicle/Body/GenericSounds");
		GameObject.DestroyImmediate(genericSoundsTransform.gameObject);
		
		Transform engineSoundsTransform = vehcielObject.transform.Find("Vehicle/Body/EngineSounds");
		if(engineSoundsTransform!=null)
		{
			GameObject.DestroyImmediate(engineSoundsTransform.gameObject);
		}
		
		
		// Collider children already on layer 0 are remembered first. SetLayerRecursively then
		// moves the whole car to the opponent layer, and the loop below puts those remembered
		// children back on layer 0.
		Transform carTransform = vehcielObject.transform.Find("Vehicle/Body/SteeringRotationPoint/LongitudalRotationPoint/LateralRotationPoint/Colliders");
		List<Transform> enemyLayers = new List<Transform>();
		int enemyLayer = 0;
		
		if(carTransform!=null)
		{
			int childCount = carTransform.childCount;
			for(int i =0;i<childCount;i++)
			{
				Transform childTransform = carTransform.GetChild(i);
				
				if(childTransform.gameObject.layer==enemyLayer)
				{
					enemyLayers.Add(childTransform);
				}
			}
		}
		
		DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively(vehcielObject, Config.Layers.OpponentVehicleLayer);
		
		foreach(Transform transform in enemyLayers)
		{
			DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively(transform.gameObject, enemyLayer);
		}
		
		// The arrow is parented to the main collider and placed at half its scaled height and half
		// its scaled length. A collider of size (2, 1.4, 4.5) at scale 1 puts it at (0, 0.7,
		// 2.25).
		GameObject vehicleArrowObject = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("MultiplayerVehicleArrow", Vector3.zero, Vector3.zero);
		vehicleArrowObject.transform.parent = mOpponentVehicleController.MainCollider.transform;
		vehicleArrowObject.transform.localPosition = new Vector3(0f, mOpponentVehicleController.MainCollider.size.y * mOpponentVehicleController.MainCollider.transform.localScale.y / 2f, mOpponentVehicleController.MainCollider.size.z * mOpponentVehicleController.MainCollider.transform.localScale.z / 2f);
	}
	
	/// <summary>
	/// Removes the multiplayer subscriptions and the sceneLoaded handler in every mode. Start adds
	/// the multiplayer handlers only in multiplayer.
	/// </summary>
	private void OnDestroy()
	{
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnLoadGameEvent -= ReloadGame;
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnPeerDisconntectedEvent -= OnPeerDisconnected;
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentRaceAgainEvent -= OnOppenentRaceAgain;
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentFinishedEvent -= OnOpponentFinished;
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentReadyEvent -= OnOpponentReadyToRace;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
	}
	
	/// <summary>
	/// Opens the pause menu only while time is running normally, since a paused race has a time
	/// scale of 0.00001, and only when no rewarded video is in progress. In multiplayer, pausing is
	/// not possible: it ends the race, leaves the room and applies the quit penalty.
	/// </summary>
	private void OnApplicationPause()
	{
		// If game is not paused, pause it
		if (Time.timeScale > 0.1f && !mCancelGamePause)
		{
			mUIManager.ShowPauseMenu(null);
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
			{
				DRAVATROSingleManager<GameManager>.Instance.EndMultiplayerGame(true, true);
			}else{
				PauseRace();
			}
			
			SetPausedState(true);
		}
	}
	
	/// <summary>
	/// Resolves dependencies, then sets up timers, the carrier stage, UI, traffic, camera, roads,
	/// input, crash and overtake hooks, the nitro level and the mode manager. It must run before
	/// StartGame, which reuses the timers created here.
	/// </summary>
	private void Init()
	{
		if(mInitiated) return;
		
		mGameOver = false;
		
		RetreiveDependicies();

		// The performance simulation result is stored in Config.Game and computed only while that
		// slot is null, so it runs once per session.
		if(Config.Game.PlayerVehiclePerformancedata == null)
		{
			Config.Game.PlayerVehiclePerformancedata = mVehicleControlInterface.PerformanceSimulation(0.01f, 250f);
		}
		
		mVehicleControlInterface.SetAutomaticTransmission(DRAVATROSingletone<PlayerData>.Instance.AutomaticTransmission);
		
		// The remaining-time timer starts at 5 seconds. StartGame widens it to 100 for non-carrier
		// modes, and the carrier manager receives it in carrier mode.
		mRemainingRaceTimer = new DRAVATROTimer(5f, "RemainingRaceTimer", false);
		mRaceTimer = new DRAVATROTimer(9999999.0f, "RaceTimer", false);
		mOvertakeComboTimer = new DRAVATROTimer(Config.Game.ComboOverakeInterval, "OvertakeComboTimer", true);
		mSelectedCarrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.SelectedCarrierStage);
		
		//set init ui values
		if(DRAVATROSingletone<PlayerData>.Instance.Units == 1 && mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eTime)
		{
			// When Units is 1, a time-type stage distance is rounded to a tenth of a mile, using
			// 1.6 km per mile in one direction and 1600 m per mile in the other. 5000 m gives 5 /
			// 1.6 = 3.125, then 31.25, which rounds to 31, giving 3.1 × 1600 = 4960 m.
			float distanceKilometerPoint = mSelectedCarrierInfo.Distance / 1000f; 
			float sampleDistance = distanceKilometerPoint / 1.6f;
			const float mileConstant = 10.0f;
			float result = sampleDistance = Mathf.RoundToInt(sampleDistance *mileConstant);
			mSelectedCarrierInfo.Distance = (int)((result/mileConstant) * 1600.0f);
		}

		mUIManager.Init();
		mUIManager.SetGearboxUIController(mVehicleControlInterface.IsAutomaticTransmission());
		//set control mode
		mUIManager.SetControllerMode(DRAVATROSingletone<PlayerData>.Instance.ControllerMode);
		
		mUIManager.FPSCounterEnabled(DRAVATROSingletone<PlayerData>.Instance.ShowFPS);
		
		mUIManager.SetGaugeMaxRPM(mVehicleControlInterface.GetMaxRPM(), mVehicleControlInterface.GetRedLineRPM(), mVehicleControlInterface.GetGaugeMaxRPM());
		
		mVehicleManager.Init(PlayerVehicle.transform, mVehicleControlInterface, mOpponentVehicleController);
		
		mCameraControl.Init(	mVehicleControlInterface.GetTopCamTransform(),
								mVehicleControlInterface.GetDriverTransform(),
								mVehicleControlInterface.GetHoodTransform(),
								mVehicleControlInterface.GetBackTransform(), mVehicleControlInterface);
		
		// These handlers are attached before mRoadManager.Init, so the vehicle manager also sees
		// any road created during Init.
		mRoadManager.OnRoadCreatedEvent += mVehicleManager.OnRoadCreated;
		mRoadManager.OnRoadWillDeleteEvent += mVehicleManager.OnRoadWillDelete;

		mRoadManager.Init(DRAVATROSingletone<GameScenario>.Instance.Level, PlayerVehicle.transform);
		
		DRAVATROSingleManager<IOManager>.Instance.Init(this, mVehicleControlInterface,
			DRAVATROSingletone<PlayerData>.Instance.ControllerSensitivity, DRAVATROSingletone<PlayerData>.Instance.ControllerMode);
		
		mVehicleControlInterface.OnCrashEvent += OnPlayerVehicleCrashed;
		
		//init nitro	
		mVehicleControlInterface.SetNitroLevel(DRAVATROSingletone<GameScenario>.Instance.UseNitro ? 100 : 0);
		
		//carrier mode specific properties
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
		{	
			// The carrier manager gets the same remaining-time timer the HUD reads, and
			// OnCarrierModeCompleted ends the race when its event fires.
			mCarrierModeManager.OnCompletedEvent += OnCarrierModeCompleted;
			mCarrierModeManager.Init(mUIManager.CarrierMultiGauge, mSelectedCarrierInfo, mRemainingRaceTimer,
				mVehicleControlInterface, this);
		}

		// Free mode has no overtake scoring and does not run the achievement manager.
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType!=GameScenario.EModeType.eFREE)
		{
			mVehicleControlInterface.OnOverTakeEvent += OnOvertake;
			DRAVATROSingleManager<DRAVATROAchievementManager>.Instance.Run(this, mVehicleControlInterface);
		}
		
		mUIManager.HideBuyNitroMenu(0f, 0f, null);
		mNumOfCrash = 0;
		
		mCancelGamePause = false;
		
		// A rewarded video is requested now if none is ready, so one may be available for the
		// continue and game-over menus.
		if(!DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable())
			DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.LoadVideo();
	}
	
	/// <summary>
	/// Applies the saved camera mode and sets the timer lengths. It depends on Init having created
	/// the timers.
	/// </summary>
	public void StartGame()
	{
		LoadInterstitialAds();
		
		SetCameraMode(DRAVATROSingletone<PlayerData>.Instance.CameraMode);
		
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eTIME ||
			DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eINFINITE ||
			DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eFREE ||
		   DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eMULTIPLAYER)
		{
			// Carrier mode is left out here, so its remaining-time length comes from Init and the
			// carrier manager.
			mRemainingRaceTimer.Interval = 100f;
		}
		
		// The race timer gets 12 hours (43200 s), and RaceTime is measured against that.
		mRaceTimer.Interval = 12.0f * 60.0f * 60.0f;
	}
	
	private void LoadInterstitialAds()
	{
		if(!DRAVATROSingletone<PlayerData>.Instance.AdsEnabled)
			return;
		
		DRAVATROSingleManager<DRAVATROInterstitialAdManager>.Instance.LoadInterstitial();
	}
	
	private void ShowInterstitialAds()
	{
		if(!DRAVATROSingletone<PlayerData>.Instance.AdsEnabled)
			return;
		
		DRAVATROSingleManager<DRAVATROInterstitialAdManager>.Instance.ShowInterstitial();
	}
	
	
	/// <summary>
	/// Resumes after a crash or a bought continue. Traffic near the player is cleared first, the
	/// combo is reset and the cracked-screen overlay is hidden. A reset continue goes straight to
	/// racing without a countdown; a non-reset continue runs the countdown through StartRace.
	/// </summary>
	public void ContinueGame(bool resetVehicle = true)
	{	
		mCancelGamePause = false;
		Vector3 resetPosition = new Vector3(Config.Game.Lines[2], PlayerVehicle.transform.position.y, PlayerVehicle.transform.position.z);
		List<int> lanesToBankCheck = null;
		// With a reset, the car is moved to lane 2 at its current height and depth. Traffic is
		// cleared in lanes 1-3 on two-way roads or 2-3 otherwise, and the vehicle is
		// reinitialised.
		if(resetVehicle)
		{
			if(DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY)
			{
				lanesToBankCheck = new List<int>(new int[] {1,2,3});
			}
			else
			{
				lanesToBankCheck = new List<int>(new int[] {2,3});
			}
			
			mVehicleManager.DeleteVehicles(resetPosition, lanesToBankCheck, 25, 15);
			
			PlayerVehicle.transform.position = resetPosition;
			mVehicleControlInterface.InitVehicle(true);
		}
		else
		{
			// Without a reset, the lanes to clear depend on the car's x position. Right of lane 2
			// by more than 0.5 gives {2,3}. Left of lane 1 by more than 0.5 gives {0,1}. Within
			// 0.5 of lane 2 gives {1,2,3}, within 0.5 of lane 1 gives {0,1,2}, and anything
			// between gives {1,2}.
			if(PlayerVehicle.transform.position.x > Config.Game.Lines[2] + 0.5f)
			{
				lanesToBankCheck = new List<int>(new int[] {2,3});
			}
			else if(PlayerVehicle.transform.position.x < Config.Game.Lines[1] - 0.5f)
			{
				lanesToBankCheck = new List<int>(new int[] {0,1});
			}
			else
			{
				if(PlayerVehicle.transform.position.x < Config.Game.Lines[2] + 0.5f && 
					PlayerVehicle.transform.position.x > Config.Game.Lines[2] - 0.5f)
				{
					lanesToBankCheck = new List<int>(new int[] {1,2,3});
				}
				else if(PlayerVehicle.transform.position.x > Config.Game.Lines[1] - 0.5f && 
					PlayerVehicle.transform.position.x < Config.Game.Lines[1] + 0.5f)
				{
					lanesToBankCheck = new List<int>(new int[] {0,1,2});
				}
				else
				{
					lanesToBankCheck = new List<int>(new int[] {1,2});
				}
			}
			
			// The centre point is still the lane-2 reset position at the car's z, but the car is
			// not moved, and this call passes 100 instead of 25.
			mVehicleManager.DeleteVehicles(resetPosition, lanesToBankCheck, 100, 15);
		}

		mOvertakeCombo = 0;
		mOvertakeComboTimer.Reset();
		
		mUIManager.HideBackGround(null);
		mUIManager.HideCrackedScreen(1.5f, 0f, null);
		
		
		SetCameraMode(DRAVATROSingletone<PlayerData>.Instance.CameraMode);
		
		if(resetVehicle)
			OnRaceStarted();
		else
			StartRace();
	}
	

	/// <summary>
	/// Runs only when both players are ready and both are in the room. It is called from the local
	/// ready button and from the opponent-ready event, so whichever of the two arrives second
	/// starts the race. Cars and traffic start at once; OnRaceStarted waits for the start menu's
	/// countdown callback.
	/// </summary>
	private void StartMultiplayerRace()
	{
		if (DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.IsReady && 
				DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.IsReady &&
				DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.InRoom &&
				DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.InRoom) {
			
			Time.timeScale = Config.Game.TimeScale;
			mVehicleControlInterface.InitVehicle(true);
			mVehicleControlInterface.StartRace(false);
			mOpponentVehicleController.StartRace();
			mVehicleManager.SetPausedState(false);
			
			
			mUIManager.MultiplayerStartMenu.SetStartingRaceState(true, () => {
				DRAVATROSingleManager<MultiplayerManager>.Instance.SendStartInfo ();
				OnRaceStarted ();
			});
		}		
	}
	
	/// <summary>
	/// A rematch room is requested only once both sides have asked for a race again. The local
	/// button and the opponent's event each call this.
	/// </summary>
	private void RaceAgainMultiplayer()
	{
		if (DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.RaceAgain && 
				DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.RaceAgain) {
			DRAVATROSingleManager<MultiplayerManager>.Instance.SendRoomSetup();
		} 
	}

	public void OnRaceAgainButtonClicked()
	{
		mUIManager.mGameOverManager.SetPlayerStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.RaceAgain());
		DRAVATROSingleManager<MultiplayerManager>.Instance.SendRaceAgain();
		mUIManager.mGameOverManager.SetRaceAgainState(false);
		
		RaceAgainMultiplayer();
	}
	
	/// <summary>
	/// Starts the countdown, with OnRaceStarted attached to its completion. OnRaceStarted and
	/// PauseTimers remove the handler again, so each countdown fires it once.
	/// </summary>
	public void StartRace()
	{	
		mGameState = EGameState.eCountingForStart;
		
		mStartTimer.OnComplete += OnRaceStarted;
		mStartTimer.Run();
		
		// Outside multiplayer, a player without nitro and with at least 1 gold is offered nitro
		// for 1 gold. The offer closes 0.3 s before the countdown ends.
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType != GameScenario.EModeType.eMULTIPLAYER && 
			!DRAVATROSingletone<GameScenario>.Instance.UseNitro && DRAVATROSingletone<PlayerData>.Instance.Gold >= 1)
		{
			mUIManager.ShowBuyNitroMenu(mStartTimer.Interval - 0.3f,
				()=>{
					DRAVATROSingletone<PlayerData>.Instance.Gold -= 1;
					mVehicleControlInterface.SetNitroLevel(100f);
				},
				null);
		}

		// Gives the FPS check its 60-frame grace period again while the countdown runs.
		mFPSCheckTimer = -60;
	}
	
	/// <summary>
	/// Moves to the racing state: it restores time scale and inputs, shows the HUD, starts or
	/// resumes the timers and mode managers, and sets checkpoints for carrier and multiplayer
	/// races.
	/// </summary>
	private void OnRaceStarted()
	{
		mGameState = EGameState.eRacing;

		
		mStartTimer.OnComplete -= OnRaceStarted;
		
		Time.timeScale = Config.Game.TimeScale;
		mVehicleControlInterface.StartRace(true);
		mVehicleManager.SetPausedState(false);
		DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(true);
		
		if(DRAVATROSingletone<PlayerData>.Instance.AutomaticThrottle)
		{
			DRAVATROSingleManager<IOManager>.Instance.OnThrottlePressed();
		}
		
		mUIManager.ShowGamePlayMenu(true, null);

		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME ||
			DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER) {
			// Attaching the tick callback routes expiry of the remaining time to
			// OnRaceTimerTicked. The timers are started only if not already running, so a continue
			// keeps their current values.
			mRemainingRaceTimer.SetTickCallback(OnRaceTimerTicked);
			if (!mRemainingRaceTimer.IsRunning)
				mRemainingRaceTimer.Start (this);
		} else if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
			mOpponentVehicleController.StartSync();
			mUIManager.MultiplayerStartMenu.Hide ();
		}
		
		if(!mRaceTimer.IsRunning)
				mRaceTimer.Start(this);
		
		mCarrierModeManager.Resume();
		mMultiplayerModeManager.Resume ();
		mUIManager.Reset();

		// Checkpoints are measured from 1.5 units behind the car's current z. Checkpoint stages
		// use their Count and Distance, time stages a single checkpoint at Distance, and
		// multiplayer a finish at RaceDistance ahead.
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER) {
			if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint) {
				mRoadManager.SetCheckPointData (mSelectedCarrierInfo.Count, mSelectedCarrierInfo.Distance, PlayerVehicle.transform.position.z - 1.5f);
			} else if (mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.eTime) {
				mRoadManager.SetCheckPointData (1, mSelectedCarrierInfo.Distance, PlayerVehicle.transform.position.z - 1.5f);
			}
		} else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
			float blockDistance = PlayerVehicle.transform.position.z - 1.5f + Config.Game.Multiplayer.RaceDistance;
			mRoadManager.PlaceCheckPoint(blockDistance);
		}
	}
	
	public void SetPausedState(bool paused)
	{
		if(paused)
			mGameState = EGameState.ePaused;
		else
			mGameState = EGameState.eRacing;
	}

	/// <summary>
	/// There are two kinds of pause. A multiplayer-mode pause stops only the countdown, clears lane
	/// 2 and resets the car there, leaving time running. Any other pause drops the time scale to
	/// 0.00001 and pauses traffic, both cars, both mode managers and the timers. Both kinds disable
	/// input and release the automatic throttle.
	/// </summary>
	public void PauseRace(bool multiplayerModePause = false)
	{
		if(multiplayerModePause && DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
			if(mStartTimer != null)
			{
				mStartTimer.Stop();
				mStartTimer.OnComplete -= OnRaceStarted;
			}

			Vector3 resetPosition = new Vector3(Config.Game.Lines[2], PlayerVehicle.transform.position.y, PlayerVehicle.transform.position.z);
			List<int> lanesToBankCheck = null;
			lanesToBankCheck = new List<int>(new int[] {2});
		
			mVehicleManager.DeleteVehicles(resetPosition, lanesToBankCheck, 15, 10);
			
			PlayerVehicle.transform.position = resetPosition;
		
			mVehicleControlInterface.PauseRace(multiplayerModePause);
			mVehicleControlInterface.ResetVehicle(true);

		} else {
			// The time scale is set to a tiny positive value, not 0. OnApplicationPause treats
			// anything at or below 0.1 as already paused.
			Time.timeScale = 0.00001f;
			if(mVehicleManager != null)
			{
				mVehicleManager.SetPausedState(true);
			}
			
			mVehicleControlInterface.PauseRace(false);
			if(mOpponentVehicleController != null)
			{
				mOpponentVehicleController.PauseRace();
			}
			
			mCarrierModeManager.Pause();
			mMultiplayerModeManager.Pause ();	
			
			PauseTimers();
		}

		//carinputs
		DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(false);
		
		// With automatic throttle on, OnRaceStarted presses the throttle, so it is released here
		// to match.
		if(DRAVATROSingletone<PlayerData>.Instance.AutomaticThrottle)
		{
			DRAVATROSingleManager<IOManager>.Instance.OnThrottleReleased();
		}
	
	}

	/// <summary>
	/// Pauses the running timers and stops the countdown, removing its OnRaceStarted handler so a
	/// stopped countdown cannot start the race later.
	/// </summary>
	private void PauseTimers() {
		if(mRemainingRaceTimer!=null)
		{
			if(mRemainingRaceTimer.IsRunning)
				mRemainingRaceTimer.Pause();
		}
		
		if(mRaceTimer!=null)
		{
			if(mRaceTimer.IsRunning)
				mRaceTimer.Pause();
		}
		
		if(mStartTimer!=null)
		{
			mStartTimer.Stop();
			mStartTimer.OnComplete -= OnRaceStarted;
		}
	}
	
	/// <summary>
	/// Clears UseNitro before reloading, so the reloaded race starts with nitro only if it is
	/// bought again.
	/// </summary>
	public void ReloadGame()
	{
		DRAVATROSingletone<GameScenario>.Instance.UseNitro = false;
		
		DRAVATROSingleManager<GameLoader>.Instance.LoadGame( mUIManager.LoadingScene.LoadingAction  );
	}
	
	public void LoadMainMenu()
	{
		LoadMainMenu(false);
	}

	/// <summary>
	/// Leaves the multiplayer room before loading the menu. The flag is passed to the loader to
	/// choose the carrier menu.
	/// </summary>
	public void LoadMainMenu(bool aLoadCarrierMenu)
	{
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eMULTIPLAYER) {
			DRAVATROSingleManager<MultiplayerManager>.Instance.LeaveRoom();
		}

		DRAVATROSingleManager<GameLoader>.Instance.LoadMenu (mUIManager.LoadingScene.LoadingAction, aLoadCarrierMenu);
	}
	
	/// <summary>
	/// Fires once, then unsubscribes. It turns off the start menu's free-quit state and tries to
	/// start; the start happens only if the local player is also ready.
	/// </summary>
	void OnOpponentReadyToRace()
	{
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentReadyEvent -= OnOpponentReadyToRace;
		mUIManager.MultiplayerStartMenu.SetOpponentState(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.IsReady);
		mUIManager.MultiplayerStartMenu.SetFreeQuitState(false);
		StartMultiplayerRace();
	}
	
	void OnOppenentRaceAgain()
	{
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentRaceAgainEvent -= OnOppenentRaceAgain;
		mUIManager.mGameOverManager.SetOpponentStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.RaceAgain());

		RaceAgainMultiplayer();
	}

	/// <summary>
	/// Fires once. It ends the race only when the local player's FinishTime is still exactly 99999
	/// and GameOver has not run yet.
	/// </summary>
	void OnOpponentFinished() {
		DRAVATROSingleManager<MultiplayerManager>.Instance.OnOppenentFinishedEvent -= OnOpponentFinished;
		if(DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.FinishTime == 99999f && !mGameOver)
		{
			mUIManager.HideGamePlayMenu(true, null);
			DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(false);
			GameOver();
		}
	}
	
	/// <summary>
	/// Marks the opponent as gone and disables the rematch. The race is ended only if the
	/// opponent's FinishTime is exactly 99999 and no crash sequence is running; that sequence
	/// itself checks whether the opponent is still in the room.
	/// </summary>
	void OnPeerDisconnected() {
		mUIManager.mGameOverManager.SetRaceAgainState(false);
		mUIManager.mGameOverManager.SetOpponentStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LeftRace());
		if(DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.FinishTime == 99999f && !mPlayerVehicleCrashedNonInfiniteMode)
		{
			EndMultiplayerGame(false);
		}
	}
	
	
	/// <summary>
	/// Crashes without the gameOver flag only reset the FPS grace period. Time, carrier and
	/// multiplayer crashes play a camera effect, wait 0.8 s, fade in the background, wait 0.2 s
	/// more, then decide. Free mode always continues. Any other mode uses the extra life once, if
	/// owned, and otherwise goes to BeforeGameOver.
	/// </summary>
	private void OnPlayerVehicleCrashed(Vector3 impact, List<Config.CollisionInfo> collInfos, bool gameOver)
	{	
		mFPSCheckTimer = -60;
		if(gameOver)
		{
			mGameState = EGameState.eNothing;
			
			mNumOfCrash++;
			
			mUIManager.ShowCrackedScreen(DRAVATROSingletone<PlayerData>.Instance.ShowBlood, null);
			
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME ||  
				DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER ||
			DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
			{
				// The flag stays set until the end of the delayed chain below, so
				// OnRaceTimerTicked cannot start another game over while the crash plays out.
				mPlayerVehicleCrashedNonInfiniteMode = true;
				mCameraControl.GameOver(mVehicleControlInterface.GetSpeedMs(), 4f, null);
				
				new DelayedInvoke(this, 0.8f,
					()=>{
					
					mUIManager.ShowBackGround(0.5f, 0.0f,
						()=>{
						
						new DelayedInvoke(this, 0.2f,
							()=>{
							
							// Multiplayer ends the race if the opponent has left, and otherwise
							// continues with a reset. Time and carrier races go to the continue
							// offer with a forced reset only if the time has already run out.
							if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
								if(!DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.InRoom) {
									EndMultiplayerGame(false);
								} else {
									ContinueGame(true);
								}
							}
							else if(RemainingRaceTime<=0f)
							{
								mUIManager.HideCrackedScreen(1.5f, 0f, null);
								BeforeGameOver(true);
							}
							else
							{
								ContinueGame(true);
							}
							mPlayerVehicleCrashedNonInfiniteMode = false;
						});
						});


				});
			}
			else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eFREE)
			{
				mCameraControl.GameOver(mVehicleControlInterface.GetSpeedMs(), 4f, null);
				
				new DelayedInvoke(this, 0.8f,
					()=>{
					
					mUIManager.ShowBackGround(0.5f, 0.0f,
						()=>{
						
						new DelayedInvoke(this, 0.2f,
							()=>{
							
							ContinueGame(true);

							
						});
						});
					
					
				});
			}
			else
			{
				if(DRAVATROSingletone<PlayerData>.Instance.ExtraLife && !mExtraLifeUsed)
				{
					HandleExtraLife();
					mExtraLifeUsed = true;
				}
				else
				{
					BeforeGameOver();
				}
			}	
		}
	}

	/// <summary>
	/// Starting a chain starts the combo timer with a tick callback that sets the combo to 0. Each
	/// further overtake before that tick resets the timer and adds 1. Every overtake adds combo ×
	/// 100 points, so the third in a chain adds 300.
	/// </summary>
	private void OnOvertake(bool isRight)
	{
		if(!mOvertakeComboTimer.IsRunning)
		{
			mOvertakeComboTimer.SetTickCallback(()=>{
				mOvertakeCombo=0;
			});
			
			mOvertakeCombo=1;
			mOvertakeComboTimer.Start(this);
		}
		else
		{
			mOvertakeComboTimer.Reset();
			mOvertakeCombo++;
		}
		
		if(mOvertakeCombo>mMaxOvertakeCombo)
			mMaxOvertakeCombo = mOvertakeCombo;
		
		float scoreAdd = mOvertakeCombo * 100;	
		mScore+=scoreAdd;

		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eINFINITE)
		{
			mUIManager.Overtake(isRight ? 1 : -1, scoreAdd.ToString(), mOvertakeCombo, mOvertakeComboTimer);
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME ||
		        DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
		{
			// Time and carrier races add 0.1 s to the remaining time for every overtake. The popup
			// shows the points only for point-based stages and otherwise shows the time added.
			float time = 0.1f;
			
			if(mSelectedCarrierInfo.Type == PlayerData.CarrierInfo.ECarrierInfoType.ePointBased)
			{
				mUIManager.Overtake(isRight ? 1 : -1, scoreAdd.ToString(), mOvertakeCombo, mOvertakeComboTimer);
			}
			else
			{
				mUIManager.Overtake(isRight ? 1 : -1, time.ToString() + "s.", mOvertakeCombo, mOvertakeComboTimer);
			}
			
			mRemainingRaceTimer.Value += time;
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
		{
			// Multiplayer adds nitro instead of time: 1 + (combo − 1) × 0.2. A combo of 3 adds
			// 1.4, and that figure is shown as a percentage.
			float percent = 1.0f + (mOvertakeCombo - 1) * 0.2f;
			mUIManager.Overtake(isRight ? 1 : -1, percent.ToString() + "% NOS", mOvertakeCombo, mOvertakeComboTimer);
			mVehicleControlInterface.SetNitroLevel(mVehicleControlInterface.GetNitroLevel() + percent);
		}
		
		
	}
	
	/// <summary>
	/// Carrier success and failure both end the same way here. GameOver reads
	/// mCarrierModeManager.Completed to tell them apart.
	/// </summary>
	private void OnCarrierModeCompleted(bool obj)
	{
		mUIManager.HideGamePlayMenu(true, null);
		DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(false);
		GameOver();
	}

	/// <summary>
	/// The local finish time, taken from RaceTime, is sent before the race ends.
	/// </summary>
	private void OnMultiplayerGameFinish()
	{
		DRAVATROSingleManager<MultiplayerManager>.Instance.SendFinishInfo (RaceTime);
		EndMultiplayerGame (false);
	}
	
	/// <summary>
	/// With quitRoom, the player is marked as having left, the penalty and cancelled flags are
	/// stored for GameOver, and the room is left. The game-over steps run only if GameOver has not
	/// already run.
	/// </summary>
	public void EndMultiplayerGame(bool quitRoom, bool penalty = false, bool cancelled = false) {
		if(quitRoom)
		{
			mUIManager.mGameOverManager.SetPlayerStatus(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LeftRace());
			mUIManager.mGameOverManager.SetRaceAgainState(false);
			Config.Game.GameOverInfo.QuitPenaltyMultiplayer = penalty;
			Config.Game.GameOverInfo.MultiplayerCancelled = cancelled;
			DRAVATROSingleManager<MultiplayerManager>.Instance.LeaveRoom();
		}
		if(!mGameOver)
		{
			mUIManager.HideGamePlayMenu(true, null);
			DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(false);
			mUIManager.MultiplayerStartMenu.Hide();
			GameOver();
		}
	}
	
	
	/// <summary>
	/// Runs when the remaining-time timer fires. It is skipped during a crash sequence, which
	/// checks RemainingRaceTime itself when it finishes.
	/// </summary>
	private void OnRaceTimerTicked()
	{
		if(!mPlayerVehicleCrashedNonInfiniteMode)
		{
			mGameState = EGameState.eNothing;
			BeforeGameOver();
		}
	}
	
	/// <summary>
	/// After a short camera effect the race is paused and the extra-life menu is shown for 3.5 s.
	/// Accepting continues with a reset and restores the HUD; both other outcomes call GameOver.
	/// </summary>
	private void HandleExtraLife()
	{
		mUIManager.HideGamePlayMenu(true, null);
		mCameraControl.GameOver(mVehicleControlInterface.GetSpeedMs(), 1.2f,
			()=>{
			PauseRace();
			mUIManager.HideCrackedScreen(2f, 0f, null);
			mUIManager.ShowExtraLifeMenu(3.5f, 
				()=>{
					ContinueGame();
					mUIManager.ShowGamePlayMenu(true, null);
					
				},
				()=>{
					GameOver();
				},
				()=>{
					
					GameOver();
				});})
			;
	}
	
	/// <summary>
	/// Offers a paid or video continue, or ends the game. It disables input and hides the HUD
	/// first. forceResetVehicle is passed through to ContinueGame on the time, carrier and
	/// multiplayer path.
	/// </summary>
	public void BeforeGameOver(bool forceResetVehicle = false)
	{	
		mUIManager.HideGamePlayMenu(true, null);
		DRAVATROSingleManager<IOManager>.Instance.SetInputsEnabled(false);

		// The price grows by 2 gold each time: 1, 3, then 5 for continue counts 1, 2 and 3.
		int cost = ((mGameOverContinueCount - 1) * 2) + 1;
		
		// After three continues the game always ends. The first offer is made even when gold is
		// short: dontShowGold is then true and only the video or quitting remains. Later offers
		// need enough gold.
		if(mGameOverContinueCount>3 ||
			(DRAVATROSingletone<PlayerData>.Instance.Gold<cost && mGameOverContinueCount>1))
		{
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME ||
			   DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER ||
				DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
			{
				GameOver();
			}
			else
			{
				mCameraControl.GameOver(mVehicleControlInterface.GetSpeedMs(), 1.2f,
					()=>{
						PauseRace();
						mUIManager.HideCrackedScreen(2f, 0f, null);
						GameOver();
					});				
			}
		}
		else
		{
			bool dontShowGold = (DRAVATROSingletone<PlayerData>.Instance.Gold<cost);
			
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME ||
			   DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER ||
				DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
			{
				// Timed modes pause first. If the remaining time had stopped, buying a continue
				// gives 20 fresh seconds and cancels the carrier bonus.
				PauseRace();
			
				mUIManager.ShowGameOverContinueMenu(3.5f, cost, DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable(),
					dontShowGold,
					()=>{

						if(!mRemainingRaceTimer.IsRunning)
						{
							mRemainingRaceTimer.Interval = 20.0f;
							mCarrierModeManager.CancelBonus();
							mRemainingRaceTimer.Start(this);
						}
						
						if(!mRaceTimer.IsRunning)
							mRaceTimer.Start(this);
						
						DRAVATROSingletone<PlayerData>.Instance.Gold -= cost;
						mGameOverContinueCount ++;
						
						if(forceResetVehicle)
						{
							ContinueGame(true);
						}
						else
						{
							ContinueGame(false);
						}
						
						
						mUIManager.ShowGamePlayMenu(true, null);
					},
	
				()=>{//quit
						GameOver();
					},
				()=>{//video
						// Set before the video so that OnApplicationPause does not open the pause
						// menu while the video is showing. ContinueGame clears it again.
						mCancelGamePause = true;
						DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.ShowVideo(
							(bool wathced)=>{
								if(wathced)
								{
									if(!mRemainingRaceTimer.IsRunning)
									{
										mRemainingRaceTimer.Interval = 20.0f;
										mCarrierModeManager.CancelBonus();
										mRemainingRaceTimer.Start(this);
									}
									
									if(!mRaceTimer.IsRunning)
										mRaceTimer.Start(this);
									
									mGameOverContinueCount ++;
									
									if(forceResetVehicle)
									{
										ContinueGame(true);
									}
									else
									{
										ContinueGame(false);
									}
									
									mUIManager.ShowGamePlayMenu(true, null);
								}
								else
								{
									GameOver();
								}
							});
					}
				,()=>{//shop
						GameOver();
					});				
			}
			else
			{
				// Infinite and free modes play the camera effect before pausing and showing the
				// menu. Their continues always reset the car and add no time.
				mCameraControl.GameOver(mVehicleControlInterface.GetSpeedMs(), 1.2f,
					()=>{
						PauseRace();
						mUIManager.HideCrackedScreen(2f, 0f, null);
						mUIManager.ShowGameOverContinueMenu(3.5f, cost, DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable(),
							dontShowGold,
							()=>{
							
							DRAVATROSingletone<PlayerData>.Instance.Gold -= cost;
							mGameOverContinueCount ++;
							
							ContinueGame(true);
							
						},
						()=>{
							GameOver();
						},
						()=>{
							mCancelGamePause = true;
							DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.ShowVideo(
								(bool wathced)=>{
									if(wathced)
									{
									mGameOverContinueCount ++;
							
									ContinueGame(true);
									}
									else
									{
										GameOver();
									}
								});
						},
						()=>{
							GameOver();
						});
					});
			
			}
		}	
	}
	
	/// <summary>
	/// Ends the race once. It stores the race figures, computes and credits the money, fills the
	/// result text for the mode, updates stats and high scores, and shows the result menu after a
	/// short delay. A repeat call only sets eNothing and returns.
	/// </summary>
	public void GameOver()
	{
		mGameState = EGameState.eNothing;
		
		if(mGameOver)
		{
			return;
		}
		
		mGameOver = true;

		mUIManager.HidePauseMenu(null,false);
		
		PauseTimers();
		// Detaching the crash handler stops a crash after the race has ended from starting another
		// sequence.
		mVehicleControlInterface.OnCrashEvent -= OnPlayerVehicleCrashed;
		Config.Game.GameOverInfo.Reset();
		
		Config.Game.GameOverInfo.DistanceTraveled = mVehicleControlInterface.GetDistanceMeters() / 1000f;
		Config.Game.GameOverInfo.SpeedingSeconds = mVehicleControlInterface.GetTotalHighSpeedSeconds();
		
		Config.Game.GameOverInfo.CloseOvertakes = mVehicleControlInterface.GetTotalOvertake();
		
		Config.Game.GameOverInfo.RaceTime = RaceTime;
		
		// Opposite-lane seconds count only on two-way roads and are 0 otherwise.
		if(DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY)
		{
			Config.Game.GameOverInfo.OppositeLineSeconds = mVehicleControlInterface.GetTotalReverseLineSeconds();
		}
		else
		{
			Config.Game.GameOverInfo.OppositeLineSeconds = 0f;
		}
		
		// Earnings are 75 per km, 5 per speeding second, 10 per overtake and 5 per opposite-lane
		// second, each truncated to an int. For example, 3.2 km, 20 s, 12 overtakes and 0 s give
		// 240 + 100 + 120 + 0 = 460.
		Config.Game.GameOverInfo.MissionCompleted = "--";
		
		
		
		//calculate money earned in race
		Config.Game.GameOverInfo.DistanceTravelledMoney = (int)(Config.Game.GameOverInfo.DistanceTraveled * 75f);
		Config.Game.GameOverInfo.SpeedingMoney = (int)(Config.Game.GameOverInfo.SpeedingSeconds * 5f);
		Config.Game.GameOverInfo.CloseOvertakeMoney = Config.Game.GameOverInfo.CloseOvertakes * 10;
		Config.Game.GameOverInfo.OppositeLineMoney = (int)(Config.Game.GameOverInfo.OppositeLineSeconds * 5f);
		Config.Game.GameOverInfo.MissionCompletedMoney = 0;
		bool win = false;
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER 
			|| DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
		{
			
			// A player who has left loses. If only the opponent has left, the player wins.
			// Otherwise the lower finish time wins, and a tie counts as a win for the local
			// player.
			if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {	
				if(!DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.InRoom) {
					win = false;
				}else if(!DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.InRoom) {
					win = true;
				}else if(DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.FinishTime <= DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.FinishTime) {
					win = true;
				}else {
					win = false;
				}
				
				if(win)
				{
					Config.Game.GameOverInfo.MissionCompleted = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Ok();
					Config.Game.GameOverInfo.MissionCompletedMoney = 1500;
					
				}
				else
				{
					Config.Game.GameOverInfo.MissionCompleted = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.No();
					// A multiplayer loss after a penalised quit makes the mission money -500,
					// which can make the total negative.
					if(Config.Game.GameOverInfo.QuitPenaltyMultiplayer) {
						Config.Game.GameOverInfo.MissionCompletedMoney = -500;
					} else {
						Config.Game.GameOverInfo.MissionCompletedMoney = 0;
					}
				}

			} else if(mCarrierModeManager.Completed)
			{
				Config.Game.GameOverInfo.MissionCompleted = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Ok();
				// Stage money is paid only the first time a stage is completed. Done is set true
				// further down.
				if(!mSelectedCarrierInfo.Done)
				{
					Config.Game.GameOverInfo.MissionCompletedMoney = mSelectedCarrierInfo.Price;
				}
				else
				{
					Config.Game.GameOverInfo.MissionCompletedMoney = 0;
				}
			}
			else
			{
				Config.Game.GameOverInfo.MissionCompleted = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.No();
				Config.Game.GameOverInfo.MissionCompletedMoney = 0;
			}
		}
		
		Config.Game.GameOverInfo.TotalMoney = Config.Game.GameOverInfo.DistanceTravelledMoney +
					Config.Game.GameOverInfo.SpeedingMoney +
					Config.Game.GameOverInfo.CloseOvertakeMoney + 
					Config.Game.GameOverInfo.OppositeLineMoney + 
					Config.Game.GameOverInfo.MissionCompletedMoney;
		
		
		int totalMoney = Config.Game.GameOverInfo.TotalMoney;
		
		// Bonuses apply only to a positive total. Carrier mode gives only +10% for manual
		// transmission. Other modes stack manual +10% with evening +10% or midnight +20%, each
		// step rounded. For example, 460 manual at midnight gives 506, then 607.
		if(totalMoney>0)
		{
			if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
			{
				if(!DRAVATROSingletone<GameScenario>.Instance.AutomaticTransmission)
				{
					Config.Game.GameOverInfo.Bonus1String = "+ 10%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.ManualTransmission();
					Config.Game.GameOverInfo.TotalMoneyBonus1 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoney * 1.1f);
					totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus1;
				}
			}
			else
			{
				if(!DRAVATROSingletone<GameScenario>.Instance.AutomaticTransmission)
				{
					Config.Game.GameOverInfo.Bonus1String = "+ 10%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.ManualTransmission();
					Config.Game.GameOverInfo.TotalMoneyBonus1 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoney * 1.1f);
					totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus1;
					
					if(DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eEVENING)
					{
						Config.Game.GameOverInfo.Bonus2String = "+ 10%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Sunset();
						Config.Game.GameOverInfo.TotalMoneyBonus2 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoneyBonus1 * 1.1f);
						totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus2;
					}
					else if(DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMIDNIGHT)
					{
						Config.Game.GameOverInfo.Bonus2String = "+ 20%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Night();
						Config.Game.GameOverInfo.TotalMoneyBonus2 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoneyBonus1 * 1.2f);
						totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus2;
					}
				}
				else
				{
					if(DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eEVENING)
					{
						Config.Game.GameOverInfo.Bonus1String = "+ 10%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Sunset();
						Config.Game.GameOverInfo.TotalMoneyBonus1 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoney * 1.1f);
						totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus1;
					}
					else if(DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMIDNIGHT)
					{
						Config.Game.GameOverInfo.Bonus1String = "+ 20%   " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Night();
						Config.Game.GameOverInfo.TotalMoneyBonus1 = Mathf.RoundToInt(Config.Game.GameOverInfo.TotalMoney * 1.2f);
						totalMoney = Config.Game.GameOverInfo.TotalMoneyBonus1;
					}
				}
			}
		}
		
		Config.Game.GameOverInfo.Score = Score;
		
		// totalMoney is added to the cash even when negative. The doubler below adds it a second
		// time only when it is positive.
		DRAVATROSingletone<PlayerData>.Instance.Cash +=totalMoney;
		
		Config.Game.GameOverInfo.TotalMoneyEarned = totalMoney;
		
		if(DRAVATROSingletone<PlayerData>.Instance.CashDoubler && totalMoney>0)
		{
			Config.Game.GameOverInfo.CashDoubler = true;
			DRAVATROSingletone<PlayerData>.Instance.Cash +=totalMoney;

			
			Config.Game.GameOverInfo.TotalMoneyEarned +=totalMoney;
		}
		
		// Each mode schedules PauseRace 0.4 s later, after the result text and stats are set.
		// Apart from multiplayer, the menu's shown callback schedules an interstitial after a
		// random 0.2-0.8 s and switches to eGameOver.
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME)
		{
			new DelayedInvoke( this, 0.4f, 
	 			()=>{PauseRace(); });
			
			Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.TimeIsUp();
			UpdateStats();
			mUIManager.ShowGameOverMenu(
				DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable(),
				false,
				()=>
				{
					new DelayedInvoke( this, UnityEngine.Random.Range(0.2f, 0.8f),
						ShowInterstitialAds);
					mGameState = EGameState.eGameOver;
				});
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
		{
			new DelayedInvoke( this, 0.4f,
					()=>{PauseRace(); });
			
			if(mCarrierModeManager.Completed)
			{
				Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Level() + " " +
					mSelectedCarrierInfo.Index.ToString() + " " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Completed();
				mSelectedCarrierInfo.Done = true;
				
				// The next stage is unlocked only when the stage just finished is the player's
				// current one and its Index is below the stage count. GetCarrierInfoByIndex is
				// then asked for Index + 1.
				if(DRAVATROSingletone<PlayerData>.Instance.SelectedCarrierStage == DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage &&
						mSelectedCarrierInfo.Index  < PlayerData.CarrierInfo.GetCarrierInfoList().Count)
				{
					PlayerData.CarrierInfo nextCarrierInfo= PlayerData.CarrierInfo.GetCarrierInfoByIndex(mSelectedCarrierInfo.Index + 1);
					DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage = nextCarrierInfo.Name;
				}
				
				// The bonus gold goes to PlayerData and into TotalGoldEarned, which UpdateStats
				// adds to the totals.
				if(mCarrierModeManager.CompletedWithBonus)
				{
					DRAVATROSingletone<PlayerData>.Instance.Gold += mSelectedCarrierInfo.Bonus;
					Config.Game.GameOverInfo.TotalGoldEarned = mSelectedCarrierInfo.Bonus;
					
					mUIManager.ShowCarrierModeBonusMenu(mSelectedCarrierInfo.Bonus.ToString(), 0.05f, 2.8f);
				}
				
				UpdateStats();
				mUIManager.ShowGameOverMenu(false, true, ()=>{
					new DelayedInvoke( this, UnityEngine.Random.Range(0.2f, 0.8f),
						ShowInterstitialAds);
					mGameState = EGameState.eGameOver;
				});	
			}
			else
			{
				Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.TimeIsUp();
				
				UpdateStats();
				mUIManager.ShowGameOverMenu(false, false, ()=>{
					new DelayedInvoke( this, UnityEngine.Random.Range(0.2f, 0.8f),
						ShowInterstitialAds);
					mGameState = EGameState.eGameOver;});	
			}
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER)
		{
			new DelayedInvoke( this, 0.4f,
					()=>{PauseRace(); });

			// The start menu's opponent avatar texture is reused for the result screen.
			Config.Game.GameOverInfo.isMultiplayerRace = true;
			Config.Game.GameOverInfo.PlayerName = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.Name.ToUpper();
			Config.Game.GameOverInfo.OpponentName = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.Name.ToUpper();
			Config.Game.GameOverInfo.PlayerVehicleName = DRAVATROSingleManager<MultiplayerManager>.Instance.mPlayer.VehicleName;
			Config.Game.GameOverInfo.OpponentVehicleName = DRAVATROSingleManager<MultiplayerManager>.Instance.mOpponent.VehicleName;
			Config.Game.GameOverInfo.PlayerAvatar = NetworkUtils.Rtm.PlayerAvatarTexture;
			Config.Game.GameOverInfo.OpponentAvatar = mUIManager.MultiplayerStartMenu.OpponentAvatar.mainTexture as Texture2D;
			if (win) {
				Config.Game.GameOverInfo.MultiplayerWin = true;
				Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.YouWin ();
			} else if (Config.Game.GameOverInfo.MultiplayerCancelled) {
				Config.Game.GameOverInfo.MultiplayerWin = false;
				Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Cancelled();
			} else {
				Config.Game.GameOverInfo.MultiplayerWin = false;
				Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.YouLost();
			}
			
			UpdateStats();
			
			new DelayedInvoke(this, 0.3f,
				()=>{
					mUIManager.ShowGameOverMenu(false, true, ()=>{mGameState = EGameState.eGameOver;});
				});
			
		}
		else
		{
			Config.Game.GameOverInfo.GameOverType = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Crahsed();
			
			UpdateStats();
			new DelayedInvoke(this, 0.3f,
				()=>{
					// The game-over video offer appears less often as earnings rise.
					// Random.Range(0,100) returns 0-99, so the chances are 39% below 1500, 24%
					// below 3000, 9% below 6000 and never from 6000 up. The offer also needs a
					// video to be ready.
					bool showVideo = false;
					if(Config.Game.GameOverInfo.TotalMoneyEarned<1500)
					{
						if(UnityEngine.Random.Range(0,100) > 60)
						{
							showVideo = DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable();
						}
					}
					else if(Config.Game.GameOverInfo.TotalMoneyEarned<3000)
					{
						if(UnityEngine.Random.Range(0,100) > 75)
						{
							showVideo = DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable();
						}						
					}
					else if(Config.Game.GameOverInfo.TotalMoneyEarned<6000)
					{
						if(UnityEngine.Random.Range(0,100) > 90)
						{
							showVideo = DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.IsVideoAvaliable();
						}
					}
					
					DRAVATROSingletone<DRAVATROUtils>.Instance.Log("Call Show Game Over UI");
					mUIManager.ShowGameOverMenu(
						showVideo
						,false,
						()=>{
							DRAVATROSingletone<DRAVATROUtils>.Instance.Log("Called Show Game Over UI");
							new DelayedInvoke( this, UnityEngine.Random.Range(0.2f, 0.8f),
								ShowInterstitialAds);
							mGameState = EGameState.eGameOver;
						});
				});
		}
		
		// Runs after the result menu has been scheduled, so high scores use this race's final
		// Score.
		UpdateHighScores();
	}
	
	/// <summary>
	/// A watched video doubles the earnings. UpdateStats has already counted the first share, so
	/// the extra cash is added to both Cash and the MoneyEarned stat directly here.
	/// </summary>
	public void OnGameOverWatchVideoButtonClicked()
	{
		mUIManager.HideGameOverWatchVideoButton();
		
		DRAVATROSingleManager<DRAVATRORewardedVideoManager>.Instance.ShowVideo(
			(bool wathced)=>{
				if(wathced)
				{//double score
					DRAVATROSingletone<PlayerData>.Instance.Cash +=Config.Game.GameOverInfo.TotalMoneyEarned;
					DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned+=Config.Game.GameOverInfo.TotalMoneyEarned;
					Config.Game.GameOverInfo.TotalMoneyEarned+=Config.Game.GameOverInfo.TotalMoneyEarned;
					mUIManager.DuplicateGameOverEarnings();
				}
				});
	}

	/// <summary>
	/// Adds this race to the lifetime stats, except in free mode. It recomputes the driver score
	/// from those totals, stores the difference as this race's gain, and reports leaderboard
	/// values.
	/// </summary>
	private void UpdateStats()
	{
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType==GameScenario.EModeType.eFREE)
			return;
		
		if(mMaxOvertakeCombo > DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo)
		{
			DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo = mMaxOvertakeCombo;
		}
		
		float maxReachedSpeed = mVehicleControlInterface.GetMaxReachedSpeed();
		
		if(maxReachedSpeed > DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxSpeed)
		{
			DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxSpeed = maxReachedSpeed;
		}
		
		if(mVehicleControlInterface.GetNitroUsed())
		{
			DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfNitroUsed++;
		}
		
		// These totals read the GameOverInfo filled earlier in GameOver. TotalMoneyEarned already
		// includes the cash doubler at this point.
		DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalRaceTime += Config.Game.GameOverInfo.RaceTime;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled += Config.Game.GameOverInfo.DistanceTraveled;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned += Config.Game.GameOverInfo.TotalMoneyEarned;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.GoldEarned += Config.Game.GameOverInfo.TotalGoldEarned;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalOvertakesTaken += Config.Game.GameOverInfo.CloseOvertakes;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfGamesPlayed++;
		// Kilometres divided by seconds times 3600 gives km/h. For example, 50 km over 1800 s
		// gives 100.
		DRAVATROSingletone<PlayerData>.Instance.GameStat.AverageSpeed =
			DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled  /  DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalRaceTime * 3600f;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.NumberOfCrashes += mNumOfCrash;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.ReverseDirTime += Config.Game.GameOverInfo.OppositeLineSeconds;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.HighSpeedTime += Config.Game.GameOverInfo.SpeedingSeconds;
		
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER && Config.Game.GameOverInfo.MultiplayerWin) {
			DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins = DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins + 1;
			if(DRAVATROSingletone<GameScenario>.Instance.MultiRaceType == GameScenario.EMultiRaceType.eFRIEND) {
				DRAVATROSingletone<PlayerData>.Instance.FriendMultiplayerRaceWins = DRAVATROSingletone<PlayerData>.Instance.FriendMultiplayerRaceWins + 1;
			}
		}
		
		// If the current stage name matches no carrier info, the driver score is computed with
		// stage 0.
		PlayerData.CarrierInfo nextCarrierInfo= PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
		
		int currentCarrierStage = 0;
		
		if(nextCarrierInfo != null)
		{
			currentCarrierStage = nextCarrierInfo.Index;
		}
		
		Config.GameUtils.DrivePoint.DriverPointComponents driverPoint = Config.GameUtils.DrivePoint.CalculateDriverPoint(
			DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled,
			DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalOvertakesTaken,
			DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo,
			DRAVATROSingletone<PlayerData>.Instance.GameStat.ReverseDirTime,
			DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins,
			DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned,
			DRAVATROSingletone<PlayerData>.Instance.GameStat.GoldEarned,
			currentCarrierStage
		);
		
		Config.Game.GameOverInfo.DriverScore = driverPoint.Total;
		// The race's gain is the new total minus the total stored after the previous race, which
		// is then overwritten.
		Config.Game.GameOverInfo.DriverScoreForRace = driverPoint.Total - DRAVATROSingletone<PlayerData>.Instance.GameStat.DriverScore;
		DRAVATROSingletone<PlayerData>.Instance.GameStat.DriverScore = driverPoint.Total;
		
		GameServiceInterface.ReportScore("DRIVER", driverPoint.Total);
		GameServiceInterface.ReportScore("DISTANCE", mVehicleControlInterface.GetDistanceMeters());
		GameServiceInterface.ReportScore("COMBO", mMaxOvertakeCombo);
		if (DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eMULTIPLAYER) {
			GameServiceInterface.ReportScore("MULTIPLAYER", DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins);
		}
		
	}
	
	/// <summary>
	/// Carrier stages keep a per-stage best, but only for completed runs. Time and infinite modes
	/// keep separate bests for one-way and two-way roads and report the score to the matching
	/// leaderboard even when no record is set.
	/// </summary>
	private void UpdateHighScores()
	{
		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER)
		{
			if(mCarrierModeManager.Completed)
			{
				if(Score > mSelectedCarrierInfo.Score)
				{
					mSelectedCarrierInfo.Score = Score;
				}				
			}
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eTIME)
		{
			if(DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY)
			{
				if(Score > DRAVATROSingletone<PlayerData>.Instance.MaxTimeScoreTwoWay)
				{
					DRAVATROSingletone<PlayerData>.Instance.MaxTimeScoreTwoWay = Score;
				}

				GameServiceInterface.ReportScore("TIME_TWO", Score);
			}
			else
			{
				if(Score > DRAVATROSingletone<PlayerData>.Instance.MaxTimeScoreOneWay)
				{
					DRAVATROSingletone<PlayerData>.Instance.MaxTimeScoreOneWay = Score;
				}

				GameServiceInterface.ReportScore("TIME_ONE", Score);
			}
		}
		else if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eINFINITE)
		{
			if(DRAVATROSingletone<GameScenario>.Instance.WayType == GameScenario.EWayType.eTWO_WAY)
			{
				if(Score > DRAVATROSingletone<PlayerData>.Instance.MaxInfiniteScoreTwoWay)
				{
					DRAVATROSingletone<PlayerData>.Instance.MaxInfiniteScoreTwoWay = Score;
				}

				GameServiceInterface.ReportScore("INFINITE_TWO", Score);
			}
			else
			{
				if(Score > DRAVATROSingletone<PlayerData>.Instance.MaxInfiniteScoreOneWay)
				{
					DRAVATROSingletone<PlayerData>.Instance.MaxInfiniteScoreOneWay = Score;
				}

				GameServiceInterface.ReportScore("INFINITE_ONE", Score);
			}
		}
		
	}

	/// <summary>
	/// Fills each missing reference, so repeated calls keep the ones already found. Player car and
	/// camera are looked up by name first and loaded from the item loader if absent.
	/// </summary>
	private void RetreiveDependicies()
	{
		if(mRoadManager == null)
		{
			mRoadManager = (RoadManager)GetComponent<RoadManager>();
		}
		if(mVehicleManager == null)
		{
			mVehicleManager = (VehicleManager)GetComponent<VehicleManager>();
		}
		
		if(mVehicleControlInterface == null)
		{
			if(PlayerVehicle == null)
			{
				PlayerVehicle =  GameObject.Find("PlayerVehicle");
				
				if(PlayerVehicle == null)
				{
					PlayerVehicle = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("PlayerVehicle", Vector3.zero, Vector3.zero);
				}
			}
			
			if(PlayerVehicle != null)
			{
				mVehicleControlInterface = (IVehicleControlInterface)PlayerVehicle.GetComponent<PlayerVehicleController>();
			}
			
			// The vehicle setup is loaded from the scenario's chosen vehicle name. This happens
			// only when the controller reference was null on entry.
			mVehicleControlInterface.VehicleSetup.Load(PlayerData.VehicleInfo.GetVehicleInfoByName(DRAVATROSingletone<GameScenario>.Instance.Vehicle), true);
		}
		
		if(mCameraControl == null)
		{
			if(PlayCamera == null)
			{
				PlayCamera =  GameObject.Find("PlayCamera");
				
				if(PlayCamera == null)
				{
					PlayCamera = DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem("PlayCamera", Vector3.zero, Vector3.zero);
				}
			}
			
			if(PlayCamera != null)
			{
				mCameraControl = PlayCamera.GetComponent<CameraController>();
			}
		}
		
		// The start timer comes from the UI manager and is assigned only when the UI manager
		// itself is looked up.
		if(mUIManager == null)
		{
			mUIManager = (UIManager)GameObject.FindObjectOfType(typeof (UIManager));
			mStartTimer = mUIManager.StartTimer;
		}
		
		if(mCarrierModeManager == null)
		{
			mCarrierModeManager = GetComponent<CarrierModeManager>();
		}

		if(mMultiplayerModeManager == null) {
			mMultiplayerModeManager = GetComponent<MultiplayerModeManager>();
		}
		
		
	}
}
