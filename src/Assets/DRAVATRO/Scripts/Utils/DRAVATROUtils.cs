using System;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

public class DRAVATROUtils : DRAVATROSingletone<DRAVATROUtils>
{
	public DRAVATROUtils() { }

	public bool RaycastMulti(Ray[] rays, ref RaycastHit raycastHit, float maxDistance, int layerMask = -1)
	{
		if(rays == null || rays.Length <= 0)
		{
			return false;
		}
		raycastHit.distance = -1f;
		RaycastHit buf = new RaycastHit();
		if(Physics.Raycast(rays[0], out buf, maxDistance, layerMask))
		{
			raycastHit = buf;
		}
		for(int i = 1; i < rays.Length; ++i)
		{
			if(Physics.Raycast(rays[i], out buf, maxDistance, layerMask))
			{
				if(raycastHit.distance > 0f)
				{
					if(buf.distance < raycastHit.distance)
					{
						raycastHit = buf;
					}
				}
				else
				{
					raycastHit = buf;
				}
			}
		}
		return raycastHit.distance > 0f;
	}

	public int RaycastMulti(Ray[] rays, ref RaycastHit raycastHit, float[] maxDistances, int layerMask = -1)
	{
		int ret = -1;
		if(rays == null || rays.Length <= 0)
		{
			return ret;
		}
		raycastHit.distance = -1f;
		RaycastHit buf = new RaycastHit();
		if(Physics.Raycast(rays[0], out buf, maxDistances[0], layerMask))
		{
			raycastHit = buf;
			ret = 0;
		}
		for(int i = 1; i < rays.Length; ++i)
		{
			if(Physics.Raycast(rays[i], out buf, maxDistances[i], layerMask))
			{
				if(raycastHit.distance > 0f)
				{
					if(buf.distance < raycastHit.distance)
					{
						raycastHit = buf;
						ret = i;
					}
				}
				else
				{
					raycastHit = buf;
					ret = i;
				}
			}
		}
		return ret;
	}

	public bool RaycastMulti(Ray[] rays, ref RaycastHit[] raycastHits, float maxDistance, int layerMask = -1)
	{
		if(rays == null || rays.Length <= 0)
		{
			return false;
		}
		bool ret = false;
		for(int i = 0; i < rays.Length; ++i)
		{
			if(Physics.Raycast(rays[i], out raycastHits[i], maxDistance, layerMask))
			{
				ret = true;
			}
		}
		return ret;
	}

	/// <summary>
	/// アイテムアイテムをロードしますよー？
	/// </summary>
	/// <param name="resourceName">The resources name.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	public void LoadItem(string resourceName, out GameObject item, Vector3 position, Vector3 rotation)
	{
		item = (GameObject)Resources.Load(resourceName);
		Quaternion euler = Quaternion.Euler(rotation);
		
		if(item != null) {
			item = Instantiate<GameObject>(item, position, euler);
			string[] names = resourceName.Split('/');
			item.name = names [names.Length - 1];
		}
	}
	
	/// <summary>
	/// システムアイテムをロードしますよー？
	/// </summary>
	/// <param name="resourceName">The resources name.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	public GameObject LoadItem(string resourceName, Vector3 position, Vector3 rotation)
	{
		GameObject item = null;
		LoadItem(resourceName, out item, position, rotation);
		return item;
	}
	
	/// <summary>
	/// アイテムを複製したりして楽しいです？
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="original">Original.</param>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="keepLightmapIndex">If set to <c>true</c> keep lightmap index.</param>
	public GameObject DuplicateItem(GameObject original, Vector3 position, Vector3 rotation, bool keepLightmapIndex = false)
	{
		GameObject obj = null;
		if(original != null)
		{
			int[] lightmapIndices = null;
			Vector4[] lightmapScaleOffsets = null;
			
			if(keepLightmapIndex)
			{
				MeshFilter[] filters = original.GetComponentsInChildren<MeshFilter>();
				MeshRenderer[] meshRenderers = new MeshRenderer[filters.Length];
				
				lightmapIndices = new int[meshRenderers.Length];
				lightmapScaleOffsets = new Vector4[meshRenderers.Length];
				
				for(int i = 0; i < filters.Length; ++i)
				{
					MeshRenderer renderer = filters [i].GetComponent <MeshRenderer> ();
					
					if(renderer.enabled)
					{
						lightmapIndices [i] = renderer.lightmapIndex;
						lightmapScaleOffsets [i] = renderer.lightmapScaleOffset;
					}
				}
			}
			
			Quaternion euler = Quaternion.Euler(rotation);
			obj = Instantiate<GameObject>(original, position, euler);
			obj.name = original.transform.name;
			
			if(keepLightmapIndex)
			{
				MeshFilter[] filters = obj.GetComponentsInChildren<MeshFilter> ();
				MeshRenderer[] meshRenderers = new MeshRenderer [filters.Length];
				
				for(int i = 0; i < filters.Length; ++i)
				{
					MeshRenderer renderer = filters [i].GetComponent <MeshRenderer> ();
					
					if(renderer.enabled)
					{
						renderer.lightmapIndex = lightmapIndices [i];
						renderer.lightmapScaleOffset = lightmapScaleOffsets [i];
					}
				}
			}
			
		}
		
		return obj;
	}

