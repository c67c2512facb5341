using System;
using System.IO;
using System.Linq;
using Xunit;

public class FoundationTests : IDisposable
{
	readonly GameData mData = new GameData();

	public void Dispose() { mData.Dispose(); }

	[Fact]
	public void FirstRunFillsPlayerDataAndTheNextRunReadsItBack()
	{
		mData.Start();
		var player = PlayerData.Instance;
		Assert.Equal(1000, player.Cash);
		Assert.Equal(50, player.Gold);
		Assert.Equal(Config.Game.SoftwareVersion, player.FirstPlayedVersion);
		int firstDate = player.FirstPlayedDate;
		Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), firstDate.ToString().Substring(0, 8));
		var cars = StoredNames("asq32j");
		Assert.Equal(15, cars.Length);
		Assert.Contains("smart_fortwo", cars);
		Assert.Equal(80, StoredNames("5w47xqjm").Count(n => n.StartsWith("LEVEL ")));

		mData.Start();
		Assert.Equal(firstDate, PlayerData.Instance.FirstPlayedDate);
		Assert.Equal(Config.Game.SoftwareVersion, PlayerData.Instance.FirstPlayedVersion);
	}

	/// <summary>The names PlayerData keeps under the keys that start with prefix, read back through PlayerPrefsCryp.</summary>
	string[] StoredNames(string prefix)
	{
		var prefs = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(mData.Dir, "PlayerPrefs.json")));
		return prefs.RootElement.EnumerateObject().Select(p => p.Name)
			.Where(k => k.StartsWith(prefix) && k.Substring(prefix.Length).All(char.IsDigit))
			.Select(k => PlayerPrefsCryp.GetString(k, null, PlayerData.password)).ToArray();
	}
}
