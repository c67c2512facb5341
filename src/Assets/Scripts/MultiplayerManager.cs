/*
 * Connects the race game to a real-time 1v1 match service, or fakes one, and turns network traffic
 * into game-level events. A caller creates or joins a room; once the room connects, the manager
 * picks the local and opposing participants and sends the local car setup, version and a shared
 * random seed. The handler for the opponent's room setup then fixes the opponent's vehicle, aligns
 * the seed and raises the load-game event. When multiplayer is off, the Send methods only set
 * flags on the local participant. In simulation mode, timed callbacks replay the flow: room
 * connected after 5s, room setup with seed 5 after 2s more, opponent ready 10s after that.
 */
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;

public class MultiplayerManager : DRAVATROSingleManager<MultiplayerManager>
{
	/// <summary>
	/// Texture for a guest avatar, assigned in the Inspector; no code shown here reads it.
	/// </summary>
	public Texture2D AvatarGuestTexture;
    /// <summary>
    /// Shared seed for both clients. It is 1 until a room setup is sent or received; the leader's
    /// value wins on both sides.
    /// </summary>
    public int ObviousRandomSeed;
	
    /// <summary>
    /// Fixed once in Awake from the config flag. It decides whether the Send, CreateRoom and
    /// LeaveRoom calls reach the network.
    /// </summary>
    private bool mMultiplayerIsEnabled;

    /// <summary>
    /// Placeholder participants built in Awake. On a real room connection they are replaced by
    /// objects from the match service.
    /// </summary>
    public RtmParticipant mPlayer;
    public RtmParticipant mOpponent;

    /// <summary>
    /// Raised when the opponent's room setup has been handled. The handler clears the left-room and
    /// disconnect subscribers just before raising it.
    /// </summary>
    public event Action OnLoadGameEvent;

    public event Action OnOppenentReadyEvent;
    public event Action OnOppenentFinishedEvent;
    public event Action OnOppenentRaceAgainEvent;
    public event Action OnLeftRoomEvent;
    public event Action OnPeerDisconntectedEvent;
    public event Action<string, bool> OnInvitationReceivedEvent;
    /// <summary>
    /// Handlers are attached only when multiplayer is enabled in the config, so in offline builds
    /// no network callback ever reaches this object.
    /// </summary>
    private void Awake()
    {           
        mPlayer = new RtmParticipant("123");
        mOpponent = new RtmParticipant("564");

		ObviousRandomSeed = 1;

        if (Config.Game.Multiplayer.MultiplayerEnabled)
        {
            NetworkUtils.Initialize();
            //Registering events:
            NetworkUtils.Rtm.LeftRoomEvent += Rtm_LeftRoomEvent;
            NetworkUtils.Rtm.RoomConnectedEvent += Rtm_RoomConnectedEvent;
            NetworkUtils.Rtm.PeersDisconnectedEvent += Rtm_PeersDisconnectedEvent;
            NetworkUtils.Rtm.OnInvitationReceivedEvent += Rtm_InvitationReceivedEvent;

            NetworkUtils.RoomSetupArrived += NetworkUtils_RoomSetupArrived;
            NetworkUtils.OpponentReady += NetworkUtils_OpponentReady;
            NetworkUtils.OpponentRaceAgain += NetworkUtils_OpponentRaceAgain;
            NetworkUtils.FinishInfoArrived += NetworkUtils_FinishInfoArrived;
            NetworkUtils.StartInfoArrived += NetworkUtils_StartInfoArrived;
            NetworkUtils.VersionInfoArrived += NetworkUtils_VersionInfoArrived;

            mMultiplayerIsEnabled = true;
        }
        else
        {
            mMultiplayerIsEnabled = false;
        }

        // Keeps the manager, its subscriptions and the participant state alive across scene loads,
        // such as the load triggered by OnLoadGameEvent.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Each Send method follows the same rule: offline it records the state on mPlayer instead of
    /// sending a message.
    /// </summary>
    public void SendStartInfo()
    {
        if (!mMultiplayerIsEnabled)
        {
            mPlayer.StartedToRace = true;
            return;
        }

        NetworkUtils.SendStartInfo();
    }

    public void SendFinishInfo(float time)
    {
        if (!mMultiplayerIsEnabled)
        {
            mPlayer.FinishTime = time;
            return;
        }

        NetworkUtils.SendFinishInfo(time);
    }

    public void SendReady()
    {
        if (!mMultiplayerIsEnabled)
        {
            mPlayer.IsReady = true;
            return;
        }

        NetworkUtils.SendReady();
    }

    public void SendRaceAgain()
    {
        if (!mMultiplayerIsEnabled)
        {
            mPlayer.RaceAgain = true;
            return;
        }

        NetworkUtils.SendRaceAgain();
    }

    /// <summary>
    /// Builds the local participant's public profile and sends it to the opponent. It is called
    /// after every successful room connection, real or simulated.
    /// </summary>
    public void SendRoomSetup()
    {
        PlayerData.CarrierInfo carrierInfo = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.CurrentCarrierStage);
        // Falls back to 0 when the current carrier stage has no matching entry.
        int index = 0;
        if (carrierInfo != null)
            index = carrierInfo.Index;

        Config.GameUtils.DrivePoint.DriverPointComponents points =
                          Config.GameUtils.DrivePoint.CalculateDriverPoint(DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalDistanceTravelled,
                                                                           DRAVATROSingletone<PlayerData>.Instance.GameStat.TotalOvertakesTaken,
                                                                           DRAVATROSingletone<PlayerData>.Instance.GameStat.MaxOvertakeCombo,
                                                                           DRAVATROSingletone<PlayerData>.Instance.GameStat.ReverseDirTime,
                                                                           DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins,
                                                                           DRAVATROSingletone<PlayerData>.Instance.GameStat.MoneyEarned,
                                                                           DRAVATROSingletone<PlayerData>.Instance.GameStat.GoldEarned,
                                                                           index);

        PlayerData.VehicleInfo vehicleInfo = PlayerData.VehicleInfo.GetVehicleInfoByName(DRAVATROSingletone<PlayerData>.Instance.SelectedVehicleName);
        // Reset clears whatever the participant held from an earlier race before the new profile
        // is written.
        mPlayer.Reset();
        mPlayer.VehicleName = DRAVATROSingletone<PlayerData>.Instance.SelectedVehicleName;
        mPlayer.MultiplayerRaceWins = DRAVATROSingletone<PlayerData>.Instance.MultiplayerRaceWins;
        mPlayer.VehiclePerformanceIndex = Config.Game.PlayerVehiclePerformancedata.PerformanceRating;
        mPlayer.DriverScore = points.Total;
        mPlayer.BodyColor = vehicleInfo.BodyColor;
        mPlayer.RimColor = vehicleInfo.RimColor;

        // Version info and room setup are both deferred by 0.2s.
        DelayedInvoke.GetNewInstance().InvokeLater<int>(this, 0.2f, NetworkUtils.SendVersionInfo, DRAVATROSingletone<PlayerData>.Instance.SoftwareVersion);

        float delay = 0.2f;
        DelayedInvoke setupSender = new DelayedInvoke(this, delay, () =>
        {
            // Only the leader draws a new seed. Range(0, 22) with ints yields 0 to 21. Other
            // clients keep their seed until the leader's room setup arrives.
            if (mPlayer == NetworkUtils.Rtm.ParticipantLeader)
            {
                ObviousRandomSeed = UnityEngine.Random.Range(0, 22);
            }
            
            NetworkUtils.SendRoomSetup(mPlayer, ObviousRandomSeed);
        });

    }

