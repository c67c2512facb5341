/*
 * Keeps one shared real-time multiplayer session behind static send methods and events. Initialize
 * must run first: it creates the RtmGooglePlay session once and subscribes to its incoming
 * messages. Each Send method does nothing unless Rtm.ParticipantSelf is set; otherwise it records
 * the matching state on the local participant and broadcasts the message to all peers. Incoming
 * messages are routed by MessageId to handlers that look up the sender, mirror the same state on
 * that participant and raise the matching event.
 */
using System;
using UnityEngine;

public static class NetworkUtils
{
    /// <summary>
    /// Stays null until Initialize, so touching Rtm earlier fails. The early return in Initialize
    /// also keeps the handler from being subscribed twice.
    /// </summary>
    private static RtmInterface mRtm;

    /// <summary>
    /// Each event is raised only when it has subscribers, and it passes the payload but not the
    /// sender.
    /// </summary>
    public static event Action<int> RoomSetupArrived;
    public static event Action OpponentReady;
    public static event Action OpponentRaceAgain;
    public static event Action<float, int> CheckPointTimeInfoArrived;
    public static event Action<float> FinishInfoArrived;
    public static event Action StartInfoArrived;
    public static event Action<int> VersionInfoArrived;

    public static void Initialize()
    {
        if (mRtm != null)
        {
            return;
        }

        mRtm = new RtmGooglePlay();
        mRtm.Initialize();
        mRtm.NoViewMessageReceivedEvent += mRtm_NoViewMessageReceivedEvent;

    }

    public static RtmInterface Rtm
    {
        get { return mRtm; }
    }

