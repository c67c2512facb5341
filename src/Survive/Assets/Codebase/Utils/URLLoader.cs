/*
 * Loads images from URLs through a singleton manager and can cache each one in PlayerPrefs as a
 * Base64-encoded PNG string. LoadTextureCached reads that cache unless asked to refresh it.
 * Otherwise it calls LoadTexture, whose coroutine hands back a texture or null.
 * CheckInternetConnection gathers every caller's callback into one event, so overlapping checks
 * share a single request, and it resets its busy flag once the result is out.
 */
using UnityEngine;
using System.Collections;
using System;

public class URLLoader : DRAVATROSingleManager<URLLoader>
{
	public void LoadTextureCached(string url, string cacheKey, Action<Texture2D> onComplete, bool forceUpdateCache = false)
	{
		// An empty key or URL reports null at once, without reading or writing the cache.
		if (cacheKey == string.Empty || url == string.Empty)
		{
			if (onComplete != null) onComplete(null);
			return;
		}

		// Both the cache read and the write below use this prefixed key.
		cacheKey = "12azxc53xz_" + cacheKey;

		if (PlayerPrefs.HasKey(cacheKey) && forceUpdateCache == false)
		{
			string base64Png = PlayerPrefs.GetString(cacheKey,string.Empty);

			// A stored empty string reports null and does not fall back to downloading.
			if (base64Png == string.Empty)
			{
				if (onComplete != null) onComplete(null);
				return;
			}	

			var bytes = Convert.FromBase64String(base64Png);
			// The 32x32 size is only a starting point, because LoadImage resizes the texture to
			// the decoded image.
			var tex = new Texture2D(32,32,TextureFormat.RGB24,false);
			tex.LoadImage(bytes);
			tex.Apply();
			if (onComplete != null) onComplete(tex);
		}
		else
		{
			DRAVATROSingletone<DRAVATROUtils>.Instance.Log("URL Loader dowloading...");

			LoadTexture(url, (Texture2D texture) => 
			{
				if (texture != null)
				{
					DRAVATROSingletone<DRAVATROUtils>.Instance.Log("URL Loader dowload complete...");
					// A forced update overwrites any older entry under the same key.
					var bytes = texture.EncodeToPNG();
					string base64Png = Convert.ToBase64String(bytes);
					PlayerPrefs.SetString(cacheKey, base64Png);
					if (onComplete != null) onComplete(texture);
				}
				else
				{
					DRAVATROSingletone<DRAVATROUtils>.Instance.Log("URL Loader dowload complete error...");
					if (onComplete != null) onComplete(null);
				}
			});
		}
	}

	public void LoadTexture(string url ,Action<Texture2D> onComplete)
	{
		StartCoroutine(_LoadTexture (url, onComplete));
	}

	private IEnumerator _LoadTexture(string url ,Action<Texture2D> onComlete)
	{
		WWW www = new WWW (url);	

		yield return www;	

		if (onComlete != null)
		{
			if (www.isDone)
			{
				// Success needs no error and at least one downloaded byte; anything else gives
				// null.
				if (string.IsNullOrEmpty(www.error) && www.bytesDownloaded > 0)
					onComlete(www.texture);
				else
					onComlete(null);

			}else	onComlete(null);
			
		}	
	}	

	private event Action<bool> onCheckInternetConnectionEvent;
	private bool mCheckingConnection;

	public void CheckInternetConnection(string withURL, Action<bool> onComlete)
	{
		// The callback is added even while a check is running, so later callers get the result of
		// the request already in flight and their URL is ignored.
		onCheckInternetConnectionEvent += onComlete;

		if (mCheckingConnection == false)
		{
			mCheckingConnection = true;
			StartCoroutine(_CheckInternetConnection (withURL, onComlete));
		}
		else DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME ALREADY CHECKING");
	}

	private IEnumerator _CheckInternetConnection(string withURL, Action<bool> onComlete)
	{
		WWW www = new WWW (withURL);

		DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection coroutine starting ");
			
		yield return StartCoroutine(new WWWRequest(www));
	
		if (www.isDone)
		{
			DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection www.isDone == true ");

			if (string.IsNullOrEmpty(www.error )) 
			{
				DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection ok ");
				if (onCheckInternetConnectionEvent != null)
					onCheckInternetConnectionEvent(true);
			}else 
			{
				DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection not ok "+ www.error);
				if (onCheckInternetConnectionEvent != null)
					onCheckInternetConnectionEvent(false);
			}

		}else 
		{
			DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection www.isDone == false ");
			if (onCheckInternetConnectionEvent != null)
				onCheckInternetConnectionEvent(false);
		}

		// Clearing the flag and the event lets the next call start a fresh request with no stale
		// callbacks.
		mCheckingConnection = false;
		onCheckInternetConnectionEvent = null;

		DRAVATROSingletone<DRAVATROUtils>.Instance.Log(" PROFILE NAME _CheckInternetConnection coroutine end ");
	}

}