	/// <summary>
	/// These is an delete item.
	/// </summary>
	/// <param name="item">Item.</param>
	public void DeleteItem(GameObject item)
	{
		DestroyImmediate(item);
		item = null;
	}

	/// <summary>
	/// Sets the layer recursively.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="layerNumber">Layer number.</param>
	public void SetLayerRecursively(GameObject go, int layerNumber)
	{
		if(go == null)
		{
			return;
		}
		
		foreach(Transform trans in go.GetComponentsInChildren<Transform>(true))
		{
			trans.gameObject.layer = layerNumber;
		}
	}

	/// <summary>
	/// Floats to time.
	/// </summary>
	/// <returns>The to time.</returns>
	/// <param name="time">Time.</param>
	public string FloatToTime(float time)
	{
		if ( time < 0f ) {
			int Time = (int)(-time * 10.0f);
			return "-" + ( Time / ( 10 * 60 ) ).ToString() + ":" +
					( Time / 10 % 60 ).ToString("00") + "." +
						( Time % 10 ).ToString();
		}
		else {
			int Time = (int)(time * 10.0f);
			return ( Time / ( 10 * 60 ) ).ToString() + ":" +
					( Time / 10 % 60 ).ToString("00") + "." +
						( Time % 10 ).ToString();
		}
	}

	/// <summary>
	/// Floats to time.
	/// </summary>
	/// <returns>The to time.</returns>
	/// <param name="time">Time.</param>
	public string FloatToTime_Hour(float time)
	{
		int Time = (int)(time * 10.0f);
		return ( Time / ( 10 * 60 * 60 ) ).ToString() + ":" +
			( Time / ( 10 * 60 ) % 60 ).ToString("00") + ":" +
				( Time / 10 % 60 ).ToString("00") + "." +
					( Time % 10 ).ToString();
	}

	/// <summary>
	/// Floats to time.
	/// </summary>
	/// <returns>The to time.</returns>
	/// <param name="time">Time.</param>
	public string FloatToTime_Day(float time)
	{
		int Time = (int)(time * 10.0f);
		return ( Time / ( 10 * 60 * 60 * 24 ) ).ToString() + "D " +
			( Time / ( 10 * 60 * 60 ) % 24 ).ToString("00") + ":" +
				( Time / ( 10 * 60 ) % 60 ).ToString("00") + ":" +
					( Time / 10 % 60 ).ToString("00") + "." +
						( Time % 10 ).ToString();
	}

	/// <summary>
	/// Seconds to time.
	/// </summary>
	/// <returns>The to time.</returns>
	/// <param name="time">Time.</param>
	public string IntSecondsToTime(int time)
	{
		return (time / 60).ToString() + ":" + (time % 60).ToString ("00");
	}
	
	/// <summary>
	/// Seconds to time_ hour.
	/// </summary>
	/// <returns>The to time_ hour.</returns>
	/// <param name="time">Time.</param>
	public string LongSecondsToTime_Hour(long time)
	{
		return (time / (60*60)).ToString() + ":" + (time / 60 % 60).ToString ("00") + ":" + (time % 60).ToString ("00");
	}
	
	/// <summary>
	/// Seconds to time_ hour.
	/// </summary>
	/// <returns>The to time_ hour.</returns>
	/// <param name="time">Time.</param>
	public string LongSecondsToTime_Day(long time)
	{
		if(time >= 60*60*24) {
			return (time / (60*60*24)).ToString () + "d " + (time / (60*60) % 24).ToString ("00") + ":" + 
				(time / 60 % 60).ToString ("00") + ":" + (time % 60).ToString ("00");
		} else {
			return LongSecondsToTime_Hour(time);
		}
	}

