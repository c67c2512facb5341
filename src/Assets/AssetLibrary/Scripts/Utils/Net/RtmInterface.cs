/*
 * Holds the platform-neutral side of online play. Sign-in, leaderboards, saved games and real-time
 * rooms are abstract here, while the participant and view bookkeeping is shared. A subclass such
 * as RtmGooglePlay fills a room from platform callbacks through Reset, AddParticipant and
 * AssignLeader. It then raises the public events through the protected Dispatch helpers, because
 * only this class can invoke them. Initialize must run first, since it creates every collection
 * the other members read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class RtmInterface
{
    public abstract event Action<bool> OnAuthenticatedEvent;
    public abstract event Action<string, bool> OnInvitationReceivedEvent;
    public event Action LeftRoomEvent;
    public event BoolParameterHandler RoomConnectedEvent;
    public event StringListParameterHandler PeersDisconnectedEvent;
    public event FloatParameterHandler RoomSetupProgressEvent;
    public event StringListParameterHandler PeersConnectedEvent;
    public event ParticipantParameterHandler ParticipantDisconnectedEvent;
    public event BoolStringMessageParameterHandler NoViewMessageReceivedEvent;

    /// <summary>
    /// Maps a game-side leaderboard key to the platform id; OnInitialize fills it, and ReportScore
    /// logs and drops any key that is absent.
    /// </summary>
    protected Dictionary<string, string> mLeaderBoardIDs;
    protected Action<Texture2D> mOnProfilePhotoReadyAction;
    protected Texture2D mPlayerAvatarTexture;
    protected Texture2D mGuestAvatarTexture;
    protected bool mInitialized;
    /// <summary>
    /// mParticipants and mParticipantList hold the same participants: the dictionary for lookup by
    /// id, the list for ordering. AddParticipant and RemoveParticipant update both.
    /// </summary>
    private Dictionary<string, RtmParticipant> mParticipants;
    /// <summary>
    /// Each entity's view is also registered by its view id in mViews, and RemoveParticipant drops
    /// it from both maps.
    /// </summary>
    private Dictionary<CarEntity, RtmView> mEntityViews;
    private List<RtmParticipant> mParticipantList;
    private Dictionary<byte, RtmView> mViews;

    public abstract void SignIn(Action<bool> connectionState, bool silent);

    public abstract void SignOut();

    public abstract void ShowLeaderboardUI();

    public abstract void ShowAchievementsUI();

    public abstract void UnlockAchievement(string achievementID, Action<bool> callback);

    public abstract void ReportScore(string leaderboard, long score);

    public abstract string PlayerName { get; }

    public abstract string PlayerID { get; }

    public abstract string PlayerAvatarURL { get; }

    public abstract Texture2D PlayerAvatarTexture { get; }

    public abstract Texture2D GuestAvatarTexture { get; set; }

    public abstract void GetAvatarTexture(Action<Texture2D> onReady);

    public abstract bool IsAuthenticated();

    public abstract void InviteFriends1v1(uint variant);

    public abstract void QuickMatch1v1(uint variant);

    public abstract void LeaveRoom();

    public abstract void AcceptInvitation();
    
    public abstract void SendToAll(bool reliable, RtmMessages.Message message, byte targetViewId = (byte)RtmView.EnViewId.NoViews);

    public abstract void SendToParticipant(bool reliable, string participantId, RtmMessages.Message message, byte targetViewId);

    public abstract bool IsSaveLoadAuthenticated();

    public abstract void ShowSaveGameUI(Action<string[], string> OnSavedGameOpened);

    public abstract void SaveGame(byte[] savedData, string description, Texture2D image, Action<bool> OnComplete);

    public abstract void LoadGameData(Action<byte[]> OnComplete);

    public void Initialize()
    {
        // The collections are created before the simulation check so that lookups and Reset still
        // work when platform setup is skipped. mLeaderBoardIDs must exist before OnInitialize adds
        // entries to it.
        mParticipants = new Dictionary<string, RtmParticipant>();
        mParticipantList = new List<RtmParticipant>();
        mEntityViews = new Dictionary<CarEntity, RtmView>();
        mViews = new Dictionary<byte, RtmView>();
        mLeaderBoardIDs = new Dictionary<string, string>();

        // In iOS simulation no platform is activated, and mInitialized stays false.
        if (Config.Game.IsIosSimulation)
        {
            return;
        }

        OnInitialize();

        mInitialized = true;
    }

    protected virtual void OnInitialize()
    {

    }    

    /// <summary>
    /// The Dispatch helpers let subclasses raise these events, and each does nothing when no
    /// handler is attached.
    /// </summary>
    protected void DispatchRoomSetupProgress(float percent)
    {
        if (RoomSetupProgressEvent != null)
        {
            RoomSetupProgressEvent(percent);
        }
    }
    
    protected void DispatchRoomConnected(bool success)
    {
        if (RoomConnectedEvent != null)
        {
            RoomConnectedEvent(success);
        }
    }

    protected void DispatchPeersConnected(string[] participantIds)
    {
        if (PeersConnectedEvent != null)
        {
            PeersConnectedEvent(participantIds);
        }
    }

    protected void DispatchPeersDisconnected(string[] participantIds)
    {
        if (PeersDisconnectedEvent != null)
        {
            PeersDisconnectedEvent(participantIds);
        }
    }

    protected void DispatchParticipantDisconnected(RtmParticipant participant)
    {
        if (ParticipantDisconnectedEvent != null)
        {
            ParticipantDisconnectedEvent(participant);
        }
    }

    protected void DispatchNoViewMessageReceived(bool isReliable, string senderId, RtmMessages.Message message)
    {
        if (NoViewMessageReceivedEvent != null)
        {
            NoViewMessageReceivedEvent(isReliable, senderId, message);
        }
    }

    protected void DispatchLeftRoom()
    {
        if (LeftRoomEvent != null)
        {
            LeftRoomEvent();
        }
    }

    /// <summary>
    /// Clears room state before a room is filled or after it is left. ParticipantLeader is left as
    /// is, and OnRoomConnected recomputes it with AssignLeader right after.
    /// </summary>
    protected void Reset()
    {
        mParticipants.Clear();
        mParticipantList.Clear();
        mEntityViews.Clear();
        mViews.Clear();
        ParticipantSelf = null;
    }

    protected void AddParticipant(RtmParticipant participant)
    {
        // Dictionary.Add throws on a duplicate id, so a participant can be added only once per
        // room.
        mParticipants.Add(participant.Id, participant);
        mParticipantList.Add(participant);
    }

    protected void RemoveParticipant(string id)
    {
        RtmParticipant participant = GetParticipant(id);
        if (participant != null)
        {
            participant.InRoom = false;
            mParticipantList.Remove(participant);
            mParticipants.Remove(id);

            // Removing from mEntityViews inside the foreach works only because the loop breaks
            // right after, before the enumerator moves on. At most one view is removed per call.
            foreach (var v in mEntityViews)
            {
                if (v.Value.OwnerParticipant == participant)
                {
                    mViews.Remove(v.Value.ViewId);
                    mEntityViews.Remove(v.Key);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sorted with the default string comparer; both the leader choice and SortParticipantIdList
    /// rest on this order.
    /// </summary>
    public List<string> GetSortedParticipantIdList()
    {
        List<string> list = new List<string>();
        foreach (var p in Participants)
        {
            list.Add(p.Id);
        }

        list.Sort();
        return list;
    }

    /// <summary>
    /// Reorders mParticipantList into ascending id order. Every id comes from that list, so the
    /// dictionary lookup finds each one.
    /// </summary>
    public void SortParticipantIdList() 
    {
        List<string> list = GetSortedParticipantIdList();
        mParticipantList.Clear();
        foreach (string p in list)
        {
            mParticipantList.Add(mParticipants[p]);
        }
    }

    /// <summary>
    /// The leader is the participant whose id sorts first, chosen from ids alone rather than join
    /// order. With ids "b7" and "a3", the leader is "a3". An empty room leaves it null.
    /// </summary>
    protected void AssignLeader()
    {
        ParticipantLeader = null;

        List<string> list = GetSortedParticipantIdList();
        if (list.Count > 0)
        {
            string id = list[0];
            ParticipantLeader = mParticipants[id];
        }
    }

    protected void DistributeMessageToViews(byte targetViewId, bool isReliable, string senderId, RtmMessages.Message message)
    {
        // View id 0 goes to every registered view, and any other id goes to that one view only. A
        // message for an unknown id is dropped. RtmGooglePlay routes id 255 elsewhere before
        // calling this.
        if (targetViewId == 0)
        {
            foreach (var pair in mViews)
            {
                pair.Value.OnMessageToView(isReliable, senderId, message);
            }
        }
        else
        {
            RtmView view = FindView(targetViewId);
            if (null != view)
            {
                view.OnMessageToView(isReliable, senderId, message);
            }
        }
    }

    public void ClearLeftRoomEvent()
    {
        // Drops all handlers at once, which only the declaring class can do with an event.
        LeftRoomEvent = null;
    }

    public void UpdateEntityViewDictionary(CarEntity entity, RtmView view)
    {
        if (mEntityViews.ContainsKey(entity))
        {
            mEntityViews[entity] = view;
        }
        else
        {
            mEntityViews.Add(entity, view);
        }
    }

    public void UpdateViewDictionary(RtmView view)
    {
        if (mViews.ContainsKey(view.ViewId))
        {
            mViews[view.ViewId] = view;
        }
        else
        {
            mViews.Add(view.ViewId, view);
        }
    }

    public RtmView FindView(CarEntity entity)
    {
        if (mEntityViews.ContainsKey(entity))
        {
            return mEntityViews[entity];
        }

        return null;
    }

    public RtmView FindView(byte viewId)
    {
        if (mViews.ContainsKey(viewId))
        {
            return mViews[viewId];
        }

        return null;
    }

    public RtmParticipant FindParticipant(string participantId)
    {
        if (mParticipants.ContainsKey(participantId))
        {
            return mParticipants[participantId];
        }

        return null;
    }

    public RtmParticipant ParticipantSelf { get; set; }

    public RtmParticipant ParticipantLeader { get; protected set; }

    /// <summary>
    /// A read-only wrapper over the live list: callers see later joins and departures but cannot
    /// change the list.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<RtmParticipant> Participants { get { return mParticipantList.AsReadOnly(); } }

    public RtmParticipant GetParticipant(string id)
    {
        if (mParticipants.ContainsKey(id))
        {
            return mParticipants[id];
        }

        return null;
    }
}