    /// <summary>
    /// Only proceeds when a local participant already exists, then makes aParticipant the local
    /// self. The seed travels to receivers, who get it through RoomSetupArrived.
    /// </summary>
    public static void SendRoomSetup(RtmParticipant aParticipant, int randomSeed)
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DBG NetworkUtils SendRoomSetup");
        if (Rtm.ParticipantSelf == null)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DBG NetworkUtils SendRoomSetup ParticipantSelf is null");
            return;
        }

        // Later Send calls set their flags on this object, not on the one it replaces.
        Rtm.ParticipantSelf = aParticipant;

        RtmMessages.RoomSetup message = new RtmMessages.RoomSetup();
        string vehicleName = aParticipant.VehicleName;
        // When the remote config flag disallows this vehicle in multiplayer, peers are sent the
        // fallback name, while the local participant keeps its own name.
        if (!DRAVATROSingleManager<RemoteConfig>.Instance.ToyotaGT86EnabledInMultiplayer && vehicleName == "ToyotaGT86")
        {
            vehicleName = "bmw_1";
        }
        message.CarSelection = vehicleName;
        message.MultiplayerRaceWins = aParticipant.MultiplayerRaceWins;
        message.VehiclePerformanceIndex = aParticipant.VehiclePerformanceIndex;
        message.DriverScore = aParticipant.DriverScore;
        Color32 aColor = aParticipant.BodyColor;
        Color32 aColor1 = aParticipant.RimColor;
        // Only the red, green and blue bytes are sent; alpha is dropped, and HandleRoomSetup
        // rebuilds it as 255.
        message.BodyColorBlue = aColor.b;
        message.BodyColorRed = aColor.r;
        message.BodyColorGreen = aColor.g;
        message.RimColorBlue = aColor1.b;
        message.RimColorRed = aColor1.r;
        message.RimColorGreen = aColor1.g;
        message.RandomSeed = randomSeed;
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DBG NetworkUtils SendRoomSetup Send To All Will Call");
        Rtm.SendToAll(true, message);
    }

    public static void SendReady()
    {
        if (Rtm.ParticipantSelf == null)
        {
            return;
        }

        // Sets the local flag before broadcasting, so local state matches what peers record in
        // HandleReadyInfo.
        Rtm.ParticipantSelf.IsReady = true;

        RtmMessages.ReadyInfo message = new RtmMessages.ReadyInfo();
        message.Ready = 1;
        Rtm.SendToAll(true, message);
    }

    public static void SendRaceAgain()
    {
        if (Rtm.ParticipantSelf == null)
        {
            return;
        }

        Rtm.ParticipantSelf.RaceAgain = true;

        Rtm.SendToAll(true, default(RtmMessages.RaceAgain));
    }

    public static void SendFinishInfo(float time)
    {
        if (Rtm.ParticipantSelf == null)
        {
            return;
        }

        // Keeps the local finish time alongside the one peers store on receipt, so both sides hold
        // each racer's time.
        Rtm.ParticipantSelf.FinishTime = time;

        RtmMessages.FinishInfo message = new RtmMessages.FinishInfo();
        message.Time = time;
        Rtm.SendToAll(true, message);
    }

    public static void SendStartInfo()
    {
        if (Rtm.ParticipantSelf == null)
        {
            return;
        }

        Rtm.ParticipantSelf.StartedToRace = true;

        Rtm.SendToAll(true, default(RtmMessages.StartInfo));
    }

    /// <summary>
    /// Unlike the other Send methods, nothing is recorded locally; the version is only broadcast.
    /// </summary>
    public static void SendVersionInfo(int version)
    {
        if (Rtm.ParticipantSelf == null)
        {
            return;
        }

        RtmMessages.VersionInfo message = new RtmMessages.VersionInfo();
        message.Version = version;
        Rtm.SendToAll(true, message);
    }

    /// <summary>
    /// Null messages are dropped, and IDs not listed in the switch are ignored silently. Each cast
    /// relies on the MessageId matching the message's concrete type.
    /// </summary>
    private static void mRtm_NoViewMessageReceivedEvent(bool isReliable, string senderId, RtmMessages.Message message)
    {
        if (message == null)
        {
            return;
        }

        switch (message.MessageId)
        {
            case (int)RtmMessages.MessageId.ROOM_SETUP:
                HandleRoomSetup(senderId, (RtmMessages.RoomSetup)message);
                break;
            case (int)RtmMessages.MessageId.READY_INFORMATION:
                HandleReadyInfo(senderId, (RtmMessages.ReadyInfo)message);
                break;
            case (int)RtmMessages.MessageId.RACE_AGAIN:
                HandleRaceAgain(senderId, (RtmMessages.RaceAgain)message);
                break;
            case (int)RtmMessages.MessageId.FINISH_INFORMATION:
                HandleFinishInfo(senderId, (RtmMessages.FinishInfo)message);
                break;
            case (int)RtmMessages.MessageId.START_INFORMATION:
                HandleStartInfo(senderId, (RtmMessages.StartInfo)message);
                break;
            case (int)RtmMessages.MessageId.VERSION_INFORMATION:
                HandleVersionInfo(senderId, (RtmMessages.VersionInfo)message);
                break;
        }
    }

    /// <summary>
    /// A message from an unknown sender is ignored, and no event fires. Otherwise the sender's
    /// participant is reset first, then filled from the message, and its colors are rebuilt fully
    /// opaque.
    /// </summary>
    private static void HandleRoomSetup(string senderId, RtmMessages.RoomSetup message)
    {
        DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DBG Handle Room Setup");
        RtmParticipant aParticipant = Rtm.GetParticipant(senderId);
        if (aParticipant == null)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DBG Handle Room Setup paticipent null");
            return;
        }

        aParticipant.Reset();
        aParticipant.VehicleName = message.CarSelection;
        aParticipant.MultiplayerRaceWins = message.MultiplayerRaceWins;
        aParticipant.VehiclePerformanceIndex = message.VehiclePerformanceIndex;
        aParticipant.DriverScore = message.DriverScore;
        aParticipant.BodyColor = new Color32(message.BodyColorRed, message.BodyColorGreen, message.BodyColorBlue, 255);
        aParticipant.RimColor = new Color32(message.RimColorRed, message.RimColorGreen, message.RimColorBlue, 255);
        if (RoomSetupArrived != null)
        {
            // Hands the sender's random seed to listeners so both sides can use the same value.
            RoomSetupArrived(message.RandomSeed);
        }

    }

    private static void HandleReadyInfo(string senderId, RtmMessages.ReadyInfo message)
    {
        RtmParticipant aParticipant = Rtm.GetParticipant(senderId);
        if (aParticipant == null)
        {
            return;
        }

        // Mirrors SendReady on the sender's record; OpponentReady does not say which participant
        // became ready.
        aParticipant.IsReady = true;

        if (OpponentReady != null)
        {
            OpponentReady();
        }
    }

    private static void HandleRaceAgain(string senderId, RtmMessages.RaceAgain message)
    {
        RtmParticipant aParticipant = Rtm.GetParticipant(senderId);
        if (aParticipant == null)
        {
            return;
        }

        aParticipant.RaceAgain = true;

        if (OpponentRaceAgain != null)
        {
            OpponentRaceAgain();
        }
    }

    private static void HandleFinishInfo(string senderId, RtmMessages.FinishInfo message)
    {
        RtmParticipant aParticipant = Rtm.GetParticipant(senderId);
        if (aParticipant == null)
        {
            return;
        }

        // The same time is stored on the sender and passed to FinishInfoArrived.
        aParticipant.FinishTime = message.Time;

        if (FinishInfoArrived != null)
        {
            FinishInfoArrived(message.Time);
        }
    }

    private static void HandleStartInfo(string senderId, RtmMessages.StartInfo message)
    {
        RtmParticipant aParticipant = Rtm.GetParticipant(senderId);
        if (aParticipant == null)
        {
            return;
        }

        // Mirrors SendStartInfo on the sender's record before StartInfoArrived fires.
        aParticipant.StartedToRace = true;

        if (StartInfoArrived != null)
        {
            StartInfoArrived();
        }
    }

    /// <summary>
    /// Does not look up the sender, so the event fires even for unknown senders, and nothing is
    /// stored on a participant.
    /// </summary>
    private static void HandleVersionInfo(string senderId, RtmMessages.VersionInfo message)
    {
        if (VersionInfoArrived != null)
        {
            VersionInfoArrived(message.Version);
        }
    }
}