    /// <summary>
    /// A type of 0 starts a quick 1v1 match and a type of 1 invites friends. Any other value only
    /// sets the game variant. Simulation mode ignores the type and fakes a successful connection
    /// after 5 seconds.
    /// </summary>
    public void CreateRoom(int type)
    {
        if (!mMultiplayerIsEnabled)
            return;

        Config.Game.Multiplayer.SetGameVariant(EMapType.eONE, 1u);
        if (Config.Game.Multiplayer.SimulationEnabled)
        {
            DelayedInvoke.GetNewInstance().InvokeLater<bool>(this, 5f, Rtm_RoomConnectedEvent, true);
        }
        else if (type == 0)
        {
            Config.Game.Multiplayer.IsFriendRace = false;
            NetworkUtils.Rtm.QuickMatch1v1(Config.Game.Multiplayer.GameVariant);
        }
        else if (type == 1)
        {
            Config.Game.Multiplayer.IsFriendRace = true;
            NetworkUtils.Rtm.InviteFriends1v1(Config.Game.Multiplayer.GameVariant);
        }
    }

    public void LeaveRoom()
    {
        if (!mMultiplayerIsEnabled)
            return;

        // In simulation the player is marked as out of the room, and the left-room callback is
        // faked after 2 seconds. The real LeaveRoom below still runs in both modes.
        if (Config.Game.Multiplayer.SimulationEnabled)
        {
            mPlayer.InRoom = false;
            new DelayedInvoke(this, 2f, Rtm_LeftRoomEvent);
        }
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP LeaveRoom");
        NetworkUtils.Rtm.LeaveRoom();
    }

    /// <summary>
    /// Unlike the other room calls, this does not check whether multiplayer is enabled.
    /// </summary>
    public void AcceptInvitation()
    {
        NetworkUtils.Rtm.AcceptInvitation();
    }

    #region Game's communication Listeners
    private void NetworkUtils_StartInfoArrived()
    {
    }

    private void NetworkUtils_FinishInfoArrived(float time)
    {

        if (OnOppenentFinishedEvent != null)
        {
            OnOppenentFinishedEvent();
        }
    }

