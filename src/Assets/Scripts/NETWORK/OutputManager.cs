using System.Collections.Generic;

/// <summary>Keeps the last value sent on each output channel (the loading progress goes on TWENTY).</summary>
public class OutputManager : DRAVATROSingleManager<OutputManager>
{
	public enum EOutputChannel
	{
		TWENTY = 20
	}

	private readonly Dictionary<EOutputChannel, float> mData = new Dictionary<EOutputChannel, float>();

	public void SetData(EOutputChannel aChannel, float aValue)
	{
		mData[aChannel] = aValue;
	}
}
