using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine that runs until its WWW is done.
/// </summary>
public class WWWRequest : IEnumerator
{
	private WWW mWWW;

	public WWWRequest(WWW www)
	{
		mWWW = www;
	}

	public object Current { get { return null; } }

	public bool MoveNext()
	{
		return !mWWW.isDone;
	}

	public void Reset()
	{
	}
}
