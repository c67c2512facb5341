// Stand-in for the Google Play Games plugin's real-time multiplayer: a room pairs two game processes over TCP on loopback (RTM_ADDRESS, RTM_PORT; default 127.0.0.1:47000); an invitation waits there for a game out of a room.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public interface RealTimeMultiplayerListener
	{
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Player { public string AvatarURL; }

	public class Participant
	{
		public string ParticipantId, DisplayName;
		public Player Player;
	}

	public class Invitation
	{
		public string InvitationId;
		public int Variant;
		public Participant Inviter;
	}

	/// <summary>
	/// Joining a room connects to the port, or listens on it when nobody does; the room is connected when
	/// the peer is there. The one that connects, whose frames run as the room forms, has the first participant id (the room's
	/// leader, whose setup counts). Messages go both ways as length-prefixed frames; the listener hears of them on
	/// the main thread, at the end of a frame. A game that invites listens with its invitation, which a game out of a room
	/// finds on the port.
	/// </summary>
	public class RealTimeClient
	{
		static readonly ConcurrentQueue<Action> sInbox = new ConcurrentQueue<Action>();
		TcpListener mServer;
		TcpClient mPeer;
		BinaryWriter mWriter;
		Participant mSelf, mOther;
		RealTimeMultiplayerListener mListener;
		internal InvitationReceivedDelegate mInvitationDelegate;
		string mInvitationId;

		static IPAddress Address { get { return IPAddress.Parse(Environment.GetEnvironmentVariable("RTM_ADDRESS") ?? "127.0.0.1"); } }
		static int Port { get { return int.Parse(Environment.GetEnvironmentVariable("RTM_PORT") ?? "47000"); } }

		static RealTimeClient()
		{
			Engine.EndOfFrame += () => { Action a; while (sInbox.TryDequeue(out a)) a(); };
		}

		public RealTimeClient() { Engine.EndOfFrame += LookForInvitation; }

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener); }
		public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { Join(listener, Guid.NewGuid().ToString("N"), variant); }
		public void AcceptFromInbox(RealTimeMultiplayerListener listener) { Join(listener); }
		public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener) { Join(listener); }

		void Join(RealTimeMultiplayerListener listener, string invitationId = "", uint variant = 0)
		{
			Close();
			mListener = listener;
			var client = new TcpClient();
			try
			{
				client.Connect(Address, Port);
				Start(() => { client.GetStream().WriteByte(1); return client; }, "p_1", "p_2", listener);
			}
			catch (SocketException)
			{
				client.Dispose();
				var server = mServer = new TcpListener(Address, Port);
				server.Start();
				Start(() => Accept(server, invitationId, variant), "p_2", "p_1", listener);
			}
		}

		/// <summary>
		/// The game that joins (its first byte 1), and the room is full; a game that looks (0) is told the room's invitation id
		/// ("" for none), variant and inviter, and goes.
		/// </summary>
		static TcpClient Accept(TcpListener server, string invitationId, uint variant)
		{
			while (true)
			{
				var peer = server.AcceptTcpClient();
				if (peer.GetStream().ReadByte() == 1)
				{
					server.Stop();
					return peer;
				}
				var writer = new BinaryWriter(peer.GetStream());
				writer.Write(invitationId);
				writer.Write(variant);
				writer.Write(Social.localUser.userName);
				peer.Close();
			}
		}

		/// <summary>
		/// Out of a room, five times a second of frames, looks on the port for a game that invites; the delegate hears of each
		/// invitation once, as one to accept (the game keeps it for AcceptInvitation).
		/// </summary>
		void LookForInvitation()
		{
			if (mInvitationDelegate == null || mListener != null || Time.frameCount % 10 != 0) return;
			var invitation = new Invitation { Inviter = new Participant() };
			try
			{
				using (var client = new TcpClient())
				{
					client.Connect(Address, Port);
					client.ReceiveTimeout = 1000;
					client.GetStream().WriteByte(0);
					var reader = new BinaryReader(client.GetStream());
					invitation.InvitationId = reader.ReadString();
					invitation.Variant = (int)reader.ReadUInt32();
					invitation.Inviter.DisplayName = reader.ReadString();
				}
			}
			catch (Exception e) when (e is SocketException || e is IOException) { return; }
			if (invitation.InvitationId == "" || invitation.InvitationId == mInvitationId) return;
			mInvitationId = invitation.InvitationId;
			mInvitationDelegate(invitation, true);
		}

		void Start(Func<TcpClient> connect, string selfId, string otherId, RealTimeMultiplayerListener listener)
		{
			new Thread(() =>
			{
				TcpClient peer = null;
				try
				{
					peer = mPeer = connect();
					var writer = mWriter = new BinaryWriter(peer.GetStream());
					var reader = new BinaryReader(peer.GetStream());
					lock (writer) writer.Write(Social.localUser.userName);
					mSelf = new Participant { ParticipantId = selfId, DisplayName = Social.localUser.userName };
					mOther = new Participant { ParticipantId = otherId, DisplayName = reader.ReadString() };
					sInbox.Enqueue(() => listener.OnRoomConnected(true));
					while (true)
					{
						int length = reader.ReadInt32();
						byte[] data = reader.ReadBytes(length);
						if (data.Length < length) break;
						sInbox.Enqueue(() => listener.OnRealTimeMessageReceived(true, otherId, data));
					}
				}
				catch (Exception) { }
				if (peer != null && peer == mPeer) sInbox.Enqueue(() => listener.OnPeersDisconnected(new[] { otherId }));
			}) { IsBackground = true }.Start();
		}

		void Close()
		{
			if (mServer != null) mServer.Stop();
			var peer = mPeer;
			mServer = null;
			mPeer = null;
			if (peer != null) peer.Close();
		}

		public void LeaveRoom()
		{
			Close();
			if (mListener != null) sInbox.Enqueue(mListener.OnLeftRoom);
			mListener = null;
		}

		public void SendMessageToAll(bool reliable, byte[] data)
		{
			if (mWriter == null || mPeer == null) return;
			try { lock (mWriter) { mWriter.Write(data.Length); mWriter.Write(data); } }
			catch (IOException) { }
		}

		public void SendMessage(bool reliable, string participantId, byte[] data)
		{
			if (mOther != null && participantId == mOther.ParticipantId) SendMessageToAll(reliable, data);
		}

		public List<Participant> GetConnectedParticipants()
		{
			var list = new List<Participant> { mSelf, mOther };
			list.Sort((a, b) => string.CompareOrdinal(a.ParticipantId, b.ParticipantId));
			return list;
		}

		public Participant GetSelf() { return mSelf; }
	}
}
