/*
 * Implements RtmInterface on top of Unity's Social API and PlayerPrefs. Sign-in, achievements and
 * leaderboards go through Social, with short leaderboard names mapped to IDs in OnInitialize. The
 * player is always reported as authenticated, with a fixed guest name and ID, and the match and
 * messaging methods do nothing. Saves are kept in PlayerPrefs as Base64 text: ShowSaveGameUI reads
 * and caches them, and LoadGameData returns that cache, so it must be called after ShowSaveGameUI.
 */
using GooglePlayGames;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RtmWindowsEditor : RtmInterface
{
    /// <summary>
    /// Bytes cached by the last ShowSaveGameUI; SaveGame doesn't update it, so LoadGameData returns
    /// null until ShowSaveGameUI has found a save.
    /// </summary>
    private byte[] mLastOpenedSaveGameData;

    /// <summary>
    /// PlayerPrefs key under which SaveGame stores the Base64 save.
    /// </summary>
    private string cloudKey = "123SaveGameData";

    public override event Action<bool> OnAuthenticatedEvent;
    public override event Action<string, bool> OnInvitationReceivedEvent;

    protected override void OnInitialize()
    {
        mLeaderBoardIDs.Add("DRIVER", "LEADERBOARD_ID_DRIVER");
        mLeaderBoardIDs.Add("MULTIPLAYER", "LEADERBOARD_ID_MULTIPLAYER");
        mLeaderBoardIDs.Add("INFINITE_TWO", "LEADERBOARD_ID_INFINITE_TWO");
        mLeaderBoardIDs.Add("INFINITE_ONE", "LEADERBOARD_ID_INFINITE_ONE");
        mLeaderBoardIDs.Add("TIME_TWO", "LEADERBOARD_ID_TIME_TWO");
        mLeaderBoardIDs.Add("TIME_ONE", "LEADERBOARD_ID_TIME_ONE");
        mLeaderBoardIDs.Add("COMBO", "LEADERBOARD_ID_COMBO");
        mLeaderBoardIDs.Add("DISTANCE", "LEADERBOARD_ID_DISTANCE");
    }
    /// <summary>
    /// The silent flag is ignored. On each authentication result, the caller's callback runs first
    /// and then OnAuthenticatedEvent; the avatar is then set to the guest texture, which stays
    /// because PlayerAvatarURL is null in this class.
    /// </summary>
    public override void SignIn(Action<bool> connectionState, bool silent)
    {
        Social.localUser.Authenticate((bool state) =>
        {
            if (connectionState != null)
            {
                connectionState(state);
            }

            if (OnAuthenticatedEvent != null)
            {
                OnAuthenticatedEvent(state);
            }

            // With a URL, the guest texture shows until the download finishes; a non-null texture
            // then replaces it and is passed to the callback stored by GetAvatarTexture.
            if (this.PlayerAvatarURL != null)
            {
                mPlayerAvatarTexture = mGuestAvatarTexture;

                DRAVATROSingleManager<URLLoader>.Instance.LoadTexture(this.PlayerAvatarURL, (Texture2D texture) =>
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
        });
    }
    /// <summary>
    /// Only tells listeners the player is signed out; Social isn't called.
    /// </summary>
    public override void SignOut()
    {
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
        // Progress 100 marks the achievement complete.
        Social.ReportProgress(achievementID, 100f, callback);
    }
    /// <summary>
    /// Unknown names are logged and skipped; a failed report is logged with the mapped ID.
    /// </summary>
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
            return "GUEST";
        }
    }
    public override string PlayerID
    {
        get
        {
            return "123";
        }
    }
    public override string PlayerAvatarURL
    {
        get
        {
            return null;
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
        get { return mGuestAvatarTexture; }
        set
        {
            mGuestAvatarTexture = value;
        }
    }
    /// <summary>
    /// Keeps onReady so a later avatar download can call it again. IsAuthenticated is always true,
    /// so the player texture is given now if set, else the guest texture.
    /// </summary>
    public override void GetAvatarTexture(Action<Texture2D> onReady)
    {
        mOnProfilePhotoReadyAction = onReady;

        if (IsAuthenticated())
        {
            if (mPlayerAvatarTexture != null)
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
        return true;
    }
    public override void InviteFriends1v1(uint variant)
    {
    }
    public override void QuickMatch1v1(uint variant)
    {
    }
    public override bool IsSaveLoadAuthenticated()
    {
        return true;
    }
    /// <summary>
    /// Builds four display strings from the stored save and always reports success to the callback.
    /// </summary>
    public override void ShowSaveGameUI(Action<string[], string> OnSavedGameOpened)
    {
        string[] savedMeta = null;
        mLastOpenedSaveGameData = null;

        if (PlayerPrefs.HasKey(cloudKey))
        {
            // Decoding is outside the try, so a malformed stored string throws a FormatException
            // to the caller.
            mLastOpenedSaveGameData = Convert.FromBase64String(PlayerPrefs.GetString(cloudKey));

            try
            {
                // Loads the bytes into the shared PlayerData dictionary before reading values
                // back; keys missing from it leave their slots null.
                PlayerData.SerializableDictionary.Deserialize(mLastOpenedSaveGameData);

                savedMeta = new string[4];

                object data = PlayerData.SerializableDictionary.GetValue("24fvc3s1");

                if (data != null)
                {
                    savedMeta[3] = ((string)data);
                }

                savedMeta[2] = PlayerData.VehicleInfo.GetOwnedVehicleCount(true).ToString();

                data = PlayerData.SerializableDictionary.GetValue("4tffr2a");

                if (data != null)
                {
                    savedMeta[1] = ((int)data).ToString();
                }

                data = PlayerData.SerializableDictionary.GetValue("cyrsfr32");

                if (data != null)
                {
                    savedMeta[0] = ((int)data).ToString();
                }
            }
            catch (Exception exc)
            {
                // After a failure the error is logged, and savedMeta may be null or partly filled,
                // yet the callback still receives "success".
                DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ZXC exception SetSaveGameData 1" + exc.Message);
                DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ZXC exception SetSaveGameData 1" + exc.StackTrace);
            }

        }
        else
        {
            // With nothing saved, every slot shows a dash.
            savedMeta = new string[4];
            savedMeta[3] = ("-");

            savedMeta[2] = ("-");
            savedMeta[1] = ("-");
            savedMeta[0] = ("-");
        }

        if (OnSavedGameOpened != null)
        {
            OnSavedGameOpened(savedMeta, "success");
        }
    }
    public override void SaveGame(byte[] savedData, string description, Texture2D image, Action<bool> OnComplete)
    {
        // Overwrites the previous save; completion is reported as success at once.
        PlayerPrefs.SetString(cloudKey, Convert.ToBase64String(savedData));

        if (OnComplete != null)
        {
            OnComplete(true);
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
    }
    public override void AcceptInvitation()
    {
    }
    public override void SendToAll(bool reliable, RtmMessages.Message message, byte targetViewId)
    {
    }
    public override void SendToParticipant(bool reliable, string participantId, RtmMessages.Message message, byte targetViewId)
    {
    }
}
