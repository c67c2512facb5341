/*
 * Routes network messages for one object. Setting ViewId registers the view with NetworkUtils.Rtm,
 * OnMessageToView re-raises each message to MessageIncomeEvent subscribers, and Serialize sends a
 * player state unreliably to all peers under this view's id.
 */
using UnityEngine;

public delegate void MessageIncomeHandler(bool isReliable, string senderId, RtmMessages.Message message);

public class RtmView : MonoBehaviour
{
    public event MessageIncomeHandler MessageIncomeEvent;

    byte mViewId;
    public byte ViewId {
        get { return mViewId; }
        set
        {
            mViewId = value;
            NetworkUtils.Rtm.UpdateViewDictionary(this);
        }
    }

    public RtmParticipant OwnerParticipant { get; set; }

    public void OnMessageToView(bool isReliable, string senderId, RtmMessages.Message message)
    {
        // With no subscribers, the message is dropped.
        if (MessageIncomeEvent != null)
            MessageIncomeEvent(isReliable, senderId, message);
    }

    public void Serialize(RtmMessages.PlayerState state)
    {
        NetworkUtils.Rtm.SendToAll(false, state, ViewId);
    }

    void Start()
    {
    }

    void OnDestroy()
    {

    }

    public enum EnViewId
    {
        AllViews = 0,
        NoViews = 255
    }
}