	/// <summary>
	/// Gets the numeric.
	/// </summary>
	/// <returns>The numeric.</returns>
	/// <param name="str">String.</param>
	public string GetNumerics(string str)
	{
		char[] stringArray = str.ToCharArray();
		
		string ret = string.Empty;
		
		foreach(char s in stringArray)
		{
			if (char.IsNumber(s) || s == '.' || s == ',')
			{
				ret += s.ToString();
			}
		}
		return ret;
	}

    /// <summary>
    /// Gets the Non numeric.
    /// </summary>
    /// <returns>The numeric.</returns>
    /// <param name="str">String.</param>
    public string GetNonNumerics(string str)
    {
        char[] stringArray = str.ToCharArray();

        string ret = string.Empty;

        foreach (char s in stringArray)
        {
            if (!char.IsNumber(s))
            {
                ret += s.ToString();
            }
        }
        return ret;
    }

	public float GetPriceFromString(string price)
	{
		string numeric = GetNumerics(price);
		float ret = -1;
		bool parse = float.TryParse(numeric, out ret);
		
		if(parse)
		{
			return ret;
		}
		else
		{
			return  -1;
		}
	}
	
	/// <summary>
	/// Gets the version string.
	/// </summary>
	/// <returns>The version string.</returns>
	/// <param name="version">Version.</param>
	public string GetVersionString(int version)
	{
		char[] VersionStringArray = version.ToString().ToCharArray();
		string VersionString = string.Empty;
		
		for(int i = 0; i < VersionStringArray.Length; ++i)
		{
			VersionString += VersionStringArray[i];
			if(i + 1 < VersionStringArray.Length)
				VersionString += ".";
		}
		
		return VersionString;
	}

	public long GetTimeSeconds() {

		return (long)( DateTime.UtcNow - new DateTime( 2015, 1, 1, 0, 0, 0 ) ).TotalSeconds;
	}

	public long GetDateWithSeconds() {
		string sec = DateTime.Now.ToString ("yyyyMMddHHmmss");
		long dateKey = 20150101000000;
		long.TryParse (sec, out dateKey);
		return dateKey;
	}

	public int GetDate() {
		string sec = DateTime.Now.ToString ("yyyyMMddHH");
		int dateKey = 2015010100;
        int.TryParse (sec, out dateKey);
		return dateKey;
	}
	
	/// <summary>
	/// Froms the matrix4x4.
	/// </summary>
	/// <param name="matrix">Matrix.</param>
	public void FromMatrix4x4(ref Transform transform, Matrix4x4 matrix)
	{
		transform.localScale = GetScale(matrix);
		transform.rotation = GetRotation(matrix);
		transform.position = GetPosition(matrix);
	}

	/// <summary>
	/// Gets the rotation.
	/// </summary>
	/// <returns>The rotation.</returns>
	/// <param name="matrix">Matrix.</param>
	public Quaternion GetRotation(Matrix4x4 matrix)
	{
		Vector3 forward = matrix.GetColumn(2);
		Vector3 upwards = matrix.GetColumn(1);
		return Quaternion.LookRotation(forward, upwards);
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="matrix">Matrix.</param>
	public Vector3 GetPosition(Matrix4x4 matrix)
	{
		float x = matrix.m03;
		float y = matrix.m13;
		float z = matrix.m23;
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Gets the scale.
	/// </summary>
	/// <returns>The scale.</returns>
	/// <param name="matrix">Matrix.</param>
	public Vector3 GetScale(Matrix4x4 matrix)
	{
		Vector3 scale = new Vector3(
			matrix.GetColumn(0).magnitude,
			matrix.GetColumn(1).magnitude,
			matrix.GetColumn(2).magnitude);
		if (Vector3.Cross(matrix.GetColumn(0), matrix.GetColumn(1)).normalized !=
             (Vector3)matrix.GetColumn(2).normalized)
         {
             scale.x *= -1;
        }
		return scale;
	}

    public void WriteToFile(object obj)
    {
    }

    public void Log(object message)
	{
#if UNITY_EDITOR
		Debug.LogFormat("{0} {1}", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), message.ToString());
#endif
	}

    public Texture2D LoadPNG(string path)
    {
        Texture2D texture = null;
        if (File.Exists(path))
        {
            byte[] bytes = File.ReadAllBytes(path);
            texture = new Texture2D(2, 2);
            // 2x2 の Texture を生成し、受け取った png 画像を読み込む
            texture.LoadImage(bytes);
        }
        return texture;
    }
}
