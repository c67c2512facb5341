using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A car's run recorded by RecordManager to a file under persistentDataPath and replayed from it.</summary>
public class RecordingTests : IDisposable
{
	readonly GameData mData = new GameData();

	public RecordingTests() { Game.Boot(); }

	public void Dispose() { mData.Dispose(); }

	/// <summary>The manager of a new race: the last one's is gone, so the record is read from its file again.</summary>
	static RecordManager NewRace()
	{
		var old = UnityEngine.Object.FindObjectOfType<RecordManager>();
		if (old != null) UnityEngine.Object.DestroyImmediate(old.gameObject);
		return DRAVATROSingleManager<RecordManager>.Instance;
	}

	static Vector3 Track(float t) { return new Vector3(Mathf.Sin(t) * 2f, 0f, 15f * t); }

	[Fact]
	public void ARecordedRunReplaysFromItsFile()
	{
		var recorder = NewRace();
		Assert.Null(recorder.Init("Highway_smart_fortwo", 0));
		var car = new GameObject("smart_fortwo");
		recorder.StartRecord(car, car.name);
		for (int i = 1; i <= 200; i++)
		{
			car.transform.position = Track(i * 0.02f);
			Engine.Frame();
		}
		recorder.StopRecord(true, 60f);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Highway_smart_fortwo_srvl")));

		var record = NewRace().Init("Highway_smart_fortwo", 0);
		Assert.Equal("smart_fortwo", record.mObjectName);
		Assert.Equal(60f, record.mFloatMetaData0);
		Assert.Equal(16, record.RecordList.Count);
		foreach (var element in record.RecordList)
			Assert.InRange((element.mPosition - Track(element.mTime)).magnitude, 0f, 0.01f);
		var ghost = new GameObject("ghost");
		DRAVATROSingleManager<RecordManager>.Instance.StartPlay(ghost);
		for (int i = 1; i <= 200; i++)
		{
			Engine.Frame();
			if (i % 25 == 0 && i * 0.02f < record.RecordList[15].mTime) Assert.InRange((ghost.transform.position - Track(i * 0.02f)).magnitude, 0f, 1f);
		}
	}

	[Fact]
	public void AMissingOrDamagedFileIsNoRecord()
	{
		Assert.Null(NewRace().Init("City_smart_fortwo", 1));
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "City_smart_fortwo_chge"), "2\nsmart_fortwo\nFalse\n60\n0\nFalse\n0\n0\n1\n2\nthree\n");
		Assert.Null(NewRace().Init("City_smart_fortwo", 1));
	}
}
