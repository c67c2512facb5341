#if UNITY_ANDROID && !UNITY_EDITOR && !BUILDING_MODULES && !DRAVATRO_SERVER
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;

public class RtmGooglePlay : RtmInterface, RealTimeMultiplayerListener
{
    public override event Action<bool> OnAuthenticatedEvent;
    public override event Action<string, bool> OnInvitationReceivedEvent;

    private ISavedGameMetadata mLastOpenedSaveGameMetaData;
    private byte[] mLastOpenedSaveGameData;
    private Invitation mInvitation;
    
    public RtmGooglePlay()
    {

    }

    protected override void OnInitialize()
    {
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .WithInvitationDelegate(OnInvitationReceived)
            .Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        mLeaderBoardIDs.Add("DRIVER", "YOUR_DRIVER_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("MULTIPLAYER", "YOUR_MULTIPLAYER_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("INFINITE_TWO", "YOUR_INFINITE_TWO_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("INFINITE_ONE", "YOUR_INFINITE_ONE_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("TIME_TWO", "YOUR_TIME_TWO_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("TIME_ONE", "YOUR_TIME_ONE_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("COMBO", "YOUR_COMBO_LEADERBOARD_ID");
        mLeaderBoardIDs.Add("DISTANCE", "YOUR_DISTANCE_LEADERBOARD_ID");
    }

    public override void SignIn(Action<bool> connectionState, bool silent)
    {
        PlayGamesPlatform.Instance.Authenticate((state) =>
        {
            if (connectionState != null)
            {
                connectionState(state);
            }

            if (OnAuthenticatedEvent != null)
            {
                OnAuthenticatedEvent(state);
            }

            if(GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl() != null)
            {
                mPlayerAvatarTexture = mGuestAvatarTexture;
                DRAVATROSingleManager<URLLoader>.Instance.LoadTexture(GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl(), (Texture2D texture) =>
                {
                    if (texture != null)
                    {
                        mPlayerAvatarTexture = texture;

                        if (mOnProfilePhotoReadyAction != null)
                        {
                            mOnProfilePhotoReadyAction(texture);
                        }
                    }
                });
            }
            else
            {
                mPlayerAvatarTexture = mGuestAvatarTexture;
            }
        }, silent);
    }

    public override void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();

        if (OnAuthenticatedEvent != null)
        {
            OnAuthenticatedEvent(false);
        }
    }

    public override void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public override void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public override void UnlockAchievement(string achievementID, Action<bool> callback)
    {
        Social.ReportProgress(achievementID, 100, callback);
    }

    public override void ReportScore(string leaderboard, long score)
    {
        if (mLeaderBoardIDs.ContainsKey(leaderboard))
        {
            string leaderboardID = mLeaderBoardIDs[leaderboard];
            Social.ReportScore(score, leaderboardID, (bool success) =>
                            {
                                if (!success)
                                {
                                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("RACINGLIMITS REPORTSCORE ERROR " + leaderboardID);
                                }
                            });
        }
        else
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("RACINGLIMITS REPORTSCORE ERROR " + leaderboard);
        }        
    }

    public override string PlayerName
    {
        get
        {
            return PlayGamesPlatform.Instance.GetUserDisplayName();
        }
    }

    public override string PlayerID
    {
        get
        {
            return PlayGamesPlatform.Instance.GetUserId();
        }
    }
    
    public override string PlayerAvatarURL
    {
        get
        {
            return PlayGamesPlatform.Instance.GetUserImageUrl();
        }
    }
    
    public override Texture2D PlayerAvatarTexture
    {
        get
        {
            return mPlayerAvatarTexture;
        }
    }

    public override Texture2D GuestAvatarTexture
    {
        get
        {
            return mGuestAvatarTexture;
        }

        set
        {
            mGuestAvatarTexture = value; 
        }
    }
    
    public override void GetAvatarTexture(Action<Texture2D> onReady)
    {
        mOnProfilePhotoReadyAction = onReady;

        if (IsAuthenticated())
        {
            if(mPlayerAvatarTexture != null)
            {
                if (onReady != null)
                {
                    onReady(mPlayerAvatarTexture);
                }
            }
            else
            {
                if (onReady != null)
                {
                    onReady(mGuestAvatarTexture);
                }
            }
        }
        else
        {
            if (onReady != null)
            {
                onReady(mGuestAvatarTexture);
            }
        }
    }

    public override bool IsAuthenticated()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    public override void InviteFriends1v1(uint variant)
    {
        PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1, 1, variant, this);
    }

