/*
 * Binds the settings screen's NGUI sliders, toggles and popup lists to events that other code
 * subscribes to. Initialize pushes stored values into the controls. Each UI callback then raises
 * its event: sliders pass UIProgressBar.current's value, popups pass an index into their item
 * list, and toggles pass nothing. The controller popup has one entry per pair of controller modes,
 * and the automatic-throttle toggle picks the odd or even mode of the pair. That mode decides
 * which Controllers preview object is active, and the transmission toggle decides whether manual
 * gear buttons show.
 */
using UnityEngine;
using System;

public class SettingsMenuManager : MonoBehaviour, ISettingsMenuManager
{
	/// <summary>
	/// Resolved from NetworkUtils on each access rather than cached.
	/// </summary>
	private RtmInterface GameServiceInterface
	{
		get
		{
			return NetworkUtils.Rtm;
		}
	}
	
	public Transform SoundController;
    public UISlider SoundFxLevelSlider;
    public UISlider MusicLevelSlider;
    public UISlider ControllerSensitivity;
    public UISprite LanguageSprite;

    public UIToggle AutomaticTransmission;
    public UIToggle AutomaticThrottle;
    public UIToggle ShowBlood;
    public UIToggle ShowFPS;
    public UIToggle LeftSideTraffic;
    public UIToggle MirrorsEnabled;
    public UIToggle FloatingDashboardEnabled;

    public UIPopupList Units;
    public UIPopupList ControllerMode;

    public GameObject[] ManualGearButtons;
    public GameObject[] Controllers;

    private IMenuSoundInterface mSound;
    public event Action<float> OnMusicLevelChangedEvent;
    public event Action<float> OnSoundEffectLevelChangedEvent;
    public event Action OnAutomaticGearEnabledEvent;
    public event Action<int> OnLanguageChangedEvent;
    public event Action OnAutomaticThrottleEnabledEvent;
    public event Action<float> OnSetsitivityChangedEvent;
    public event Action<int> OnControllerChangedEvent;
    public event Action<int> OnUnitsChangedEvent;
    public event Action OnShowBloodEvent;
    public event Action OnShowFPSCounterEvent;
    public event Action OnLeftSideTrafficEvent;
    public event Action OnMirrorsEnabledEvent;
    public event Action OnFloatingDahsboardEnabledEvent;

    private int mControllerPopupIndex;
    private int mUnitsPopupIndex;
    private int mLanguageIndex;
    
    void Start()
    {
        if (SoundController != null)
        {
            mSound = SoundController.GetComponent<IMenuSoundInterface>();
        }
    }

    void PlayButtonSound()
    {
        if (mSound != null)
        {
            mSound.PlayButtonSound();
        }
    }
    public void Initialize(float musicLevel, 
                            float soundEffectLevel, 
                            float sensitivity, 
                            int language, 
                            bool automaticGear, 
                            bool automaticThrottle, 
                            int controllerMode,
                            int units, 
                            bool showBlood, 
                            bool showFPS, 
                            bool leftSideTraffic, 
                            bool mirrorsEnabled,
                            bool floatingDashboard)
    {
        SoundFxLevelSlider.value = soundEffectLevel;
        MusicLevelSlider.value = musicLevel;
        ControllerSensitivity.value = sensitivity;

        AutomaticTransmission.value = automaticGear;
        AutomaticThrottle.value = automaticThrottle;
        ShowBlood.value = showBlood;
        ShowFPS.value = showFPS;
        LeftSideTraffic.value = leftSideTraffic;
        MirrorsEnabled.value = mirrorsEnabled;
        FloatingDashboardEnabled.value = floatingDashboard;

        // units indexes Units.items directly, so it must lie between 0 and the item count minus
        // one.
        Units.value = Units.items[units];

        mLanguageIndex = language;
        LanguageSprite.spriteName = GetLanguageString(mLanguageIndex);
        
        // Runs after the toggles are set because RefreshControllerPreview reads
        // AutomaticThrottle.value.
        UpdateCotrollerModePopUp(controllerMode, automaticThrottle);
        RefreshControllerPreview();
    }

    public void UpdateCotrollerModePopUp(int controllerMode, bool automaticThrottle)
    {
        mControllerPopupIndex = GetControllerModePopUpIndex(controllerMode, automaticThrottle);
        ControllerMode.value = ControllerMode.items[mControllerPopupIndex];
    }

