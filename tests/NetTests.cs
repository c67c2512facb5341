using System;
using Xunit;

/// <summary>The menu's Google Play game services through the start.</summary>
public class NetTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void ASignOutLastsThroughARaceUntilThePlayerSignsInAgain()
	{
		string output = mData.Start("tap MenuManager.OnGameServicesButtonClicked", "tap MenuGameServices.OnLogInButtonClicked",
			"tap MenuManager.OnCloseGameServicesButtonClicked", "tap MenuManager.OnNextButtonClicked", "tap \"Free Ride\"", "tap HighWay",
			"tap MenuManager.OnNextButtonClicked", "key Escape", "tap UIEventForwarder.OnPauseMenuButtonClicked",
			"tap MenuManager.OnGameServicesButtonClicked", "show", "tap MenuGameServices.OnAchievementsButtonClicked", "show",
			"tap MenuGameServices.OnAchievementsButtonClicked");
		var screens = output.Split("[Menu]");
		Assert.Contains("label: SIGN IN", screens[1]);
		Assert.Contains("label: SIGN OUT", screens[2]);
		// signed out, the achievements button signs in; signed in, it shows the achievements
		Assert.Equal(1, output.Split("Achievements\n").Length - 1);
		Assert.EndsWith("Achievements\n", output);
	}
}