    public override void QuickMatch1v1(uint variant)
    {
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, variant, this);
    }

    public override bool IsSaveLoadAuthenticated()
    {
        return IsAuthenticated();
    }

    public override void ShowSaveGameUI(Action<string[], string> OnSavedGameOpened)
    {
        uint maxNumToDisplay = 10;
        bool allowCreateNew = true;
        bool allowDelete = true;
        mLastOpenedSaveGameData = null;
        mLastOpenedSaveGameMetaData = null;
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI(
            "Select saved game",
            maxNumToDisplay,
            allowCreateNew,
            allowDelete,
            (SelectUIStatus status, ISavedGameMetadata game) =>
            {
                if(status == SelectUIStatus.SavedGameSelected)
                {
                    savedGameClient.OpenWithAutomaticConflictResolution(
                        game.Filename == string.Empty ? "Save" + UnityEngine.Random.Range(1000000, 9999999).ToString() : game.Filename,
                        DataSource.ReadNetworkOnly,
                        ConflictResolutionStrategy.UseLongestPlaytime,
                        (SavedGameRequestStatus _status, ISavedGameMetadata _game) =>
                        {
                            mLastOpenedSaveGameMetaData = _game;
                            if(_status == SavedGameRequestStatus.Success)
                            {
                                string[] savedGameValues = null;
                                if(_game.Description != "(null)")
                                {
                                    savedGameClient.ReadBinaryData(_game, (readStatus, data) =>
                                        {
                                            if (readStatus == SavedGameRequestStatus.Success)
                                            {
                                                mLastOpenedSaveGameData = data;

                                                try
                                                {
                                                    PlayerData.SerializableDictionary.Deserialize(mLastOpenedSaveGameData);
                                                    savedGameValues = new string[4];
                                                    object value = PlayerData.SerializableDictionary.GetValue("24fvc3s1");
                                                    if (value != null) savedGameValues[3] = (string)value;
                                                    savedGameValues[2] = PlayerData.VehicleInfo.GetOwnedVehicleCount(true).ToString();
                                                    value = PlayerData.SerializableDictionary.GetValue("4tffr2a");
                                                    if (value != null) savedGameValues[1] = ((int)value).ToString();
                                                    value = PlayerData.SerializableDictionary.GetValue("cyrsfr32");
                                                    if (value != null) savedGameValues[0] = ((int)value).ToString();
                                                }
                                                catch (Exception exc)
                                                {
                                                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ZXC exception SetSaveGameData 1" + exc.Message);
                                                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ZXC exception SetSaveGameData 1" + exc.StackTrace);
                                                }

                                                if (OnSavedGameOpened != null)
                                                {
                                                    OnSavedGameOpened(savedGameValues, "success");
                                                }                                                
                                            }
                                            else
                                            {
                                                mLastOpenedSaveGameData = null;
                                                if (OnSavedGameOpened != null)
                                                {
                                                    OnSavedGameOpened(null, "success");
                                                }
                                            }
                                        });
                                }
                                else
                                {
                                    if (OnSavedGameOpened != null)
                                    {
                                        OnSavedGameOpened(null, "success");
                                    }
                                }
                            }
                            else
                            {
                                if (OnSavedGameOpened != null)
                                {
                                    OnSavedGameOpened(null, "error");
                                }
                            }
                        });
                }
                else
                {
                    if (status == SelectUIStatus.UserClosedUI)
                    {
                        if (OnSavedGameOpened != null)
                        {
                            OnSavedGameOpened(null, "closed");
                        }
                    }
                    else
                    {
                        if (OnSavedGameOpened != null)
                        {
                            OnSavedGameOpened(null, "error");
                        }
                    }
                }                        
            });
    }

    public override void SaveGame(byte[] savedData, string description, Texture2D image, Action<bool> OnComplete)
    {
        if (mLastOpenedSaveGameMetaData != null)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
            builder = builder.WithUpdatedDescription(description);
            if (image == null)
            {
                image = new Texture2D(500, 300);
                image.ReadPixels(new Rect(0, 0, Screen.width, Screen.width / 1024 * 700), 0, 0);
            }
            byte[] p = image.EncodeToPNG();
            builder = builder.WithUpdatedPngCoverImage(p);
            SavedGameMetadataUpdate updatedMetadata = builder.Build();

            savedGameClient.CommitUpdate(mLastOpenedSaveGameMetaData, updatedMetadata, savedData, (SavedGameRequestStatus status, ISavedGameMetadata _game) =>
                {
                    if (OnComplete != null)
                    {
                        OnComplete(status == SavedGameRequestStatus.Success);
                    }
                });
        }
        else
        {
            if (OnComplete != null)
            {
                OnComplete(false);
            }
        }
    }

    public override void LoadGameData(Action<byte[]> OnComplete)
    {
        if (OnComplete != null)
        {
            OnComplete(mLastOpenedSaveGameData);
        }
    }

    public override void LeaveRoom()
    {
        if(IsAuthenticated() == true)
        {
            if(ParticipantSelf != null)
            {
                ParticipantSelf.InRoom = false;
            }

            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        }
    }

    public override void AcceptInvitation()
    {
        if (IsAuthenticated() == true)
        {
            if (mInvitation != null)
                PlayGamesPlatform.Instance.RealTime.AcceptInvitation(mInvitation.InvitationId, this);
        }
    }

    public override void SendToAll(bool reliable, RtmMessages.Message message, byte targetViewId)
    {
        if (message.MessageId == 1)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP NetworkUtils SendRoomSetup Send To All Called");
        }

        byte[] data = RtmDataManipulator.SerializeMessage(message, targetViewId);
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, data);

        if (message.MessageId == 1)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP NetworkUtils SendRoomSetup Send To All Called");
        }
    }

    public override void SendToParticipant(bool reliable, string participantId, RtmMessages.Message message, byte targetViewId)
    {
        byte[] data = RtmDataManipulator.SerializeMessage(message, targetViewId);
        PlayGamesPlatform.Instance.RealTime.SendMessage(reliable, participantId, data);
    }

    public void OnRoomSetupProgress(float percent)
    {
        DispatchRoomSetupProgress(percent);
    }
    public void OnRoomConnected(bool success)
    {
        Reset();
        if (success)
        {
            foreach (var participant in PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants())
            {
                RtmParticipant rtmParticipant = new RtmParticipant(participant.ParticipantId);
                rtmParticipant.Name = participant.DisplayName;               
                if (PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId == participant.ParticipantId)
                {
                    rtmParticipant.IsLocal = true;
                    ParticipantSelf = rtmParticipant;
                }
                else
                {
                    rtmParticipant.IsLocal = false;
                }
                
                if (participant.Player != null)
                {
                    rtmParticipant.AvatarURL = participant.Player.AvatarURL;
                }
                AddParticipant(rtmParticipant);
            }
        }

        AssignLeader();
        DispatchRoomConnected(success);
    }
    public void OnLeftRoom()
    {
        Reset();
        DispatchLeftRoom();
    }
    public void OnParticipantLeft(Participant participant)
    {

    }
    public void OnPeersConnected(string[] participantIds)
    {
        DispatchPeersConnected(participantIds);
    }
    public void OnPeersDisconnected(string[] participantIds)
    {
        foreach (string participantId in participantIds)
        {
            RtmParticipant participant = GetParticipant(participantId);
            if (participant != null)
            {
                DispatchParticipantDisconnected(participant);
                RemoveParticipant(participantId);
            }
        }

        DispatchPeersDisconnected(participantIds);
    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        byte targetViewId = 0;
        RtmMessages.Message message = RtmDataManipulator.DeserializeMessage(data, ref targetViewId);
        if(message == null)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP: OnRealTimeMessageReceived is null");
            return;
        }

        if (targetViewId == 255)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP: OnRealTimeMessageReceived is ID " + message.MessageId.ToString());
            DispatchNoViewMessageReceived(isReliable, senderId, message);
        }
        else
        {
            DistributeMessageToViews(targetViewId, isReliable, senderId, message);
        }
    }

    private void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
        Config.Game.Multiplayer.SetGameVariatRaw((uint)invitation.Variant);
        Config.Game.Multiplayer.IsFriendRace = true;

        if (shouldAutoAccept)
        {
            mInvitation = invitation;
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP OnInvitationReceived shouldAutoAccept true");
        }
        else
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP OnInvitationReceived shouldAutoAccept false");
            PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(this);
        }

        if (OnInvitationReceivedEvent != null)
        {
            OnInvitationReceivedEvent(invitation.Inviter.DisplayName, shouldAutoAccept);
        }
    }
}
#endif
