/*
 * Holds one room member's identity and race state. RtmGooglePlay.OnRoomConnected creates these,
 * and RtmInterface tracks them.
 */
using UnityEngine;
using System;

public class RtmParticipant
{
    /// <summary>
    /// Sentinel FinishTime for a participant who has not finished the race.
    /// </summary>
    public const float NOT_FINISHED = 99999f;

    public RtmParticipant(string id)
    {
        IsLocal = false;
        Name = String.Empty;
        AvatarURL = String.Empty;
        Image = null;
        Id = id;
        // InRoom turns false when RemoveParticipant drops the participant, or when LeaveRoom is
        // called for the local one.
        InRoom = true;
        Reset();
    }

    /// <summary>
    /// Clears per-race state only. Id, Name, IsLocal, InRoom, AvatarURL, Image and GameVersion keep
    /// their values.
    /// </summary>
    public void Reset()
    {
        IsReady = false;
        RaceAgain = false;
        VehicleName = String.Empty;
        BodyColor = Color.white;
        RimColor = Color.white;
        StartedToRace = false;
        FinishTime = NOT_FINISHED;
        HasNitro = false;
        MultiplayerRaceWins = 0;
        VehiclePerformanceIndex = 0;
        DriverScore = 0;
    }

    public bool InRoom { get; set; }

    public string Id { get; private set; }

    public string Name { get; set; }
        
    public bool IsLocal { get; set; }

    public bool IsReady { get; set; }
    
    public bool RaceAgain { get; set; }
    
    public string VehicleName { get; set; }

    public Color BodyColor { get; set; }

    public Color RimColor { get; set; }

    public string AvatarURL { get; set; }

    public Texture2D Image { get; set; }

    public bool StartedToRace { get; set; }

    public float FinishTime { get; set; }

    public bool HasNitro { get; set; }

    public int GameVersion { get; set; }

    public int MultiplayerRaceWins { get; set; }

    public int VehiclePerformanceIndex { get; set; }

    public int DriverScore { get; set; }
}