    /// <summary>
    /// Inverse of GetControllerMode: modes 0 and 1 share popup index 0, and modes 2 and 3 share
    /// index 1. With automatic throttle, mode 3 gives (3 - 1) / 2 = 1; without it, mode 2 gives 2 /
    /// 2 = 1.
    /// </summary>
    private int GetControllerModePopUpIndex(int controllerMode, bool automaticThrottle)
    {
        int popupIndex = 0;
        
        if (!automaticThrottle)
        {
            popupIndex = controllerMode / 2;
        }
        else
        {
            popupIndex = (controllerMode - 1) / 2;
        }

        return popupIndex;
    }

    /// <summary>
    /// Even modes mean manual throttle and odd modes mean automatic throttle: index 1 yields mode 2
    /// without automatic throttle and mode 3 with it.
    /// </summary>
    private int GetControllerMode(int popUpIndex, bool automaticThrottle)
    {
        int controllerMode = 0;

        if (!automaticThrottle)
        {
            controllerMode = popUpIndex * 2;
        }
        else
        {
            controllerMode = popUpIndex * 2 + 1;
        }
        
        return controllerMode;
    }
    
    /// <summary>
    /// Returns the sprite name for a language index from 0 to 7, matching the wrap limit in
    /// OnLanguageChanged; any other index yields an empty name.
    /// </summary>
    private string GetLanguageString(int aLanguage)
    {
        if(aLanguage == 0)
        {
            return "english";
        }
        
        if(aLanguage == 1)
        {
            return "turkish";
        }
        
        if(aLanguage == 2)
        {
            return "german";
        }
        
        if(aLanguage == 3)
        {
            return "french";
        }
        
        if(aLanguage == 4)
        {
            return "spanish";
        }
        
        if(aLanguage == 5)
        {
            return "brazil";
        }
        
        if(aLanguage == 6)
        {
            return "portugal";
        }
        
        if(aLanguage == 7)
        {
            return "russian";
        }

        return string.Empty;
    }

    /// <summary>
    /// Array position i previews controller mode i, so only the entry matching the computed mode is
    /// active. A mode past the end of the array leaves none shown.
    /// </summary>
    private void RefreshControllerPreview()
    {
        int enabledController = GetControllerMode(mControllerPopupIndex, AutomaticThrottle.value);
        for (int i = 0; i < Controllers.Length; ++i)
        {
            Controllers[i].SetActive(i == enabledController);
        }

        // Manual gear buttons show only when automatic transmission is off.
        bool automaticGear = AutomaticTransmission.value;
        foreach (var button in ManualGearButtons)
        {
            button.SetActive(!automaticGear);
        }   
    }

    /// <summary>
    /// Reports the popup index, not the controller mode. The preview then derives the mode from
    /// that index and the current throttle toggle.
    /// </summary>
    public void OnControllerTypeChanged()
    {
        if (UIPopupList.current != null)
        {
            string value = UIPopupList.current.value;
            mControllerPopupIndex = UIPopupList.current.items.IndexOf(value);

            if (OnControllerChangedEvent != null)
            {
                OnControllerChangedEvent(mControllerPopupIndex);
            }
            RefreshControllerPreview();
        }
    }

    public void OnMusicLevelChanged()
    {
        if(OnMusicLevelChangedEvent != null)
        {
            // NGUI sets UIProgressBar.current only while a slider is sending its change
            // notification, so this must be called from that callback.
            OnMusicLevelChangedEvent(UIProgressBar.current.value);
        }
    }

    public void OnSoundFXLevelChanged()
    {
        if (OnSoundEffectLevelChangedEvent != null)
        {
            OnSoundEffectLevelChangedEvent(UIProgressBar.current.value);
        }       
    }

    public void OnLanguageChanged()
    {
        // Cycles through the eight languages, wrapping from index 7 back to 0.
        ++mLanguageIndex;

        if (mLanguageIndex > 7)
        {
            mLanguageIndex = 0;
        }

        LanguageSprite.spriteName = GetLanguageString(mLanguageIndex);
        
        if (OnLanguageChangedEvent != null)
        {
            OnLanguageChangedEvent(mLanguageIndex);
        }

        PlayButtonSound();
    }

