using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

/// <summary>Two games through the start, paired on the RTM stand-in's port; the room's setup in this process.</summary>
public class MultiplayerTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	static void FreePort()
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Environment.SetEnvironmentVariable("RTM_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
		free.Stop();
	}

	/// <summary>A game running beside the test, typed commands as the race goes on; what it prints is gathered.</summary>
	sealed class Peer : IDisposable
	{
		readonly GameData mData = new GameData();
		readonly Process mProcess;
		readonly StringBuilder mOutput = new StringBuilder();
		int mRead;
		/// <summary>The other game: its frames run alongside, so that each hears the other.</summary>
		public Peer Partner;

		public Peer()
		{
			mProcess = mData.Launch();
			mProcess.OutputDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
			mProcess.ErrorDataReceived += (s, e) => { lock (mOutput) mOutput.AppendLine(e.Data); };
			mProcess.BeginOutputReadLine();
			mProcess.BeginErrorReadLine();
		}

		public void Type(params string[] commands)
		{
			foreach (var command in commands) mProcess.StandardInput.WriteLine(command);
		}

		/// <summary>
		/// Runs frames a step at a time, and the partner's with them (their messages come in real time), until the screen shows the text;
		/// returns what was printed since the last call.
		/// </summary>
		public string Await(string text, float step = 0.2f)
		{
			for (var deadline = DateTime.Now.AddSeconds(90); DateTime.Now < deadline; )
			{
				int screens = Screens();
				string wait = "wait " + step.ToString(CultureInfo.InvariantCulture);
				Partner.Type(wait);
				Type(wait, "show");
				while (Screens() == screens && DateTime.Now < deadline && !mProcess.HasExited) Thread.Sleep(20);
				Thread.Sleep(20);
				lock (mOutput)
				{
					string news = mOutput.ToString(mRead, mOutput.Length - mRead);
					if (news.Contains(text))
					{
						mRead = mOutput.Length;
						return news;
					}
				}
			}
			lock (mOutput) throw new Exception("no " + text + " in:\n" + mOutput.ToString(mRead, mOutput.Length - mRead));
		}

		/// <summary>What the tapped method returns.</summary>
		public float Value(string method)
		{
			Type("tap " + method);
			return float.Parse(Regex.Match(Await("= "), "= (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
		}

		int Screens()
		{
			lock (mOutput) return Regex.Matches(mOutput.ToString(mRead, mOutput.Length - mRead), "^\\[", RegexOptions.Multiline).Count;
		}

		public void Dispose()
		{
			if (!mProcess.HasExited) mProcess.Kill(true);
			mProcess.WaitForExit();
			mProcess.Dispose();
			mData.Dispose();
		}
	}

	[Fact]
	public void TwoGamesPairRaceInTheSameLevelAndBothSeeTheResult()
	{
		FreePort();
		using (var a = new Peer())
		using (var b = new Peer())
		{
			a.Partner = b;
			b.Partner = a;
			string[] search = { "tap MenuManager.OnNextButtonClicked", "tap \"Multiplayer Mode\"", "tap HighWay", "tap MenuManager.OnNextButtonClicked" };
			a.Type(search);
			Assert.Contains("SEARCHING OPPONENTS", a.Await("SEARCHING OPPONENTS"));
			b.Type(search);

			// both load the level and wait in the lobby
			foreach (var lobby in new[] { a.Await("WAITING..."), b.Await("WAITING...") })
			{
				Assert.Contains("[Highway]", lobby);
				Assert.Contains("WIN THE RACE !", lobby);
			}

			a.Type("tap UIMultiplayerStartMenu.OnReadyButtonClicked");
			b.Type("tap UIMultiplayerStartMenu.OnReadyButtonClicked");
			a.Await("DISTANCE");
			b.Await("DISTANCE");

			// the opponent's car moves on the other screen as it drives
			a.Type("tap IOManager.OnThrottlePressed");
			float before = b.Value("OpponentVehicleController.GetDistanceMeters");
			a.Await("DISTANCE", 10f);
			Thread.Sleep(200);
			Assert.True(b.Value("OpponentVehicleController.GetDistanceMeters") > before + 50f);

			// the first over the line wins; the other hears of it
			Assert.Contains("YOU WIN", a.Await("YOU WIN", 2f));
			Assert.Contains("YOU LOST", b.Await("YOU LOST", 1f));

			// racing again brings both back to the lobby
			a.Type("tap UIEventForwarder.OnGameOverRaceAgainButtonClicked");
			b.Type("tap UIEventForwarder.OnGameOverRaceAgainButtonClicked");
			a.Await("WAITING...");
			b.Await("WAITING...");
		}
	}

	[Fact]
	public void AnAcceptedInvitationBringsBothToTheRaceWhereTheOneWhoLeavesLoses()
	{
		FreePort();
		using (var a = new Peer())
		using (var b = new Peer())
		{
			a.Partner = b;
			b.Partner = a;
			a.Type("tap MenuManager.OnNextButtonClicked", "tap \"Multiplayer Mode\"", "tap HighWay", "tap InviteUser", "tap MenuManager.OnNextButtonClicked");
			a.Await("WAITING OPPONENT");

			// the other game, on its menu, shows the invitation with the inviter's name; accepted, both meet in the lobby
			Assert.Contains("YOU HAVE BEEN INVITED TO RACE WITH USER " + Social.localUser.userName.ToUpper(), b.Await("INVITATION"));
			b.Type("tap UIMessageBox.OnOkButtonClicked");
			a.Await("WAITING...");
			b.Await("WAITING...");

			// the one who leaves mid-race loses and sees only itself gone; the other wins and sees it gone
			a.Type("tap UIMultiplayerStartMenu.OnReadyButtonClicked");
			b.Type("tap UIMultiplayerStartMenu.OnReadyButtonClicked");
			a.Await("DISTANCE");
			b.Await("DISTANCE");
			b.Type("key Escape");
			string lost = b.Await("YOU LOST");
			Assert.Single(Regex.Matches(lost.Substring(lost.LastIndexOf("[Highway]")), "LEFT RACE"));
			Assert.Contains("LEFT RACE", a.Await("YOU WIN"));
		}
	}

	[Fact]
	public void TheLeadersRoomSetupGivesTheOpponentsCarAndTheSharedSeedThenLoadsTheRace()
	{
		FreePort();
		DRAVATROSingletone<GameScenario>.Instance.Init();
		DRAVATROSingletone<GameScenario>.Instance.ModeType = GameScenario.EModeType.eMULTIPLAYER;
		var manager = DRAVATROSingleManager<MultiplayerManager>.Instance;
		bool load = false;
		manager.OnLoadGameEvent += () => load = true;
		NetworkUtils.Rtm.SignIn(null, false);
		manager.CreateRoom(0);
		var leader = new RealTimeClient();
		var listener = new Listener();
		leader.CreateQuickGame(1, 1, 1, listener);
		for (int i = 0; i < 500 && !load; i++)
		{
			Thread.Sleep(10);
			Engine.Frame();
			if (listener.Connected && i % 50 == 0)
				leader.SendMessageToAll(true, RtmDataManipulator.SerializeMessage(new RtmMessages.RoomSetup { CarSelection = "bmw_1", RandomSeed = 17 }, (byte)RtmView.EnViewId.NoViews));
		}
		Assert.True(load);
		Assert.Equal("bmw_1", DRAVATROSingletone<GameScenario>.Instance.OpponentVehicle);
		Assert.Equal(17, manager.ObviousRandomSeed);
		manager.LeaveRoom();
		leader.LeaveRoom();
		Engine.Frame();
	}

	class Listener : RealTimeMultiplayerListener
	{
		public bool Connected;
		public void OnRoomConnected(bool success) { Connected = success; }
		public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) { }
		public void OnLeftRoom() { }
		public void OnPeersDisconnected(string[] participantIds) { }
	}
}
