using System;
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
}
