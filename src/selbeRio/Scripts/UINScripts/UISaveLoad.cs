/*
 * Runs a cloud save/load panel: it compares the local player's date, cash, gold and car count with
 * the copy in the cloud, and lets the player overwrite either one after a confirmation step. Show
 * fills the local labels and animates the panel in. It then asks the game service for the cloud
 * metadata, and the reply decides whether Save/Load become available, an immediate save runs, or
 * the panel closes. The Save and Load buttons only record the chosen operation and swap the main
 * dialog for the confirmation dialog. Continue then runs SaveGame or LoadGame, and Cancel returns
 * to the main dialog. Close animates everything out and then fires the callback that was passed to
 * Show.
 */
using UnityEngine;

public class UISaveLoad : DRAVATROSingleManager<UISaveLoad>
{
    public new static class Config
    {
        public static float MenuTranstitionTime = 0.18f;
        public static float ScenerioInfoShift = 150;
        public static float MenuDelayTime = 0.03f;
        public static float ModeAndLevelDirectSelectionDelay = 0.15f;
    }


    public Transform SoundController;
    /// <summary>
    /// Slides the whole panel between its scene position and a point just above the visible screen.
    /// </summary>
    private PositionAnimatedEnable mRootWidgetAnimEn;
    private FadeAnimatedEnable mFilterSpriteAnimEn;
    private FadeAnimatedEnable mConfirmationDialogAnimEn;
    private FadeAnimatedEnable mSaveLoadDialogAnimEn;

    public UIWidget RootWidget;
    public UIWidget FilterSprite;
    public UIWidget SaveLoadDialog;
    public UIWidget ConfirmationDialog;
    public UISprite ConfirmationArrowSprite;

    public UILabel LocalDate, LocalCash, LocalGold, LocalCars;
    public UILabel CloudDate, CloudCash, CloudGold, CloudCars;

    public UIButton SaveButton, LoadButton;

    public UIButton ContinueButton, CancelButton;

    public UIButton CloseButton;
    public UILabel MessageLabel, LoadSaveWarning;

    private System.Action mOnCloseAction;
    private IMenuSoundInterface mSound;

    public event System.Action OnGameLoadedEvent;

    /// <summary>
    /// True after Save was pressed and false after Load was pressed; OnContinueButtonClicked reads
    /// it to decide which operation to run.
    /// </summary>
    private bool mSaveOperationSelected;
    private Texture2D mTexture;

    private IMenuManager mMenuManagerInterface;
    private MenuManager.EMenuState mLastMenuState;
    /// <summary>
    /// Set to true as soon as the show animation starts, and set back to false only when the hide
    /// animation finishes, so IsOpen also reports true while the panel is animating out.
    /// </summary>
    private bool mOpened;
    private int maxRecursiveCall = 2;

    void Start()
    {
        // Clears any close callback held by the registered singleton instance, so no callback is
        // carried into the panel's first Show.
        DRAVATROSingleManager<UISaveLoad>.Instance.mOnCloseAction = null;

        // The hidden position is the root's vertical position in root coordinates, plus half the
        // screen height, plus half the widget height, plus a 20-unit margin, which puts the panel
        // fully above the top edge.
        mRootWidgetAnimEn =
            new PositionAnimatedEnable(RootWidget,
            new Vector3(0, UIRootUtils.RootCoordinates(RootWidget.transform.position).y + UIRootUtils.Height/2f + RootWidget.height/2 + 20, 0));

        mFilterSpriteAnimEn = new FadeAnimatedEnable(FilterSprite, 0);
        mConfirmationDialogAnimEn = new FadeAnimatedEnable(ConfirmationDialog, 0);
        mSaveLoadDialogAnimEn = new FadeAnimatedEnable(SaveLoadDialog, 0);

        CloseButton.onClick.Add(new EventDelegate(OnCloseButtonClicked));
        SaveButton.onClick.Add(new EventDelegate(OnSaveButtonClicked));
        LoadButton.onClick.Add(new EventDelegate(OnLoadButtonClicked));
        ContinueButton.onClick.Add(new EventDelegate(OnContinueButtonClicked));
        CancelButton.onClick.Add(new EventDelegate(OnCancelButtonClicked));

        if (SoundController != null)
            mSound = SoundController.GetComponent<IMenuSoundInterface>();

        mConfirmationDialogAnimEn.Hide();
        mSaveLoadDialogAnimEn.Show();
        // A zero duration and zero delay hide the panel instantly, so the panel starts off screen
        // and mOpened starts as false.
        HideWidget(0, 0);
    }

