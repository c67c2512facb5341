/*
 * Relays button events from the race HUD, the pause menu and the game-over screens to the
 * IOManager and GameManager singletons. Driving inputs such as throttle, brake, steering, gear
 * shift, selector and nitro pass straight through and play no sound. Most menu buttons, and the
 * camera button, also play a click through the sound interface that Start looks up once on
 * SoundControllerObject. Every sound call is skipped when that lookup finds nothing or the object
 * is unassigned.
 */
using UnityEngine;

public class UIEventForwarder : MonoBehaviour {

	public UIManager UIManager;
	public Transform SoundControllerObject;
	/// <summary>
	/// Stays null when SoundControllerObject is unassigned or has no matching component;
	/// PlayButtonSound checks for that.
	/// </summary>
	IMenuSoundInterface mSound;
	
	private bool mThrottleButtonPressed;
	private bool mBrakeButtonPressed;
	private bool mHandBrakeButtonPressed;
	private bool mTurnLeftButtonPressed;
	private bool mTurnRightButtonPressed;
	private bool mShiftUpButtonPressed;
	private bool mShiftDownButtonPressed;
	private bool mSelectorButtonPressed;

	// Use this for initialization
	void Start ()
	{
		mThrottleButtonPressed = false;
		mBrakeButtonPressed = false;
		mHandBrakeButtonPressed = false;
		mTurnLeftButtonPressed = false;
		mTurnRightButtonPressed = false;
		mShiftUpButtonPressed = false;
		mShiftDownButtonPressed = false;
		mSelectorButtonPressed = false;
		
		if (SoundControllerObject != null)
		{
			mSound = SoundControllerObject.gameObject.GetComponent<IMenuSoundInterface>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void PlayButtonSound ()
	{
		if (mSound != null)
		{
			mSound.PlayButtonSound();
		}
	}

	/// <summary>
	/// Pauses the race and sets the paused state on GameManager as two separate calls; this button
	/// plays no click.
	/// </summary>
	public void OnPauseButtonClicked()
	{
		DRAVATROSingleManager<GameManager>.Instance.PauseRace(true);
		DRAVATROSingleManager<GameManager>.Instance.SetPausedState(true);
	}

	public void OnChangeCameraClicked()
	{
		DRAVATROSingleManager<IOManager>.Instance.ChangeNextCamera();
		PlayButtonSound ();
	}

	/// <summary>
	/// Each driving press and release pair only relays to IOManager, and this class keeps no held
	/// state of its own for it.
	/// </summary>
	public void OnThrottlePressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnThrottlePressed();
	}

	public void OnThrottleReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnThrottleReleased();
	}

	public void OnBrakePressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnBrakePressed();
	}

	public void OnBrakeReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnBrakeReleased();
	}

	public void OnHandBrakePressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnHandBrakePressed();
	}

	public void OnHandBrakeReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnHandBrakeReleased();
	}

	public void OnTurnLeftPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnTurnLeftPressed();
	}

	public void OnTurnLeftReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnTurnLeftReleased();
	}

	public void OnTurnRightPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnTurnRightPressed();
	}

	public void OnTurnRightReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnTurnRightReleased();
	}

	public void OnShiftUpButtonPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnShiftUpButtonPressed();
	}

	public void OnShiftUpButtonReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnShiftUpButtonReleased();
	}

	public void OnShiftDownButtonPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnShiftDownButtonPressed();
	}

	public void OnShiftDownButtonReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnShiftDownButtonReleased();
	}

	public void OnSelectorButtonPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnSelectorButtonPressed();		
	}

	public void OnSelectorButtonReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnSelectorButtonReleased();
	}

	public void OnNitroButtonPressed()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnNitroButtonPressed();
	}

	public void OnNitroButtonReleased()
	{
		DRAVATROSingleManager<IOManager>.Instance.OnNitroButtonReleased();
	}

	/// <summary>
	/// Closes the pause UI through UIManager before ending the multiplayer game.
	/// </summary>
	public void OnPauseAbandonMultiplayerButtonClicked ()
	{
		PlayButtonSound();
		UIManager.OnPauseResumeButtonCliced();
		DRAVATROSingleManager<GameManager>.Instance.EndMultiplayerGame(true);
	}
	
	public void OnPauseMenuButtonClicked ()
	{
		PlayButtonSound();
		DRAVATROSingleManager<GameManager>.Instance.LoadMainMenu();
	}

	public void OnPauseRestartButtonClicked ()
	{
		PlayButtonSound();
		DRAVATROSingleManager<GameManager>.Instance.ReloadGame ();
	}

	/// <summary>
	/// Dismisses the pause UI first, then asks GameManager to start the race again.
	/// </summary>
	public void OnPauseContinueButtonClicked ()
	{
		PlayButtonSound();
		UIManager.OnPauseResumeButtonCliced();
		DRAVATROSingleManager<GameManager>.Instance.StartRace ();
	}

	public void OnGameOverMainMenuButtonClicked ()
	{
		PlayButtonSound();
		DRAVATROSingleManager<GameManager>.Instance.LoadMainMenu();
	}

	public void OnGameOverRestartButtonClicked ()
	{
		PlayButtonSound();
		DRAVATROSingleManager<GameManager>.Instance.ReloadGame ();
	}

	/// <summary>
	/// Plays no click here; the whole action is left to GameManager.
	/// </summary>
	public void OnGameOverRaceAgainButtonClicked ()
	{
		DRAVATROSingleManager<GameManager>.Instance.OnRaceAgainButtonClicked();
	}
	
	public void OnGameOverWatchVideoButtonClicked ()
	{
		DRAVATROSingleManager<GameManager>.Instance.OnGameOverWatchVideoButtonClicked();
	}

	public void OnGameOverCarrierContinueButtonClicked ()
	{
		PlayButtonSound();
		// Calls the LoadMainMenu overload with true, unlike the plain main-menu buttons.
		DRAVATROSingleManager<GameManager>.Instance.LoadMainMenu(true);
	}

	public void OnShareButtonClicked()
	{
		PlayButtonSound();

		// Shares the localized share and "take a look" texts together with a fixed store link.
		DRAVATROSharing.Share(	DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Share(), 
							DRAVATROSingleManager<LocalizedStringBuilder>.Instance.TakeLookAtThis(), 
							"https://play.google.com/store/apps/details?id=com.sbkgames.RacingLimits");
	}
}
