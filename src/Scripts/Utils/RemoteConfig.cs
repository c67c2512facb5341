using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Settings the game reads from its remote config file (one "Name=value" a line); the defaults stay when it can't be read.
/// </summary>
public class RemoteConfig : DRAVATROSingleManager<RemoteConfig>
{
	public bool RateUsEnabled = true;
	public bool ToyotaGT86EnabledInMultiplayer = false;

	// percentages of the ad networks
	public int AdmobRewarded = 50;
	public int ChartboostRewarded = 30;
	public int AdmobInterstitial = 50;
	public int ChartboostInterstitial = 50;

	public float ShowAdsTimePeriod = 120.0f;

	public void Retreive(Action<bool> aOnComplete, float aTimeout)
	{
		StartCoroutine(RetreiveCoroutine(aOnComplete, aTimeout));
	}

	IEnumerator RetreiveCoroutine(Action<bool> aOnComplete, float aTimeout)
	{
		WWW www = new WWW(DRAVATROStringKeys.Instance.RmtcfgAndroidLink);
		float startTime = Time.realtimeSinceStartup;
		while (!www.isDone && Time.realtimeSinceStartup - startTime < aTimeout)
		{
			yield return null;
		}

		bool ok = www.isDone && string.IsNullOrEmpty(www.error) && Parse(www.text);
		if (aOnComplete != null)
		{
			aOnComplete(ok);
		}
	}

	bool Parse(string aText)
	{
		bool ok = false;
		foreach (string line in aText.Split('\n'))
		{
			string[] pair = line.Trim().Split('=');
			var field = pair.Length == 2 ? GetType().GetField(pair[0].Trim()) : null;
			if (field != null)
			{
				field.SetValue(this, Convert.ChangeType(pair[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
				ok = true;
			}
		}
		return ok;
	}
}