    private void PlayButtonSound()
    {
        if (mSound != null)
            mSound.PlayButtonSound();
    }

    public void Testing()
    {
        if (OnGameLoadedEvent != null)
        {
            OnGameLoadedEvent();
        }
    }

    public void SetMenuManager(IMenuManager menuManager)
    {
        mMenuManagerInterface = menuManager;
    }

    public void SetTexture(Texture2D texture)
    {
        mTexture = texture;
    }

    /// <summary>
    /// The optional callback is stored here and later fired once by Close, after the hide animation
    /// ends.
    /// </summary>
    public void Show(System.Action onUIClosed = null)
    {
        mOnCloseAction = onUIClosed;

        mConfirmationDialogAnimEn.Hide();
        mSaveLoadDialogAnimEn.Show();

        // Save and Load stay hidden until the cloud metadata arrives, so neither operation can
        // start without knowing what is stored in the cloud.
        SaveButton.gameObject.SetActive(false);
        LoadButton.gameObject.SetActive(false);

        LocalDate.text = System.DateTime.Now.ToString();
        LocalCash.text = DRAVATROSingletone<PlayerData>.Instance.Cash.ToString();
        LocalGold.text = DRAVATROSingletone<PlayerData>.Instance.Gold.ToString();
        LocalCars.text = PlayerData.VehicleInfo.GetOwnedVehicleCount().ToString();


        MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.ReadingDataFromCloud();
        CloudDate.text = "-";
        CloudCash.text = "-";
        CloudGold.text = "-";
        CloudCars.text = "-";

        ShowWidget(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime);

        // Only the status string "success" counts as success; any other status closes the panel,
        // and the stored close callback still runs.
        GameServiceInterface.ShowSaveGameUI((string[] openedMeta, string status) =>
        {
            if (status == "success")
            {
                if (openedMeta != null)
                {
                    // The metadata array is read by index: 0 is cash, 1 is gold, 2 is the car
                    // count and 3 is the date, so it needs at least four entries.
                    CloudDate.text = openedMeta[3];
                    CloudCars.text = openedMeta[2];
                    CloudGold.text = openedMeta[1];
                    CloudCash.text = openedMeta[0];

                    SaveButton.gameObject.SetActive(true);
                    LoadButton.gameObject.SetActive(true);

                    MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.YouCanLoadSave();
                }
                else
                {
                    // A successful reply with no metadata leads straight to a save with no
                    // confirmation, which writes the local progress to the cloud.
                    SaveGame();
                }
            }
            else
            {
                Close();
            }
        });
    }

    public bool IsOpen()
    {
        return mOpened;
    }

    private void SaveGame()
    {
        // The cloud date is stamped on the player data before GetSaveGameData is called, and the
        // same stamp is shown in CloudDate once the save succeeds.
        DRAVATROSingletone<PlayerData>.Instance.SavedToCloudDate = System.DateTime.Now.ToString();

        byte[] dataToSave = DRAVATROSingletone<PlayerData>.Instance.GetSaveGameData();
        // The description reuses the car count already shown in LocalCars, which Show or LoadGame
        // filled in earlier.
        string desc = "Cash : " +DRAVATROSingletone<PlayerData>.Instance.Cash + ", Gold : " + DRAVATROSingletone<PlayerData>.Instance.Gold + ", Num of Cars : " + LocalCars.text;

        GameServiceInterface.SaveGame(dataToSave, desc, mTexture, (success) =>
            {
                if (success)
                {
                    // On success the cloud labels are copied from the local values that were just
                    // uploaded, with no second request to the service.
                    CloudDate.text = DRAVATROSingletone<PlayerData>.Instance.SavedToCloudDate;
                    CloudCash.text = DRAVATROSingletone<PlayerData>.Instance.Cash.ToString();
                    CloudGold.text = DRAVATROSingletone<PlayerData>.Instance.Gold.ToString();
                    CloudCars.text = LocalCars.text;

                    MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.SavedSuccessfulyToCloud();
                }
                else
                {
                    MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.SavingFailedToCloud();
                }
            });
    }