    public void OnSensitivityChanged()
    {
        if (OnSetsitivityChangedEvent != null)
        {
            OnSetsitivityChangedEvent(UIProgressBar.current.value);
        }        
    }

    public void OnAutomaticGearClicked()
    {
        if (OnAutomaticGearEnabledEvent != null)
        {
            OnAutomaticGearEnabledEvent();
        }

        RefreshControllerPreview();
    }

    /// <summary>
    /// Throttle changes the controller mode while the popup index stays the same, so the controller
    /// event is raised again with the current index.
    /// </summary>
    public void OnAutomaticThrottleClicked()
    {
        if (OnAutomaticThrottleEnabledEvent != null)
        {
            OnAutomaticThrottleEnabledEvent();
        }

        if (OnControllerChangedEvent != null)
        {
            OnControllerChangedEvent(mControllerPopupIndex);
        }

        RefreshControllerPreview();
    }

    /// <summary>
    /// Opens a two-button dialog: Calibrate stores the negated current accelerometer x as the
    /// calibration value, and Reset stores 0. Each button shows a confirmation text, then restores
    /// the instructions after one second. The texts are fetched before the dialog opens so the
    /// callbacks can reuse them.
    /// </summary>
    public void OnCalibrateButtonClicked()
    {
        PlayButtonSound();
        
        string calibrationText = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.CalibrationText();
        string calibratingText = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.CalibrationDone();
        string resettingText = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.ResetDone();

        UIMessageBox messageBox = DRAVATROSingleManager<UIMessageBox>.Instance;

        messageBox.ShowWithTwoButton(DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Calibration(),
                                   calibrationText,
                                   DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Calibrate(),
                                   DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Reset(),
                                   () =>
                                   {
                                        DRAVATROSingletone<PlayerData>.Instance.InputCalibration = -Input.acceleration.x;
                                        messageBox.SetText(calibratingText);
                                        new DelayedInvoke(this, 1.0f, () =>
                                        {
                                            messageBox.SetText(calibrationText);
                                        });
                                   },
                                   () =>
                                   {
                                        DRAVATROSingletone<PlayerData>.Instance.InputCalibration = 0;
                                        messageBox.SetText(resettingText);
                                        new DelayedInvoke(this, 1.0f, () =>
                                        {
                                            messageBox.SetText(calibrationText);
                                        });
                                   },
                                   null, true);

    }

    public void OnSaveLoadButtonClicled()
    {
        PlayButtonSound();

        // After a 0.3 second delay, opens the save/load screen when authenticated and otherwise
        // starts sign-in.
        new DelayedInvoke(this, 0.3f, () => 
        {
            if (GameServiceInterface.IsSaveLoadAuthenticated())
            {
                DRAVATROSingleManager<UISaveLoad>.Instance.Show();
            }
            else
            {
                GameServiceInterface.SignIn(null, false);
            }
        });
    }
    
    public void OnShowBloodClicked()
    {
        if (OnShowBloodEvent != null)
        {
            OnShowBloodEvent();
        }
    }

    public void OnShowFPSCounterClicked()
    {
        if (OnShowFPSCounterEvent != null)
        {
            OnShowFPSCounterEvent();
        }
    }

    public void OnLeftSideTrafficClicked()
    {
        if (OnLeftSideTrafficEvent != null)
        {
            OnLeftSideTrafficEvent();
        }
    }

    public void OnMirrorsEnabledClicked()
    {
        if (OnMirrorsEnabledEvent != null)
        {
            OnMirrorsEnabledEvent();
        }
    }

    public void OnFloatingDahsboardClicked()
    {
        if (OnFloatingDahsboardEnabledEvent != null)
        {
            OnFloatingDahsboardEnabledEvent();
        }
    }

    /// <summary>
    /// Sends the selected item's position in the list, the same kind of index Initialize uses to
    /// select a units item.
    /// </summary>
    public void OnUnitTypeChanged()
    {
        if (UIPopupList.current != null)
        {
            string value = UIPopupList.current.value;
            mUnitsPopupIndex = UIPopupList.current.items.IndexOf(value);

            if (OnUnitsChangedEvent != null)
            {
                OnUnitsChangedEvent(mUnitsPopupIndex);
            }
        }
    }
}
