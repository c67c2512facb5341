using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

public class NetTests : IDisposable
{
	readonly GameData mData = new GameData();

	public NetTests()
	{
		NetworkUtils.Initialize();
	}

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void EveryMessageRoundTripsWithItsViewIdAndBadDataGivesNull()
	{
		RtmMessages.Message[] messages =
		{
			new RtmMessages.RoomSetup { CarSelection = "bmw_1", MultiplayerRaceWins = 3, VehiclePerformanceIndex = 420, DriverScore = 77,
				BodyColorRed = 1, BodyColorGreen = 2, BodyColorBlue = 3, RimColorRed = 4, RimColorGreen = 5, RimColorBlue = 6, RandomSeed = 19 },
			new RtmMessages.PlayerState { PositionX = 1.5f, LateralPositionY = -0.25f, PositionZ = 812.75f, LongitudalRotationX = 2f,
				SteeringRotationY = 359f, LateralRotationZ = 3.5f, SpeedMs = 41.2f, LateralSpeedMs = -1f, _0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode = 0x31 },
			new RtmMessages.ReadyInfo { Ready = 1 }, new RtmMessages.RaceAgain(), new RtmMessages.FinishInfo { Time = 63.25f },
			new RtmMessages.StartInfo(), new RtmMessages.VersionInfo { Version = 105 },
		};
		byte viewId = 0;
		foreach (var message in messages)
		{
			byte[] data = RtmDataManipulator.SerializeMessage(message, 2);
			viewId = 0;
			Assert.Equal(message, RtmDataManipulator.DeserializeMessage(data, ref viewId));
			Assert.Equal(2, viewId);
			Assert.Null(RtmDataManipulator.DeserializeMessage(data.Take(data.Length - 1).ToArray(), ref viewId));
			Assert.Null(RtmDataManipulator.DeserializeMessage(data.Concat(new byte[1]).ToArray(), ref viewId));
		}
		Assert.Null(RtmDataManipulator.DeserializeMessage(new byte[0], ref viewId));
		Assert.Null(RtmDataManipulator.DeserializeMessage(new byte[] { 255, 99 }, ref viewId));
	}

	[Fact]
	public void SignedInPlayerHasTheNameAndTheReportedScoreShows()
	{
		bool? signedIn = null;
		NetworkUtils.Rtm.SignIn(ok => signedIn = ok, false);
		Assert.True(signedIn);
		Assert.True(NetworkUtils.Rtm.IsAuthenticated());
		string user = Environment.GetEnvironmentVariable("USER");
		Assert.Equal(string.IsNullOrEmpty(user) ? "Player" : user, NetworkUtils.Rtm.PlayerName);

		NetworkUtils.Rtm.ReportScore("DRIVER", 4321);
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { NetworkUtils.Rtm.ShowLeaderboardUI(); }
		finally { Console.SetOut(console); }
		Assert.Contains("YOUR_DRIVER_LEADERBOARD_ID: " + NetworkUtils.Rtm.PlayerName + " 4321", output.ToString());
	}

	[Fact]
	public void SavedGameIsReadBack()
	{
		Game.Boot();
		NetworkUtils.Rtm.SignIn(null, false);
		string status = null;
		string[] values = null;
		NetworkUtils.Rtm.ShowSaveGameUI((v, s) => { values = v; status = s; });
		Assert.Equal("success", status);
		Assert.Null(values);
		byte[] saved = DRAVATROSingletone<PlayerData>.Instance.GetSaveGameData();
		bool done = false;
		NetworkUtils.Rtm.SaveGame(saved, "Cash 1000", new Texture2D(2, 2), ok => done = ok);
		Assert.True(done);

		NetworkUtils.Rtm.ShowSaveGameUI((v, s) => { values = v; status = s; });
		Assert.Equal(DRAVATROSingletone<PlayerData>.Instance.Cash.ToString(), values[0]);
		byte[] loaded = null;
		NetworkUtils.Rtm.LoadGameData(data => loaded = data);
		Assert.Equal(saved, loaded);
	}

	[Fact]
	public void ASignOutLastsThroughARaceUntilThePlayerSignsInAgain()
	{
		var screens = mData.Start("tap MenuManager.OnGameServicesButtonClicked", "tap MenuGameServices.OnLogInButtonClicked",
			"tap MenuManager.OnCloseGameServicesButtonClicked", "tap MenuManager.OnNextButtonClicked", "tap \"Free Ride\"", "tap HighWay",
			"tap MenuManager.OnNextButtonClicked", "key Escape", "tap UIEventForwarder.OnPauseMenuButtonClicked",
			"tap MenuManager.OnGameServicesButtonClicked", "show", "tap MenuGameServices.OnLogInButtonClicked", "show").Split("[Menu]");
		Assert.Contains("label: SIGN IN", screens[1]);
		Assert.Contains("label: SIGN OUT", screens[2]);
	}

	[Fact]
	public void TwoClientsOnLoopbackExchangeMessages()
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Environment.SetEnvironmentVariable("RTM_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
		free.Stop();
		NetworkUtils.Rtm.SignIn(null, false);
		bool connected = false;
		float finish = 0f;
		NetworkUtils.Rtm.RoomConnectedEvent += ok => connected = ok;
		NetworkUtils.FinishInfoArrived += time => finish = time;
		NetworkUtils.Rtm.QuickMatch1v1(1);
		var peer = new Peer();
		var client = new RealTimeClient();
		client.CreateQuickGame(1, 1, 1, peer);
		RunUntil(() => connected && peer.Connected);

		NetworkUtils.SendVersionInfo(105);
		RunUntil(() => peer.Received != null);
		byte viewId = 0;
		Assert.Equal(new RtmMessages.VersionInfo { Version = 105 }, RtmDataManipulator.DeserializeMessage(peer.Received, ref viewId));
		Assert.Equal(255, viewId);

		client.SendMessageToAll(true, RtmDataManipulator.SerializeMessage(new RtmMessages.FinishInfo { Time = 61.5f }, 255));
		RunUntil(() => finish != 0f);
		Assert.Equal(61.5f, finish);
		Assert.Equal(2, NetworkUtils.Rtm.Participants.Count);

		client.LeaveRoom();
		RunUntil(() => NetworkUtils.Rtm.Participants.Count == 1);
		NetworkUtils.Rtm.LeaveRoom();
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) { Thread.Sleep(10); Engine.Frame(); }
		Assert.True(done());
	}

	class Peer : RealTimeMultiplayerListener
	{
		public bool Connected;
		public byte[] Received;
		public void OnRoomConnected(bool success) { Connected = success; }
		public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) { Received = data; }
		public void OnRoomSetupProgress(float percent) { }
		public void OnLeftRoom() { }
		public void OnParticipantLeft(Participant participant) { }
		public void OnPeersConnected(string[] participantIds) { }
		public void OnPeersDisconnected(string[] participantIds) { }
	}
}