    private void LoadGame()
    {
        // A null result counts as a failed load; otherwise the data replaces the player's state in
        // memory.
        GameServiceInterface.LoadGameData((loadedData) =>
            {
                if (loadedData != null)
                {
                    DRAVATROSingletone<PlayerData>.Instance.SetSaveGameData(loadedData);

                    // The local labels are rebuilt from the newly loaded player data, and
                    // LocalDate shows the current time rather than the time of the save.
                    LocalDate.text = System.DateTime.Now.ToString();
                    LocalCash.text = DRAVATROSingletone<PlayerData>.Instance.Cash.ToString();
                    LocalGold.text = DRAVATROSingletone<PlayerData>.Instance.Gold.ToString();
                    LocalCars.text = PlayerData.VehicleInfo.GetOwnedVehicleCount().ToString();

                    MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LoadedSuccessfulyToCloud();
                    
                    // Subscribers are notified only after a successful load, once the player data
                    // has been replaced.
                    if (OnGameLoadedEvent != null)
                    {
                        OnGameLoadedEvent();
                    }
                }
                else
                {
                    MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LoadingFailedToCloud();
                }
            }
        );
    }

    public void Close()
    {
        // The close callback is cleared right after it runs, so it fires at most once for each
        // Show.
        HideWidget(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime, () =>
            {
                if (mOnCloseAction != null)
                    mOnCloseAction();
                mOnCloseAction = null;
            });
    }

    public void OnCloseButtonClicked()
    {
        PlayButtonSound();
        Close();
    }

    private void OnSaveButtonClicked()
    {
        PlayButtonSound();

        mSaveOperationSelected = true;

        mSaveLoadDialogAnimEn.Hide();

        LoadSaveWarning.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.CloudToLocal() + " " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.PressContinueToConfirm();
        // The arrow sprite is flipped vertically for a save and left unflipped for a load, so its
        // direction depends on which operation was chosen.
        ConfirmationArrowSprite.flip = UIBasicSprite.Flip.Vertically;
            
        mConfirmationDialogAnimEn.Show(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime);
    }

    private void OnLoadButtonClicked()
    {
        PlayButtonSound();
        mSaveOperationSelected = false;
        
        mSaveLoadDialogAnimEn.Hide();

        LoadSaveWarning.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.LocalToCloud() + " " + DRAVATROSingleManager<LocalizedStringBuilder>.Instance.PressContinueToConfirm();
        ConfirmationArrowSprite.flip = UIBasicSprite.Flip.Nothing;

        mConfirmationDialogAnimEn.Show(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime, ()=>
            {
            });
    }

    private void OnContinueButtonClicked()
    {
        PlayButtonSound();
        // Continue does not wait for the save or load to finish; the dialog swap below starts at
        // once, and the result shows up in MessageLabel when the service calls back.
        if (mSaveOperationSelected)
        {
            SaveGame();
        }
        else
        {
            LoadGame();
        }

        // The main dialog fades back in only after the confirmation dialog has finished fading
        // out, so the two never overlap.
        mConfirmationDialogAnimEn.Hide(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime, () =>
            {
                mSaveLoadDialogAnimEn.Show(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime);
            });
    }

    private void OnCancelButtonClicked()
    {
        PlayButtonSound();
        MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.Cancelled();
        // After 3 seconds the message switches back to the load/save prompt.
        new DelayedInvoke(this, 3.0f, () =>
            {
                MessageLabel.text = DRAVATROSingleManager<LocalizedStringBuilder>.Instance.YouCanLoadSave();
            });
        mConfirmationDialogAnimEn.Hide(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime, () =>
            {
                mSaveLoadDialogAnimEn.Show(UIMessageBox.Config.MenuTranstitionTime, UIMessageBox.Config.MenuDelayTime);
            });

    }

    /// <summary>
    /// The backdrop filter and the root fade out together, but only the root's completion clears
    /// mOpened and runs onComplete.
    /// </summary>
    void HideWidget(float duration, float delay, System.Action onComplete = null)
    {
        mFilterSpriteAnimEn.Hide(duration, delay);

		mRootWidgetAnimEn.Hide(duration, delay, ()=>{ mOpened = false; if(onComplete != null) onComplete();});
    }

    void ShowWidget(float duration, float delay, System.Action onComplete = null)
    {
        mOpened = true;

        mRootWidgetAnimEn.Show(duration, delay, ()=>{ if(onComplete != null) onComplete();});
        mFilterSpriteAnimEn.Show(duration, delay);
    }

    void HideConfirmationDialog(float duration, float delay, System.Action onComplete = null)
    {
        mConfirmationDialogAnimEn.Hide(duration, delay, onComplete);
    }

    void ShowConfirmationDialog(float duration, float delay, System.Action onComplete = null)
    {
        mConfirmationDialogAnimEn.Show(duration, delay, onComplete);
    }

    /// <summary>
    /// Read from NetworkUtils.Rtm on every access, never cached.
    /// </summary>
    RtmInterface GameServiceInterface
    {
        get
        {
            return NetworkUtils.Rtm;
        }
    }
}
