using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with encrypted values: each value is stored as an AES cipher text (Base64) keyed by the password.
/// A key that was never set, or whose value can't be read back, gives the default.
/// </summary>
public static class PlayerPrefsCryp
{
	public static int GetInt(string key, int defaultValue, string password)
	{
		int value;
		return int.TryParse(Get(key, password), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value, string password)
	{
		Set(key, value.ToString(CultureInfo.InvariantCulture), password);
	}

	public static long GetLong(string key, long defaultValue, string password)
	{
		long value;
		return long.TryParse(Get(key, password), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static void SetLong(string key, long value, string password)
	{
		Set(key, value.ToString(CultureInfo.InvariantCulture), password);
	}

	public static float GetFloat(string key, float defaultValue, string password)
	{
		float value;
		return float.TryParse(Get(key, password), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static void SetFloat(string key, float value, string password)
	{
		Set(key, value.ToString("R", CultureInfo.InvariantCulture), password);
	}

	public static string GetString(string key, string defaultValue, string password)
	{
		return Get(key, password) ?? defaultValue;
	}

	public static void SetString(string key, string value, string password)
	{
		Set(key, value, password);
	}

	static string Get(string key, string password)
	{
		if (!PlayerPrefs.HasKey(key))
			return null;
		try
		{
			using (var aes = CreateAes(password))
			{
				var cipher = Convert.FromBase64String(PlayerPrefs.GetString(key));
				return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, aes.IV));
			}
		}
		catch (Exception)
		{
			return null;
		}
	}

	static void Set(string key, string value, string password)
	{
		using (var aes = CreateAes(password))
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV)));
		}
	}

	static Aes CreateAes(string password)
	{
		var aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
		aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(password));
		return aes;
	}
}