    private void NetworkUtils_OpponentReady()
    {
        // No real network message sets this flag in simulation, so the handler sets it here.
        if (Config.Game.Multiplayer.SimulationEnabled)
        {
            mOpponent.IsReady = true;
        }
        if (OnOppenentReadyEvent != null)
        {
            OnOppenentReadyEvent();
        }
    }

    private void NetworkUtils_OpponentRaceAgain()
    {
        if (OnOppenentRaceAgainEvent != null)
        {
            OnOppenentRaceAgainEvent();
        }
    }

    private void NetworkUtils_RoomSetupArrived(int randomSeed)
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP NetworkUtils_RoomSetupArrived");

        // Simulation fills the opponent with a fixed profile, then fakes the opponent's ready
        // signal 10 seconds later.
        if (Config.Game.Multiplayer.SimulationEnabled)
        {
            mOpponent.VehicleName = "AudiTTRS";
            mOpponent.MultiplayerRaceWins = 7;
            mOpponent.VehiclePerformanceIndex = 310;
            mOpponent.DriverScore = 7650;
            mOpponent.Name = "OPPONENT453AB";
            mOpponent.BodyColor = new Color32(255, 255, 0, 255);
            mOpponent.RimColor = new Color32(0, 255, 0, 255);
            DelayedInvoke opponentReady = new DelayedInvoke(this, 10f, NetworkUtils_OpponentReady);
        }

        PlayerData.VehicleInfo opponentVehicleInfo = PlayerData.VehicleInfo.GetVehicleInfoByName(mOpponent.VehicleName);
        // An opponent car name with no matching vehicle info is replaced by a default, so the
        // scenario always gets a name it can look up.
        if (opponentVehicleInfo == null)
        {
            mOpponent.VehicleName = "bmw_1"; //Default vehicle name.
        }

        DRAVATROSingletone<GameScenario>.Instance.OpponentVehicle = mOpponent.VehicleName;

        // Non-leaders adopt the leader's seed. Both clients then hold the same value; in
        // simulation it is 5.
        if (mPlayer != NetworkUtils.Rtm.ParticipantLeader)
        {
            ObviousRandomSeed = randomSeed;
        }

        if (OnLoadGameEvent != null)
        {
            // Subscribers to leaving and disconnecting are dropped only when a load listener
            // exists, just before the game loads. They must subscribe again to hear those events
            // in the race.
            OnLeftRoomEvent = null;
            OnPeerDisconntectedEvent = null;
            OnLoadGameEvent();
        }
    }

    private void NetworkUtils_VersionInfoArrived(int version)
    {
        mOpponent.GameVersion = version;
    }
    #endregion

    #region RealTimeMultiplayer listeners
    /// <summary>
    /// On success the participants are set up and SendRoomSetup follows. On failure the room is
    /// left.
    /// </summary>
    private void Rtm_RoomConnectedEvent(bool success)
    {
        if (success)
        {
            if (Config.Game.Multiplayer.SimulationEnabled)
            {
                DelayedInvoke.GetNewInstance().InvokeLater<int>(this, 2f, NetworkUtils_RoomSetupArrived, 5);
                // Simulation makes the placeholder mPlayer count as the service's own participant.
                NetworkUtils.Rtm.ParticipantSelf = mPlayer;
            }
            else
            {
                DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP Rtm_RoomConnectedEvent success");
                mPlayer = NetworkUtils.Rtm.ParticipantSelf;

                List<string> participantIds = NetworkUtils.Rtm.GetSortedParticipantIdList();
                DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP participantIds count :  " + participantIds.Count);
                // The first non-local id in sorted order becomes the opponent. If every
                // participant is local, mOpponent keeps its earlier object.
                for (int i = 0; i < participantIds.Count; i++)
                {
                    RtmParticipant participant = NetworkUtils.Rtm.GetParticipant(participantIds[i]);
                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP other participent :  ");
                    if (participant.IsLocal == false)
                    {
                        mOpponent = participant;
                        break;
                    }
                }
                
            }

            SendRoomSetup();
        }
        else
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP Rtm_RoomConnectedEvent failed");
            LeaveRoom();
        }
    }

    private void Rtm_PeersDisconnectedEvent(string[] parameter)
    {
        if (OnPeerDisconntectedEvent != null)
        {
            OnPeerDisconntectedEvent();
        }
    }

    private void Rtm_LeftRoomEvent()
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("ALP Rtm_LeftRoomEvent");  
        if (OnLeftRoomEvent != null)
        {
            OnLeftRoomEvent();
        }
    }

    private void Rtm_InvitationReceivedEvent(string name, bool shouldAtoAccept)
    {
        if (OnInvitationReceivedEvent != null)
        {
            OnInvitationReceivedEvent(name, shouldAtoAccept);
        }
    }
    #endregion
    /// <summary>
    /// StackFrame(4) skips this method and three callers above it, so the logged method is the one
    /// four calls up the stack.
    /// </summary>
    public void Log(string msg)
    {
        System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(4, true);
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log(this.GetType().Name + frame.GetMethod().ToString() + " : " + msg);
    }
}
