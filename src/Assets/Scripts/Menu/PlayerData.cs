/*
 * Persists a player's settings, currency, unlocks, vehicle tuning, stage progress and statistics
 * through PlayerPrefsCryp. Most properties read or write storage directly under a fixed key and
 * the shared password, so no value is cached in fields. VehicleInfo and CarrierInfo keep static
 * registries of instances whose storage keys carry a per-instance numeric suffix, and GameStats
 * holds statistics behind its own lazily created instance. GetSaveGameData has the three nested
 * types and then PlayerData append every entry to the static SerializableDictionary buffer and
 * returns it as bytes. SetSaveGameData decodes bytes into that dictionary's map, and each type
 * then pulls its values out and writes them to storage, so one pass must finish before the next
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Holds no stored values in fields: each property goes to PlayerPrefsCryp on every get and set, so
/// a write is visible to the next read through any reference to this class.
/// </summary>
public class PlayerData : DRAVATROSingletone<PlayerData>, IPlayerPurchaseData
{
  /// <summary>
  /// Static text codec for the save blob. Serialize appends entries of the form key@text%tag; to
  /// mBuffer, GetByteArray turns that buffer into bytes and empties both stores, and Deserialize
  /// rebuilds mHashBuffer from bytes for ContainsValue and GetValue. All state is static, so
  /// instances hold nothing and every caller shares one buffer and one map.
  /// </summary>
  public class SerializableDictionary
  {
    /// <summary>
    /// Filled only by Deserialize and emptied by Clear, GetByteArray and the start of the next
    /// Deserialize; its values are boxed int, float, bool, long or string according to each entry's
    /// tag.
    /// </summary>
    private static Dictionary<string, object> mHashBuffer = new Dictionary<string, object>();
    /// <summary>
    /// Holds the entry text accumulated between Clear and GetByteArray; Deserialize also reuses it
    /// to hold the decoded string.
    /// </summary>
    private static string mBuffer = string.Empty;
        
    public SerializableDictionary()
    {
    }
        
    /// <summary>
    /// Appends one entry, so for key "k" and the int 3 the buffer grows by "k@3%d;". Nothing is
    /// written to storage here; the entry only exists in the buffer until GetByteArray.
    /// </summary>
    public static void Serialize(string key, object value)
    {
      bool error = false;
      // Floats are formatted with the invariant culture, so 1.5 becomes "1.5" on every device and
      // Deserialize can parse it back; bools become "True" or "False". A null value throws
      // NullReferenceException at ToString.
      string text = value is float ? ((float)value).ToString(CultureInfo.InvariantCulture) : value.ToString();
            
      // The three separator characters may not appear in the key or the text, because Deserialize
      // splits on them; an entry containing any of them is dropped without a log and is absent
      // from the blob.
      error = text.Contains("%");
      error = text.Contains("@") || error;
      error = text.Contains(";") || error;
      error = key.Contains("%") || error;
      error = key.Contains("@") || error;
      error = key.Contains(";") || error;
            
      if(error)
      {
        return;
      }

      // The tag follows the runtime type: f, s, b and l, and d for anything else, including int.
      // Deserialize turns d back into an int, so a value of some other type tagged d reads back as
      // an int or as 0.
      string type = "d";
      if(value is float)
      {
        type = "f";
      }
      else if(value is string)
      {
        type = "s";
      }
      else if(value is bool)
      {
        type = "b";
      }
			else if(value is long)
			{
				type = "l";
			}

      // Entries are only appended, so serializing the same key twice leaves two entries in the
      // buffer.
      mBuffer = mBuffer + key + "@" + text + "%" + type + ";";
    }
        
    /// <summary>
    /// Empties both stores; GetSaveGameData calls this first so entries left from an unfinished
    /// pass do not end up in the new blob.
    /// </summary>
    public static void Clear()
    {
      mBuffer = string.Empty;
      mHashBuffer.Clear();
    }
        
    /// <summary>
    /// Returns the buffer's bytes and then empties the buffer and the map, so a second call returns
    /// an empty array and GetValue returns null until the next Deserialize.
    /// </summary>
    public static byte[] GetByteArray()
    {
      byte[] buffer = _GetBytes(mBuffer);
      mBuffer = string.Empty;
      mHashBuffer.Clear();
      return buffer;
    }

    /// <summary>
    /// Replaces the map with the entries decoded from buffer: bytes become a string, the string is
    /// split on ';' into entries, and each entry on '@' and '%' into key, text and tag. For the
    /// text "k@3%d;k@7%d;" the map ends with k = 3, because a key already present is skipped.
    /// </summary>
    public static void Deserialize(byte[] buffer)
    {
      mBuffer = string.Empty;
      mHashBuffer.Clear();
      // GetString throws ArgumentException when the byte count is odd, since BlockCopy is asked
      // for more bytes than the char array holds; the map then stays empty after the clear above.
      mBuffer = GetString(buffer);
            
      char[] cE = { ';' };
      string[] pairs = mBuffer.Split(cE);

      // Splitting "a@1%d;" on ';' yields "a@1%d" and a trailing empty string, which the check
      // below skips.
      foreach (string p in pairs)
      {
        if (p != string.Empty)
        {
          char[] c = { '@', '%' };
          string[] values = p.Split(c);

          // Exactly three parts are needed; an entry with a missing or extra separator, such as
          // "a@1", is logged and ignored.
          if (values.Length == 3)
          {
            if (!mHashBuffer.ContainsKey(values[0]))
            {
              // Starts as boxed int 0, which is what gets stored when the tag is unknown.
              int outValue1 = 0;
              object o = outValue1;
              if (values[2] == "d")
              {
                int i;
                // A failed parse leaves i at 0 and still stores it, so a malformed number reads
                // back as 0 instead of raising an error.
                int.TryParse(values[1], out i);
                o = i;
              }
              else if (values[2] == "f")
              {
                float i;
                // The invariant culture is tried first, matching Serialize; if that fails the
                // device culture is tried, so "1,5" still parses where comma is the decimal
                // separator, and otherwise i stays 0.
                if (!float.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out i))
                  float.TryParse(values[1], out i);
                o = i;
              }
              else if (values[2] == "b")
              {
                bool i;
                // Accepts "True" and "False" in any letter case; any other text stores false.
                bool.TryParse(values[1], out i);
                o = i;
              }

							else if(values[2] == "l")
							{
								long i;
								long.TryParse(values[1], out i);
								o = i;
							}

              else if (values[2] == "s")
              {
                // Strings are kept as written; Serialize already refused any text containing a
                // separator.
                o = values[1];
              }
              else
              {
                UnityEngine.Debug.Log("ZXC DeSerializeBuffer, Error on " + p + " " + values[2]);
              }
              // Unknown tags still add the key, holding the boxed int 0.
              mHashBuffer.Add(values[0], o);
            }
          }
          else
          {
            UnityEngine.Debug.Log("ZXC DeSerializeBuffer, Error 2 on " + p);
          }
        }
      }
    }

    /// <summary>
    /// Checks keys, not values, in the map built by the last Deserialize.
    /// </summary>
    public static bool ContainsValue(string key)
    {
      return mHashBuffer.ContainsKey(key);
    }

    /// <summary>
    /// Returns the boxed value, or null for an absent key. Callers unbox with a cast that needs the
    /// exact stored type: (int) on a boxed long throws InvalidCastException, and (int) on null
    /// throws NullReferenceException.
    /// </summary>
    public static object GetValue(string key)
    {
      if (!mHashBuffer.ContainsKey(key))
      {
        return null;
      }
            
      return mHashBuffer[key];
    }
        
    /// <summary>
    /// Copies the raw UTF-16 code units, two bytes per char in the platform's memory byte order,
    /// with no header or length prefix; "ab" gives four bytes. GetString is its exact inverse on
    /// the same byte order.
    /// </summary>
    private static byte[] _GetBytes(string str)
    {
      byte[] bytes = new byte[str.Length * sizeof(char)];
      Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
      return bytes;
    }
        
    /// <summary>
    /// Rebuilds chars from pairs of bytes; because there is no terminator or length field, two
    /// blobs can be joined byte for byte, as SetSaveGameData does, as long as each has an even
    /// length.
    /// </summary>
    private static string GetString(byte[] bytes)
    {
      char[] chars = new char[bytes.Length / sizeof(char)];
      Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
      return new string(chars);
    }   
  }

  /// <summary>
  /// Passed to every PlayerPrefsCryp call in this class; VehicleInfo and CarrierInfo copy it into
  /// their own field when constructed, whereas GameStats reads this field on each call.
  /// </summary>
  public static string password = "t23gh76kx02n";
	private bool logScreenEnabled = false;

	/// <summary>
	/// Storage keys that double as save-blob keys. Each must be unique across PlayerData,
	/// VehicleInfo, CarrierInfo and GameStats and free of '@', '%' and ';'. Changing one leaves the
	/// value stored under the old key unread.
	/// </summary>
	private const string MIRRORSENABLED = "75hn1262";
	private const string FLOATINGDASHBOARDEN = "123xj6fcbr";

  private const string SOUNDENABLED = "cbf15x";
  private const string MUSICENABLED = "ux76xhs";
  private const string SOUNDLEVEL = "ccfx10";
  private const string MUSICLEVEL = "ux84wxhs";

  private const string ADS_ENABLED = "t2xgfr";
  private const string EXTRA_LIFE = "5qwe7hvc";
  private const string LANGUAGE = "shb91hxv";

  private const string SW_VERSION = "wdxyrT";
  private const string FIRST_VS_BUILD = "48s77qdop";
  private const string FIRST_VS = "98x78";
  public const string FIRST_DATE = "5s4v1";

  private const string SELECTED_VEHICLE_NAME = "9hx57Ds";
  private const string CONTROLLER_MODE = "hst6xcs";
  private const string CONTROLLER_SENSITVITY = "hsgag6gxx";
  private const string AUTOMATIC_THROTTLE = "83h1g6z";

  public const string CASH = "cyrsfr32";
  public const string GOLD = "4tffr2a";
  public const string KEY = "asd8w3tf";

  private const string CASHDOUBLER = "0xg2";

  private const string DESERT_TRACK_ENABLED = "42d91xc";
  private const string CITY_TRACK_ENABLED = "2182scx";

  private const string HIGHWAY_EVENING_ENABLED = "48xtg1g";
  private const string HIGHWAY_NIGHT_ENABLED = "28x6ssg";
  private const string DESERT_EVENING_ENABLED = "48xag1d";
  private const string DESERT_NIGHT_ENABLED = "23x6lju";
  private const string CITY_EVENING_ENABLED = "42xhh1o";
  private const string CITY_NIGHT_ENABLED = "21x6gsp";

  private const string CURRENT_CARRIER_STAGE = "34f6tjv";
  private const string SELECTED_CARRIER_STAGE = "11tvgsv";

  private const string CAMERA_MODE = "yqf024";

  private const string FREE_CASH_TWITTER = "sdf3x34";
  private const string FREE_CASH_FACEBOOK = "g53hxy9";
  private const string FREE_CASH_YOUTUBE = "x4v69xh";
  
  private const string TOTAL_RACE_INSTANCE = "h76xyoc";
  private const string SHOW_TUTORIAL = "76jxh5f";
  private const string MULTIPLAYER_RACE_WINS = "sxwe243";
  private const string FRIEND_MULTIPLAYER_RACE_WINS = "sfvxe29";

  public const string SAVED_TO_CLOUD_DATE = "24fvc3s1";

	public const string LAST_LEVEL = "1xy172gd";
	private const string LAST_WAY_TYPE = "2fy374ed";
  private const string LAST_MULTI_RACE_TYPE = "17xgtqalf";
	private const string LAST_TIME_OF_DAY = "3z43f4ee";
	private const string LAST_MODE_TYPE = "4z43a4eg";

  private const string TRAFFIC_DENSITY = "1903ucyt";
  private const string AUTOMATIC_TRANSMISSION = "123hty3zmv";
  private const string INPUT_CALIBRATION = "52ftg9x";
  private const string DRIVE_ON_LEFT = "192awxhgd";
	private const string SHOW_FPS = "122awthbd";
	private const string SHOW_BLOOD = "13491asdqwe";
  private const string UNITS = "72bze27";

	private const string DAILY_BNS_CURRENT_DAY = "65abuvbx";
	private const string DAILY_BNS_CURRENT_TIME = "8hv2xbc";
	private const string DAILY_BNS_BONUS_DAY = "73z42fsga1";

	private const string MAX_INFINITE_SCORE_ONEWAY = "123qwegc";
	private const string MAX_INFINITE_SCORE_TWOWAY = "1q345ezf";
	private const string MAX_TIME_SCORE_ONEWAY = "16fqzpgx";
	private const string MAX_TIME_SCORE_TWOWAY = "1f34zezj";

	private const string STARTER_KIT_TIME = "1d8bxkl0";
	private const string STARTER_KIT = "2a8bc5k8hg";

	private const string RATE_US_STATUS = "3axxc5fcks";
	private const string LAST_RATE_US_WARN_NUM_GAME_PLAYED = "1953ctog2";

	private const string LAST_QUALITY_LEVEL = "23423hcvzx3";

  public PlayerData()
  { 
  }
	
	/// <summary>
	/// Uses the achievement ID itself as the storage key, so IDs share the key space with the
	/// constants above; the value reads 0 until first set and is not part of GetSaveGameData.
	/// </summary>
	public float GetAchievementPercentage(string achievementID)
	{
		return PlayerPrefsCryp.GetFloat(achievementID, 0, password);
	}

	public void SetAchievementPercentage(string achievementID, float percentage)
	{
		PlayerPrefsCryp.SetFloat(achievementID, percentage, password);
	}
 
	/// <summary>
	/// Stored as a long under the event ID itself, reading 0 until first set; like achievements it
	/// stays out of the save blob.
	/// </summary>
	public long GetEventIncrement(string eventID)
	{
		long increment = PlayerPrefsCryp.GetLong(eventID, 0, password);
		return increment;
	}

	public void SetEventIncrement(string eventID, long increment)
	{
		PlayerPrefsCryp.SetLong(eventID, increment, password);
	}

  /// <summary>
  /// Returns the shared GameStats instance, created on first access, whichever PlayerData it is
  /// read through.
  /// </summary>
  public GameStats GameStat
  {
    get { return GameStats.Instance; }
  }

  /// <summary>
  /// Read and written only through storage; GetSaveGameData does not include it, so loading a blob
  /// leaves it unchanged.
  /// </summary>
  public int SoftwareVersion
  {
    set { PlayerPrefsCryp.SetInt(SW_VERSION, value, password); }
   get { return PlayerPrefsCryp.GetInt(SW_VERSION, 100, password); }
  }

  /// <summary>
  /// A long serialized with tag l, so SetSaveGameData must unbox it as long; it is the only
  /// PlayerData entry that SetSaveGameData checks for null before its cast.
  /// </summary>
  public long FirstPlayedVersionBuild
  {
    set { PlayerPrefsCryp.SetLong(FIRST_VS_BUILD, value, password); }
   get { return PlayerPrefsCryp.GetLong(FIRST_VS_BUILD, 9999999, password); }
  }

  public int FirstPlayedVersion
  {
    set { PlayerPrefsCryp.SetInt(FIRST_VS, value, password); }
   get { return PlayerPrefsCryp.GetInt(FIRST_VS, 99999, password); }
  }

  public int FirstPlayedDate
  {
    set { PlayerPrefsCryp.SetInt(FIRST_DATE, value, password); }
    get { return PlayerPrefsCryp.GetInt(FIRST_DATE, 2015010100, password); }
  }

  /// <summary>
  /// Stored as an int where 1 reads as true and any other stored int as false; unset reads true
  /// through the default 1. The other bool properties use the same scheme and differ only in their
  /// default.
  /// </summary>
  public bool MirrorsEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(MIRRORSENABLED, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(MIRRORSENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(MIRRORSENABLED, 0, password);
  		}

  	}
  }

	/// <summary>
	/// Same scheme as MirrorsEnabled: unset reads true, and ResetPlayerData writes true as well.
	/// </summary>
	public bool FloatingDashboardEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(FLOATINGDASHBOARDEN, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
			PlayerPrefsCryp.SetInt(FLOATINGDASHBOARDEN, 1, password);
  		}
  		else
  		{
			PlayerPrefsCryp.SetInt(FLOATINGDASHBOARDEN, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Unset reads true; GetSaveGameData stores it as a b entry, so SetSaveGameData casts it back
  /// with (bool).
  /// </summary>
  public bool SoundEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(SOUNDENABLED, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(SOUNDENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(SOUNDENABLED, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Unset reads true; the flag and MusicLevel are separate keys, so turning music off leaves the
  /// stored level as it was.
  /// </summary>
  public bool MusicEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(MUSICENABLED, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(MUSICENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(MUSICENABLED, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Reads 1.0 when unset, while ResetPlayerData writes 0.5, so a reset and a never-written install
  /// start at different levels. Any float is stored without a range check.
  /// </summary>
  public float SoundLevel
  {
  	get { return PlayerPrefsCryp.GetFloat(SOUNDLEVEL, 1.00f, password); }
  	set { PlayerPrefsCryp.SetFloat(SOUNDLEVEL, value, password); }
  }

    /// <summary>
    /// Same 1.0 default and 0.5 reset value as SoundLevel; the float reaches the blob through the
    /// invariant culture.
    /// </summary>
    public float MusicLevel
    {
        get { return PlayerPrefsCryp.GetFloat(MUSICLEVEL, 1.00f, password); }
        set { PlayerPrefsCryp.SetFloat(MUSICLEVEL, value, password); }
    }

  /// <summary>
  /// Unset reads true; PurchaseNonConsumable sets it false for both "removeAds" and "starterKit",
  /// and ResetPlayerData sets it back to true.
  /// </summary>
  public bool AdsEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(ADS_ENABLED, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(ADS_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(ADS_ENABLED, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Unset reads false; among the purchase strings only "extreLife" sets it true.
  /// </summary>
  public bool ExtraLife
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(EXTRA_LIFE, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(EXTRA_LIFE, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(EXTRA_LIFE, 0, password);
  		}

  	}
  }

  /// <summary>
  /// An int index stored as given, reading 0 when unset, with no range check.
  /// </summary>
  public int Language
  {
  	set { PlayerPrefsCryp.SetInt(LANGUAGE, value, password); }
  	get { return PlayerPrefsCryp.GetInt(LANGUAGE, 0, password); }
  }

  /// <summary>
  /// An empty string is ignored by the setter, so the previous name stays stored; an unset key
  /// reads the default name passed to GetString.
  /// </summary>
  public string SelectedVehicleName
  {
  	set 
  	{
  		if(value != string.Empty)
  		{
        PlayerPrefsCryp.SetString(SELECTED_VEHICLE_NAME, value, password); 
      }
  	}
  	get { return PlayerPrefsCryp.GetString(SELECTED_VEHICLE_NAME, "smart_fortwo", password); }
  }

  /// <summary>
  /// Stored as given with no range check; reads 0 when unset, which is also the reset value.
  /// </summary>
  public int ControllerMode
  {
  	set { PlayerPrefsCryp.SetInt(CONTROLLER_MODE, value, password); }
  	get { return PlayerPrefsCryp.GetInt(CONTROLLER_MODE, 0, password); }
  }

  /// <summary>
  /// Reads 0.5 when unset, the same value ResetPlayerData writes.
  /// </summary>
  public float ControllerSensitivity
  {
  	set { PlayerPrefsCryp.SetFloat(CONTROLLER_SENSITVITY, value, password); }
  	get { return PlayerPrefsCryp.GetFloat(CONTROLLER_SENSITVITY, 0.5f, password); }
  }

  /// <summary>
  /// Unset reads false; ResetPlayerData writes false.
  /// </summary>
  public bool AutomaticThrottle
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(AUTOMATIC_THROTTLE, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(AUTOMATIC_THROTTLE, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(AUTOMATIC_THROTTLE, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Reads 1000 when unset, the amount ResetPlayerData writes too; AddConsumable and
  /// CheckMoneyForLoadingSavedGameData both go through this property.
  /// </summary>
  public int Cash
  {
  	set { PlayerPrefsCryp.SetInt(CASH, value, password); }
  	get { return PlayerPrefsCryp.GetInt(CASH, 1000, password); }
  }

  /// <summary>
  /// Reads 50 when unset, matching the reset value; AddConsumable adds to it for the item "gold".
  /// </summary>
  public int Gold
  {
  	set { PlayerPrefsCryp.SetInt(GOLD,value, password); }
  	get { return PlayerPrefsCryp.GetInt(GOLD, 50, password); }
  }

  /// <summary>
  /// Reads 0 when unset; AddConsumable adds to it for the item "key".
  /// </summary>
  public int Key
  {
  	set { PlayerPrefsCryp.SetInt(KEY,value, password); }
  	get { return PlayerPrefsCryp.GetInt(KEY, 0, password); }
  }

  /// <summary>
  /// Set true by the purchase string "cashDoubler"; only the flag is stored, and AddConsumable does
  /// not read it.
  /// </summary>
  public bool CashDoubler
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(CASHDOUBLER, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(CASHDOUBLER, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(CASHDOUBLER, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Unset reads false, as do CityTrackEnabled and the six evening and night flags below, and
  /// ResetPlayerData writes false to all eight.
  /// </summary>
  public bool DesertTrackEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(DESERT_TRACK_ENABLED, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(DESERT_TRACK_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(DESERT_TRACK_ENABLED, 0, password);
  		}

  	}
  }

  public bool CityTrackEnabled
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(CITY_TRACK_ENABLED, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(CITY_TRACK_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(CITY_TRACK_ENABLED, 0, password);
  		}

  	}
  }
  //highway
  public bool HighwayEveningEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(HIGHWAY_EVENING_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(HIGHWAY_EVENING_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(HIGHWAY_EVENING_ENABLED, 0, password);
  		}

  	}
  }

  public bool HighwayNightEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(HIGHWAY_NIGHT_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(HIGHWAY_NIGHT_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(HIGHWAY_NIGHT_ENABLED, 0, password);
  		}

  	}
  }

  //desert
  public bool DesertEveningEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(DESERT_EVENING_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(DESERT_EVENING_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(DESERT_EVENING_ENABLED, 0, password);
  		}

  	}
  }

  public bool DesertNightEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(DESERT_NIGHT_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(DESERT_NIGHT_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(DESERT_NIGHT_ENABLED, 0, password);
  		}

  	}
  }

  //city
  public bool CityEveningEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(CITY_EVENING_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(CITY_EVENING_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(CITY_EVENING_ENABLED, 0, password);
  		}

  	}
  }

  public bool CityNightEnabled
  {
  	get
  	{
  		int gecici = PlayerPrefsCryp.GetInt(CITY_NIGHT_ENABLED, 0, password);

  		if(gecici == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(CITY_NIGHT_ENABLED, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(CITY_NIGHT_ENABLED, 0, password);
  		}

  	}
  }

  


  /// <summary>
  /// Stage names stored as strings, both reading "LEVEL 1" when unset, which ResetPlayerData also
  /// writes; nothing here checks them against registered CarrierInfo names.
  /// </summary>
  public string CurrentCarrierStage
  {
  	set { PlayerPrefsCryp.SetString(CURRENT_CARRIER_STAGE, value, password); }
  	get { return PlayerPrefsCryp.GetString(CURRENT_CARRIER_STAGE, "LEVEL 1", password); }
  }

  public string SelectedCarrierStage
  {
  	set { PlayerPrefsCryp.SetString(SELECTED_CARRIER_STAGE, value, password); }
  	get { return PlayerPrefsCryp.GetString(SELECTED_CARRIER_STAGE, "LEVEL 1", password); }
  }

  /// <summary>
  /// Reads 1 when unset, but ResetPlayerData writes 3, so a reset and a never-written install
  /// differ.
  /// </summary>
  public int CameraMode
  {
  	set { PlayerPrefsCryp.SetInt(CAMERA_MODE, value, password); }
  	get { return PlayerPrefsCryp.GetInt(CAMERA_MODE, 1, password); }
  }

  /// <summary>
  /// The three free-cash flags read false when unset and are reset to false; only the flag is
  /// stored, and no cash is added here.
  /// </summary>
  public bool FreeCashTwitter
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(FREE_CASH_TWITTER, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_TWITTER, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_TWITTER, 0, password);
  		}

  	}
  }

  public bool FreeCashFacebook
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(FREE_CASH_FACEBOOK, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_FACEBOOK, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_FACEBOOK, 0, password);
  		}

  	}
  }

  public bool FreeCashYoutube
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(FREE_CASH_YOUTUBE, 0, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_YOUTUBE, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(FREE_CASH_YOUTUBE, 0, password);
  		}

  	}
  }

  /// <summary>
  /// A counter stored as given; callers increment it by a get followed by a set.
  /// </summary>
  public int TotalRaceInstance
  {
  	set { PlayerPrefsCryp.SetInt(TOTAL_RACE_INSTANCE, value, password); }
  	get { return PlayerPrefsCryp.GetInt(TOTAL_RACE_INSTANCE, 0, password); }
  }

  /// <summary>
  /// Unset reads true, the same value ResetPlayerData writes.
  /// </summary>
  public bool ShowTutorial
  {
  	get
  	{
  		int e = PlayerPrefsCryp.GetInt(SHOW_TUTORIAL, 1, password);

  		if(e == 1)
  		{
  			return true;
  		}

  		return false;
  	}

  	set
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(SHOW_TUTORIAL, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(SHOW_TUTORIAL, 0, password);
  		}

  	}
  }

  /// <summary>
  /// Win counters stored as given with default 0; ResetPlayerData does not write either, but both
  /// are part of the save blob.
  /// </summary>
  public int MultiplayerRaceWins
  {
  	set { PlayerPrefsCryp.SetInt(MULTIPLAYER_RACE_WINS, value, password); }
  	get { return PlayerPrefsCryp.GetInt(MULTIPLAYER_RACE_WINS, 0, password); }
  }

  public int FriendMultiplayerRaceWins
  {
  	set { PlayerPrefsCryp.SetInt(FRIEND_MULTIPLAYER_RACE_WINS, value, password); }
  	get { return PlayerPrefsCryp.GetInt(FRIEND_MULTIPLAYER_RACE_WINS, 0, password); }
  }

  /// <summary>
  /// As with SelectedVehicleName, an empty string is ignored and the old text stays stored; an
  /// unset key reads "-".
  /// </summary>
  public string SavedToCloudDate
  {
  	set 
  	{
  		if(value != string.Empty)
  		{
        PlayerPrefsCryp.SetString(SAVED_TO_CLOUD_DATE, value, password); 
      }
  	}
  	get { return PlayerPrefsCryp.GetString(SAVED_TO_CLOUD_DATE, "-", password); }
  }

	/// <summary>
	/// Reads "Highway" when unset, the same text ResetPlayerData writes.
	/// </summary>
	public string LastLevel
  {
  	set { PlayerPrefsCryp.SetString(LAST_LEVEL, value, password);}
  	get { return PlayerPrefsCryp.GetString(LAST_LEVEL, "Highway", password);}
  }
	
	/// <summary>
	/// This and the three selection ints below read 1 when unset and are reset to 1.
	/// </summary>
	public int LastWayType
	{
		set { PlayerPrefsCryp.SetInt(LAST_WAY_TYPE, value, password);}
		get { return PlayerPrefsCryp.GetInt(LAST_WAY_TYPE, 1, password);}
	}

  public int LastMultiRaceType
  {
    set { PlayerPrefsCryp.SetInt(LAST_MULTI_RACE_TYPE, value, password);}
    get { return PlayerPrefsCryp.GetInt(LAST_MULTI_RACE_TYPE, 1, password);}
  }
	
	public int LastTimeOfDay
	{
		set { PlayerPrefsCryp.SetInt(LAST_TIME_OF_DAY,value, password);}
		get { return PlayerPrefsCryp.GetInt(LAST_TIME_OF_DAY, 1, password);}
	}
	
	public int LastModeType
	{
		set { PlayerPrefsCryp.SetInt(LAST_MODE_TYPE,value, password);}
		get { return PlayerPrefsCryp.GetInt(LAST_MODE_TYPE, 1, password);}
	}

  /// <summary>
  /// Reads 15 when unset, the same value ResetPlayerData writes.
  /// </summary>
  public float TrafficDensity
  {
  	set { PlayerPrefsCryp.SetFloat(TRAFFIC_DENSITY, value, password); }
  	get { return PlayerPrefsCryp.GetFloat(TRAFFIC_DENSITY, 15f, password); }
  }

  /// <summary>
  /// Setter comes before getter here; unset reads true, unlike DriveOnLeft, ShowFPS and ShowBlood
  /// below, which read false.
  /// </summary>
  public bool AutomaticTransmission
  {
  	set 
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(AUTOMATIC_TRANSMISSION, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(AUTOMATIC_TRANSMISSION, 0, password);
  		}	
  	}

  	get 
  	{
  		int i = PlayerPrefsCryp.GetInt(AUTOMATIC_TRANSMISSION, 1, password);
  		if(i == 1)
  		{
  			return true;
  		}
  		return false;
  	}
  }

  /// <summary>
  /// Reads 0 when unset; ResetPlayerData also writes 0.
  /// </summary>
  public float InputCalibration
  {
  	set { PlayerPrefsCryp.SetFloat(INPUT_CALIBRATION, value, password); }
  	get { return PlayerPrefsCryp.GetFloat(INPUT_CALIBRATION, 0f, password); }
  }

  public bool DriveOnLeft
  {
    set 
    {
      if(value)
      {
        PlayerPrefsCryp.SetInt(DRIVE_ON_LEFT, 1, password);
      }
      else
      {
        PlayerPrefsCryp.SetInt(DRIVE_ON_LEFT, 0, password);
      } 
    }

    get 
    {
      int i = PlayerPrefsCryp.GetInt(DRIVE_ON_LEFT, 0, password);
      if(i == 1)
      {
        return true;
      }
      return false;
    }
  }

	public bool ShowFPS
	{
		set 
		{
			if(value)
			{
				PlayerPrefsCryp.SetInt(SHOW_FPS, 1, password);
			}
			else
			{
				PlayerPrefsCryp.SetInt(SHOW_FPS, 0, password);
			} 
		}

		get 
		{
			int i = PlayerPrefsCryp.GetInt(SHOW_FPS, 0, password);
			if(i == 1)
			{
				return true;
			}
			return false;
		}
	}
	
	public bool ShowBlood
	{
		set 
		{
			if(value)
			{
				PlayerPrefsCryp.SetInt(SHOW_BLOOD, 1, password);
			}
			else
			{
				PlayerPrefsCryp.SetInt(SHOW_BLOOD, 0, password);
			} 
		}

		get 
		{
			int i = PlayerPrefsCryp.GetInt(SHOW_BLOOD, 0, password);
			if(i == 1)
			{
				return true;
			}
			return false;
		}
	}

  /// <summary>
  /// Reads 0 when unset and is reset to 0.
  /// </summary>
  public int Units
  {
  	set { PlayerPrefsCryp.SetInt(UNITS, value, password); }
  	get { return PlayerPrefsCryp.GetInt(UNITS, 0, password); }
  }

	/// <summary>
	/// A long, tagged l in the blob, so SetSaveGameData reads it with a (long) cast; reads 0 when
	/// unset.
	/// </summary>
	public long DailyBonusCurrentTime
	{
		set { PlayerPrefsCryp.SetLong(DAILY_BNS_CURRENT_TIME, value, password);}
		get { return PlayerPrefsCryp.GetLong(DAILY_BNS_CURRENT_TIME, 0, password);}
	}
	
	public int DailyBonusCurrentDay
	{
		set { PlayerPrefsCryp.SetInt(DAILY_BNS_CURRENT_DAY,value, password);}
		get { return PlayerPrefsCryp.GetInt(DAILY_BNS_CURRENT_DAY, 1, password);}
	}
	
	/// <summary>
	/// Reads -1 until a value is written, and ResetPlayerData writes -1 back.
	/// </summary>
	public int DailyBonusBonusDay
	{
		set { PlayerPrefsCryp.SetInt(DAILY_BNS_BONUS_DAY,value, password);}
		get { return PlayerPrefsCryp.GetInt(DAILY_BNS_BONUS_DAY, -1, password);}
	}

  /// <summary>
  /// The four best-score values read -1 until written, and ResetPlayerData writes -1 to each; the
  /// setters store any value, so keeping a best is up to the caller.
  /// </summary>
  public int MaxInfiniteScoreOneWay
  {
  	set { PlayerPrefsCryp.SetInt(MAX_INFINITE_SCORE_ONEWAY,value, password);}
  	get { return PlayerPrefsCryp.GetInt(MAX_INFINITE_SCORE_ONEWAY, -1, password);}
  }

  public int MaxInfiniteScoreTwoWay
  {
  	set { PlayerPrefsCryp.SetInt(MAX_INFINITE_SCORE_TWOWAY,value, password);}
  	get { return PlayerPrefsCryp.GetInt(MAX_INFINITE_SCORE_TWOWAY, -1, password);}
  }

  public int MaxTimeScoreOneWay
  {
  	set { PlayerPrefsCryp.SetInt(MAX_TIME_SCORE_ONEWAY,value, password);}
  	get { return PlayerPrefsCryp.GetInt(MAX_TIME_SCORE_ONEWAY, -1, password);}
  }

  public int MaxTimeScoreTwoWay
  {
  	set { PlayerPrefsCryp.SetInt(MAX_TIME_SCORE_TWOWAY,value, password);}
  	get { return PlayerPrefsCryp.GetInt(MAX_TIME_SCORE_TWOWAY, -1, password);}
  }

  /// <summary>
  /// A long, read back with a (long) cast in SetSaveGameData; the starter-kit purchase does not
  /// change it.
  /// </summary>
  public long StarterKitTime
  {
  	set { PlayerPrefsCryp.SetLong(STARTER_KIT_TIME, value, password);}
  	get { return PlayerPrefsCryp.GetLong(STARTER_KIT_TIME, 0, password);}
  }

  /// <summary>
  /// Set true by the "starterKit" purchase together with AdsEnabled false; reads false when unset.
  /// </summary>
  public bool StarterKitBought
  {
  	set 
  	{
  		if(value)
  		{
  			PlayerPrefsCryp.SetInt(STARTER_KIT, 1, password);
  		}
  		else
  		{
  			PlayerPrefsCryp.SetInt(STARTER_KIT, 0, password);
  		} 
  	}

  	get 
  	{
  		int i = PlayerPrefsCryp.GetInt(STARTER_KIT, 0, password);
  		if(i == 1)
  		{
  			return true;
  		}
  		return false;
  	}
  }

  /// <summary>
  /// Both rate-us ints read 0 when unset and are reset to 0.
  /// </summary>
  public int RateUsStatus
  {
  	set { PlayerPrefsCryp.SetInt(RATE_US_STATUS, value, password);}
  	get { return PlayerPrefsCryp.GetInt(RATE_US_STATUS, 0, password);}
  }

  public int LastRateUsWarnNumGamePlayed
  {
  	set { PlayerPrefsCryp.SetInt(LAST_RATE_US_WARN_NUM_GAME_PLAYED, value, password);}
  	get { return PlayerPrefsCryp.GetInt(LAST_RATE_US_WARN_NUM_GAME_PLAYED, 0, password);}
  }

  /// <summary>
  /// Reads 1 when unset; it is not in the save blob, so loading one leaves it unchanged.
  /// </summary>
  public int LastQualityLevel
  {
    set { PlayerPrefsCryp.SetInt(LAST_QUALITY_LEVEL, value, password);}
    get { return PlayerPrefsCryp.GetInt(LAST_QUALITY_LEVEL, 1, password);}
  }

  /// <summary>
  /// Writes defaults to the nested registries first and then to every scalar listed, each through
  /// its setter, so storage changes immediately. The vehicle and carrier resets touch only
  /// instances already registered, so an early call resets just the scalars and GameStats.
  /// </summary>
  public void ResetPlayerData()
  {
  	// VehicleInfo.Reset marks the first vehicle in its name map owned and all others not owned.
  	PlayerData.VehicleInfo.Reset();
    PlayerData.CarrierInfo.Reset();
    // GameStat returns the shared GameStats instance, so this resets the same statistics whichever
    // PlayerData it goes through.
    PlayerData.Instance.GameStat.Reset();

		MirrorsEnabled = true;
	  FloatingDashboardEnabled = true;
    SoundEnabled = true;
    MusicEnabled = true;
    // 0.5 for both levels even though the getters read 1.0 for an unset key.
    SoundLevel = 0.5f;
    MusicLevel = 0.5f;

    AdsEnabled = true;
    ExtraLife = false;
    Language = 0;
    SelectedVehicleName = "smart_fortwo";
    ControllerMode = 0;
    ControllerSensitivity = 0.5f;
    AutomaticThrottle = false;
    Cash = 1000;
    Gold = 50;
    Key = 0;
    CashDoubler = false;

    DesertTrackEnabled = false;
    CityTrackEnabled = false;

    CityEveningEnabled = false;
    CityNightEnabled = false;
    HighwayEveningEnabled = false;
    HighwayNightEnabled = false;
    DesertEveningEnabled = false;
    DesertNightEnabled = false;

    CurrentCarrierStage = "LEVEL 1";
    SelectedCarrierStage = "LEVEL 1";

    CameraMode = 3;

    FreeCashTwitter = false;
    FreeCashFacebook = false;
    FreeCashYoutube = false;

    TotalRaceInstance = 0;
    ShowTutorial = true;

    SavedToCloudDate = string.Empty;

	  LastLevel = "Highway";
    LastWayType = 1;
    LastMultiRaceType = 1;

    LastTimeOfDay = 1;
    LastModeType = 1;
    TrafficDensity = 15f;  
    AutomaticTransmission = true;
    InputCalibration = 0f;
    DriveOnLeft = false;

		ShowFPS = false;
		ShowBlood = false;
    Units = 0;

		DailyBonusCurrentTime = 0;
		DailyBonusCurrentDay = 1;
		DailyBonusBonusDay = -1;

		MaxInfiniteScoreOneWay = -1;
		MaxInfiniteScoreTwoWay = -1;
		MaxTimeScoreOneWay = -1;
		MaxTimeScoreTwoWay = -1;

		StarterKitTime = 0;
		StarterKitBought = false;

		RateUsStatus = 0;
		LastRateUsWarnNumGamePlayed = 0;
  }

  /// <summary>
  /// Adds amount through a get and then a set, two storage calls; item names other than "cash",
  /// "gold" and "key" are ignored. Example: Gold at 50 and AddConsumable("gold", 25) stores 75, and
  /// a negative amount subtracts with no floor at 0.
  /// </summary>
  public void AddConsumable(string item, int amount)
  {
    if(item == "cash")
    {
      Cash = (Cash + amount);
    }
    else if(item == "gold")
    {
      Gold = (Gold + amount);
    }
    else if(item == "key")
    {
      Key = (Key + amount);
    }
  }

  /// <summary>
  /// Sets the stored flag for a known purchase string; "starterKit" also turns ads off, like
  /// "removeAds". Strings must match exactly, including "extreLife", and unknown strings change
  /// nothing.
  /// </summary>
  public void PurchaseNonConsumable(string item)
  {
    if(item == "cashDoubler")
    {
      CashDoubler = true;
    }
    else if(item == "removeAds")
    {
      AdsEnabled = false;
    }
		else if(item == "starterKit")
		{
      AdsEnabled = false;
      StarterKitBought = true;
		}
		else if(item == "extreLife")
		{
			ExtraLife = true;
		}
  }

  public int GetLanguageIndex()
  {
    return 0;
  }

	/// <summary>
	/// Builds the blob: Clear, then the vehicle, carrier and statistics entries, then every
	/// PlayerData entry, then GetByteArray, which empties the shared buffer and map again. Each
	/// value is read from storage at this moment, so the blob is a snapshot of storage.
	/// VehicleInfo.Serialize and CarrierInfo.Serialize need their registries created first, as they
	/// read the static maps directly.
	/// </summary>
	public byte[] GetSaveGameData()
	{
    SerializableDictionary.Clear();

    VehicleInfo.Serialize();
    CarrierInfo.Serialize();
    GameStat.Serialize();
    
    // Bools get tag b, ints d, floats f, longs l and strings s, which fixes the cast
    // SetSaveGameData must use for each key.
    SerializableDictionary.Serialize(MIRRORSENABLED, MirrorsEnabled);
    SerializableDictionary.Serialize(FLOATINGDASHBOARDEN, FloatingDashboardEnabled);
    SerializableDictionary.Serialize(SOUNDENABLED, SoundEnabled);
  	SerializableDictionary.Serialize(MUSICENABLED, MusicEnabled);
  	SerializableDictionary.Serialize(SOUNDLEVEL, SoundLevel);
  	SerializableDictionary.Serialize(MUSICLEVEL, MusicLevel);

    SerializableDictionary.Serialize(ADS_ENABLED, AdsEnabled);
  	SerializableDictionary.Serialize(EXTRA_LIFE, ExtraLife);
  	SerializableDictionary.Serialize(LANGUAGE, Language);
    // A long, tagged l, so it must be read back with a (long) cast, not (int).
    SerializableDictionary.Serialize(FIRST_VS_BUILD, FirstPlayedVersionBuild);
  	SerializableDictionary.Serialize(FIRST_VS, FirstPlayedVersion);
  	SerializableDictionary.Serialize(FIRST_DATE, FirstPlayedDate);

  	SerializableDictionary.Serialize(SELECTED_VEHICLE_NAME, SelectedVehicleName);
  	SerializableDictionary.Serialize(CONTROLLER_MODE, ControllerMode);
  	SerializableDictionary.Serialize(CONTROLLER_SENSITVITY, ControllerSensitivity);
  	SerializableDictionary.Serialize(AUTOMATIC_THROTTLE, AutomaticThrottle);

    SerializableDictionary.Serialize(CASH, Cash);
    SerializableDictionary.Serialize(GOLD, Gold);
    SerializableDictionary.Serialize(KEY, Key);
    SerializableDictionary.Serialize(CASHDOUBLER, CashDoubler);

    SerializableDictionary.Serialize(DESERT_TRACK_ENABLED, DesertTrackEnabled);
    SerializableDictionary.Serialize(CITY_TRACK_ENABLED, CityTrackEnabled);

    SerializableDictionary.Serialize(HIGHWAY_EVENING_ENABLED, HighwayEveningEnabled);
    SerializableDictionary.Serialize(HIGHWAY_NIGHT_ENABLED, HighwayNightEnabled);

    SerializableDictionary.Serialize(DESERT_EVENING_ENABLED, DesertEveningEnabled);
    SerializableDictionary.Serialize(DESERT_NIGHT_ENABLED, DesertNightEnabled);

    SerializableDictionary.Serialize(CITY_EVENING_ENABLED, CityEveningEnabled);
    SerializableDictionary.Serialize(CITY_NIGHT_ENABLED, CityNightEnabled);

    SerializableDictionary.Serialize(CURRENT_CARRIER_STAGE, CurrentCarrierStage);
    SerializableDictionary.Serialize(SELECTED_CARRIER_STAGE, SelectedCarrierStage);

    SerializableDictionary.Serialize(CAMERA_MODE, CameraMode);

    SerializableDictionary.Serialize(FREE_CASH_TWITTER, FreeCashTwitter);
    SerializableDictionary.Serialize(FREE_CASH_FACEBOOK, FreeCashFacebook);
    SerializableDictionary.Serialize(FREE_CASH_YOUTUBE, FreeCashYoutube);

    SerializableDictionary.Serialize(TOTAL_RACE_INSTANCE, TotalRaceInstance);
    SerializableDictionary.Serialize(SHOW_TUTORIAL, ShowTutorial);
    
  	SerializableDictionary.Serialize(MULTIPLAYER_RACE_WINS, MultiplayerRaceWins);
  	SerializableDictionary.Serialize(FRIEND_MULTIPLAYER_RACE_WINS, FriendMultiplayerRaceWins);

  	SerializableDictionary.Serialize(SAVED_TO_CLOUD_DATE, SavedToCloudDate);

  	SerializableDictionary.Serialize(LAST_LEVEL, LastLevel);
  	SerializableDictionary.Serialize(LAST_WAY_TYPE, LastWayType);
    SerializableDictionary.Serialize(LAST_MULTI_RACE_TYPE, LastMultiRaceType);
  	SerializableDictionary.Serialize(LAST_TIME_OF_DAY, LastTimeOfDay);
  	SerializableDictionary.Serialize(LAST_MODE_TYPE, LastModeType);

    SerializableDictionary.Serialize(AUTOMATIC_TRANSMISSION, AutomaticTransmission);
    SerializableDictionary.Serialize(DRIVE_ON_LEFT, DriveOnLeft);

		SerializableDictionary.Serialize(SHOW_FPS, ShowFPS);
    SerializableDictionary.Serialize(SHOW_BLOOD, ShowBlood);
    SerializableDictionary.Serialize(UNITS, Units);

  	SerializableDictionary.Serialize(DAILY_BNS_CURRENT_DAY, DailyBonusCurrentDay);
  	SerializableDictionary.Serialize(DAILY_BNS_CURRENT_TIME, DailyBonusCurrentTime);
  	SerializableDictionary.Serialize(DAILY_BNS_BONUS_DAY, DailyBonusBonusDay);

  	SerializableDictionary.Serialize(MAX_INFINITE_SCORE_ONEWAY, MaxInfiniteScoreOneWay);
  	SerializableDictionary.Serialize(MAX_INFINITE_SCORE_TWOWAY, MaxInfiniteScoreTwoWay);
  	SerializableDictionary.Serialize(MAX_TIME_SCORE_ONEWAY, MaxTimeScoreOneWay);
  	SerializableDictionary.Serialize(MAX_TIME_SCORE_TWOWAY, MaxTimeScoreTwoWay);

  	SerializableDictionary.Serialize(STARTER_KIT,StarterKitBought);
    SerializableDictionary.Serialize(STARTER_KIT_TIME,StarterKitTime);

  	SerializableDictionary.Serialize(RATE_US_STATUS, RateUsStatus);
  	SerializableDictionary.Serialize(LAST_RATE_US_WARN_NUM_GAME_PLAYED, LastRateUsWarnNumGamePlayed);
    
    // Also empties the map, so GetValue returns null until Deserialize runs again.
    return SerializableDictionary.GetByteArray();  
	}

	/// <summary>
	/// Loads a blob in two stages: the first decodes data followed by a fresh serialization of
	/// current storage, and the second has each type pull its values from the map and write them to
	/// storage. A failure in the second stage stops at the failing key, leaving earlier keys loaded
	/// and later ones unchanged, and is only logged.
	/// </summary>
	public void SetSaveGameData(byte[] data)
	{
		// GetSaveGameData runs as an argument before Deserialize starts, so its use of the shared
		// buffer and map is finished and cleared by then. Joining works because a non-empty blob
		// ends with ';'; a null data makes Concat throw ArgumentNullException, which is logged
		// below.
		try
		{
      // a key missing from the loaded data, as in an older version's save, keeps its current value: the first entry of a key wins
      SerializableDictionary.Deserialize(data.Concat(GetSaveGameData()).ToArray());
    }
    catch(Exception e)
    {
      UnityEngine.Debug.Log("ZXC exception SetSaveGameData 1" + e.Message);
      UnityEngine.Debug.Log("ZXC exception SetSaveGameData 1" + e.StackTrace);
    } 

    // The nested types load first; each catches failures while reading its entries, so a bad
    // vehicle, stage or statistic does not stop the PlayerData keys below.
    try
    {
      VehicleInfo.Deserialize();
      CarrierInfo.Deserialize();
      GameStat.Deserialize();
      
      // Each cast must match the tag GetSaveGameData wrote for the key; a key saved with a
      // different type throws InvalidCastException here and skips every later assignment.
      MirrorsEnabled = (bool) SerializableDictionary.GetValue(MIRRORSENABLED); 
      FloatingDashboardEnabled = (bool) SerializableDictionary.GetValue(FLOATINGDASHBOARDEN); 
    	SoundEnabled = (bool) SerializableDictionary.GetValue(SOUNDENABLED); 
    	MusicEnabled = (bool) SerializableDictionary.GetValue(MUSICENABLED); 
    	SoundLevel = (float) SerializableDictionary.GetValue(SOUNDLEVEL); 
    	MusicLevel = (float) SerializableDictionary.GetValue(MUSICLEVEL); 

      AdsEnabled = (bool) SerializableDictionary.GetValue(ADS_ENABLED); 
    	ExtraLife = (bool) SerializableDictionary.GetValue(EXTRA_LIFE); 
    	Language = (int) SerializableDictionary.GetValue(LANGUAGE); 
      
      // Other keys go straight to a cast, and a value-type cast of null throws
      // NullReferenceException; a key is absent only when neither joined blob has it, for example
      // when Serialize dropped it for containing a separator.
      object i = SerializableDictionary.GetValue(FIRST_VS_BUILD);
      if(i != null)
      {
        FirstPlayedVersionBuild = (long) i;
      }
    	FirstPlayedVersion = (int) SerializableDictionary.GetValue(FIRST_VS); 
    	FirstPlayedDate = (int) SerializableDictionary.GetValue(FIRST_DATE); 

    	SelectedVehicleName = (string) SerializableDictionary.GetValue(SELECTED_VEHICLE_NAME); 
    	ControllerMode = (int) SerializableDictionary.GetValue(CONTROLLER_MODE); 
    	ControllerSensitivity = (float) SerializableDictionary.GetValue(CONTROLLER_SENSITVITY); 
    	AutomaticThrottle = (bool) SerializableDictionary.GetValue(AUTOMATIC_THROTTLE); 

      Cash = (int) SerializableDictionary.GetValue(CASH); 
      Gold = (int) SerializableDictionary.GetValue(GOLD); 
      Key = (int) SerializableDictionary.GetValue(KEY); 
      CashDoubler = (bool) SerializableDictionary.GetValue(CASHDOUBLER); 

      DesertTrackEnabled = (bool) SerializableDictionary.GetValue(DESERT_TRACK_ENABLED); 
      CityTrackEnabled = (bool) SerializableDictionary.GetValue(CITY_TRACK_ENABLED); 
      
      HighwayEveningEnabled = (bool) SerializableDictionary.GetValue(HIGHWAY_EVENING_ENABLED); 
      HighwayNightEnabled = (bool) SerializableDictionary.GetValue(HIGHWAY_NIGHT_ENABLED); 
      
      DesertEveningEnabled = (bool) SerializableDictionary.GetValue(DESERT_EVENING_ENABLED); 
      DesertNightEnabled = (bool) SerializableDictionary.GetValue(DESERT_NIGHT_ENABLED); 
      
      CityEveningEnabled = (bool) SerializableDictionary.GetValue(CITY_EVENING_ENABLED); 
      CityNightEnabled = (bool) SerializableDictionary.GetValue(CITY_NIGHT_ENABLED); 
      

      CurrentCarrierStage = (string) SerializableDictionary.GetValue(CURRENT_CARRIER_STAGE); 
    	SelectedCarrierStage = (string) SerializableDictionary.GetValue(SELECTED_CARRIER_STAGE); 

    	CameraMode = (int) SerializableDictionary.GetValue(CAMERA_MODE); 

    	FreeCashTwitter = (bool) SerializableDictionary.GetValue(FREE_CASH_TWITTER); 
    	FreeCashFacebook = (bool) SerializableDictionary.GetValue(FREE_CASH_FACEBOOK); 
    	FreeCashYoutube = (bool) SerializableDictionary.GetValue(FREE_CASH_YOUTUBE); 

      TotalRaceInstance = (int) SerializableDictionary.GetValue(TOTAL_RACE_INSTANCE); 
      ShowTutorial = (bool) SerializableDictionary.GetValue(SHOW_TUTORIAL); 
      
    	MultiplayerRaceWins = (int) SerializableDictionary.GetValue(MULTIPLAYER_RACE_WINS); 
    	FriendMultiplayerRaceWins = (int) SerializableDictionary.GetValue(FRIEND_MULTIPLAYER_RACE_WINS); 

    	SavedToCloudDate = (string) SerializableDictionary.GetValue(SAVED_TO_CLOUD_DATE); 

      LastLevel = (string) SerializableDictionary.GetValue(LAST_LEVEL); 
      LastWayType = (int) SerializableDictionary.GetValue(LAST_WAY_TYPE); 
      LastMultiRaceType = (int) SerializableDictionary.GetValue(LAST_MULTI_RACE_TYPE); 
      LastTimeOfDay = (int) SerializableDictionary.GetValue(LAST_TIME_OF_DAY); 
      LastModeType = (int) SerializableDictionary.GetValue(LAST_MODE_TYPE); 

      AutomaticTransmission = (bool) SerializableDictionary.GetValue(AUTOMATIC_TRANSMISSION); 
      DriveOnLeft = (bool) SerializableDictionary.GetValue(DRIVE_ON_LEFT); 

			ShowFPS = (bool) SerializableDictionary.GetValue(SHOW_FPS);
			ShowBlood = (bool) SerializableDictionary.GetValue(SHOW_BLOOD);

      Units = (int) SerializableDictionary.GetValue(UNITS); 

      DailyBonusCurrentDay = (int) SerializableDictionary.GetValue(DAILY_BNS_CURRENT_DAY); 
      // DailyBonusCurrentTime and StarterKitTime are longs, so their casts must stay (long).
      DailyBonusCurrentTime = (long) SerializableDictionary.GetValue(DAILY_BNS_CURRENT_TIME); 
      DailyBonusBonusDay = (int) SerializableDictionary.GetValue(DAILY_BNS_BONUS_DAY); 

      MaxInfiniteScoreOneWay = (int) SerializableDictionary.GetValue(MAX_INFINITE_SCORE_ONEWAY); 
      MaxInfiniteScoreTwoWay = (int) SerializableDictionary.GetValue(MAX_INFINITE_SCORE_TWOWAY); 
      MaxTimeScoreOneWay = (int) SerializableDictionary.GetValue(MAX_TIME_SCORE_ONEWAY); 
      MaxTimeScoreTwoWay = (int) SerializableDictionary.GetValue(MAX_TIME_SCORE_TWOWAY); 

      StarterKitBought = (bool) SerializableDictionary.GetValue(STARTER_KIT); 
      StarterKitTime = (long) SerializableDictionary.GetValue(STARTER_KIT_TIME);

      RateUsStatus = (int) SerializableDictionary.GetValue(RATE_US_STATUS); 
      LastRateUsWarnNumGamePlayed = (int) SerializableDictionary.GetValue(LAST_RATE_US_WARN_NUM_GAME_PLAYED); 
    }
    catch(InvalidCastException e)
    {
      UnityEngine.Debug.Log("ZXC exception SetSaveGameData 2" + e.Message);
      UnityEngine.Debug.Log("ZXC exception SetSaveGameData 2" + e.StackTrace);
    }
    catch(Exception e)
    {
			UnityEngine.Debug.Log("ZXC exception SetSaveGameData 2" + e.Message);
			UnityEngine.Debug.Log("ZXC exception SetSaveGameData 2" + e.StackTrace);
    }
	}

  /// <summary>
  /// Returns true when the cash in the decoded map is below the cash now in storage, so map 800
  /// against stored 1200 gives true. It reads the map left by the last Deserialize, which
  /// GetByteArray empties; an absent CASH entry throws NullReferenceException on unboxing.
  /// </summary>
  public bool CheckMoneyForLoadingSavedGameData()
  {
    if((int) SerializableDictionary.GetValue(CASH) < Cash)
    {
    	return true;
    }

    return false;
  }
  
	/// <summary>
	/// Per-vehicle view over storage: each instance holds only its suffixed key strings and the
	/// password, and its properties read and write PlayerPrefsCryp under those keys. Instances are
	/// created once per name through CreateVehicleInfoInstance and kept in a static name map, which
	/// Reset, Serialize and Deserialize walk.
	/// </summary>
	public class VehicleInfo
  {
    /// <summary>
    /// Base keys; CreateVehicleInfoInstance appends the persistent-data index, so with index 4 each
    /// key gets "4" on its end. Two vehicles given the same index share every stored value.
    /// </summary>
    private string sName = "asq32j";
    private string sPrice = "seqcdd";
    private string sOwned = "asd312";
    private string sUpgradeCost = "f5yqhd";
    
    private string sEngineUpgrade = "xe4qss";
    private string sBrakeUpgrade = "3cwqs4f";
    private string sHandlingUpgrade = "5sqrtb";
    private string sGearRatios = "v4sdqf7d";
    private string sRideHeight = "2rfq5s";
    private string sFrontCamber = "hns2xqy";
    private string sRearCamber = "dfg5q8b";
    private string sPlate = "xcv5q7431b";
    private string sBodyColorThumbPos = "1xd538a";
    private string sRimColorThumbPos = "2rf5grl";

		/// <summary>
		/// Created by the first successful CreateVehicleInfoInstance; Reset checks it for null,
		/// while GetVehicleInfoByName, GetOwnedVehicleCount, Serialize and Deserialize use it
		/// directly and need at least one vehicle registered.
		/// </summary>
		private static Dictionary<string, VehicleInfo> msVehicleInfosByName;
    
    /// <summary>
    /// Copied from PlayerData.password at construction, so a later change to that static field does
    /// not reach existing instances.
    /// </summary>
    private string password;

    private VehicleInfo()
    {
      password = PlayerData.password;
    }
    
		/// <summary>
		/// Returns null for an empty name, and the registered instance for a known name, in which
		/// case persistantDataIndex is ignored. Otherwise it suffixes every key, writes the name to
		/// storage through the Name setter and registers the instance.
		/// </summary>
		public static VehicleInfo CreateVehicleInfoInstance(string name, int persistantDataIndex)
    {
      if(name == string.Empty)
      {
        return null;
      }

      if(msVehicleInfosByName != null && msVehicleInfosByName.ContainsKey(name))
      {
        return msVehicleInfosByName[name];
      }
      
      VehicleInfo info = new VehicleInfo();
      
      string sufix = persistantDataIndex.ToString();

      info.sName          += sufix;
      info.sPrice         += sufix;
      info.sOwned         += sufix;
      info.sUpgradeCost   += sufix;
      info.sEngineUpgrade += sufix;
      info.sBrakeUpgrade  += sufix;
      info.sHandlingUpgrade  += sufix;
      info.sGearRatios	  += sufix;
      info.sRideHeight    += sufix;
      info.sFrontCamber   += sufix;
      info.sRearCamber    += sufix;
      info.sPlate         += sufix;
      info.sBodyColorThumbPos += sufix;
      info.sRimColorThumbPos += sufix;
			
		  // The name is written under the new key, and Deserialize treats a missing name entry as
		  // the vehicle being absent from the blob.
		  info.Name = name;
       
      if(msVehicleInfosByName == null)
				msVehicleInfosByName = new Dictionary<string, VehicleInfo>();
			
			msVehicleInfosByName.Add(name, info);
        
      return info;
    }

		/// <summary>
		/// Logs and returns null for an unknown name; Reset and Serialize only pass names taken
		/// from the map, so their lookups find an instance.
		/// </summary>
		public static VehicleInfo GetVehicleInfoByName(string name)
    {
			if(msVehicleInfosByName.ContainsKey(name))
			{
				return msVehicleInfosByName[name];
			}

      UnityEngine.Debug.Log("name: " + name + " is not found, VehicleInfo.GetVehicleInfoByName ");
    
      return null;
    }

    /// <summary>
    /// Counts owned vehicles either from storage or, with fromSerializedData, from the map built by
    /// the last Deserialize. In that mode a vehicle with no owned entry unboxes null, throws, is
    /// logged and is not counted, so after GetByteArray empties the map the count is 0.
    /// </summary>
    public static int GetOwnedVehicleCount(bool fromSerializedData = false)
    {
      int count = 0;

			List<VehicleInfo> infoList = new List<VehicleInfo>(msVehicleInfosByName.Values);
      if(infoList != null && infoList.Count > 0)
      {
        foreach(VehicleInfo info in infoList)
        {
          if(info != null)
          {
            if(fromSerializedData)
            {
              try
              {
                if((bool) SerializableDictionary.GetValue(info.sOwned))
                {
                  count++;
                }
              }
              catch(Exception e)
              {
                UnityEngine.Debug.Log("ZXC exception Deserialize GetOwnedVehicleCount : " + e.Message);
              }
            }
            else if(info.Owned)
            {
              count++;
            }
          }
        }
      }

      return count;
    }

    /// <summary>
    /// Only the vehicle at position 0 of the name map's key order ends up owned; all vehicles get
    /// the same tuning defaults, each through a separate lookup and storage call.
    /// </summary>
    public static void Reset()
    {
			if(msVehicleInfosByName == null)
				return;
			
			List<string> keyList = new List<string>(msVehicleInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{  
        if(i == 0)
        {
          GetVehicleInfoByName(keyList[i]).Owned = true;
        }
        else
        {
          GetVehicleInfoByName(keyList[i]).Owned =  false;
        }
        
        GetVehicleInfoByName(keyList[i]).EngineUpgrade  = 0;
        GetVehicleInfoByName(keyList[i]).BrakeUpgrade    = 0;
        GetVehicleInfoByName(keyList[i]).HandlingUpgrade   = 0;
        // GearRatios 5 and the camber values match the getters' defaults, so a reset vehicle reads
        // the same as one never tuned.
        GetVehicleInfoByName(keyList[i]).GearRatios	    = 5;
        GetVehicleInfoByName(keyList[i]).RideHeight     = 0;
        GetVehicleInfoByName(keyList[i]).FrontCamber    = 0.5f;
        GetVehicleInfoByName(keyList[i]).RearCamber     = 2.5f;
        GetVehicleInfoByName(keyList[i]).Plate          = "DRAVATRO GAMES";

			}   

    }

    /// <summary>
    /// Writes fourteen entries per registered vehicle; the thumb positions go out as separate x and
    /// y floats under the same "_x" and "_y" keys the properties use in storage.
    /// </summary>
    public static void Serialize()
    {
			List<string> keyList = new List<string>(msVehicleInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{ 
        VehicleInfo info = GetVehicleInfoByName(keyList[i]);
			  if(info != null)
			  {
			    SerializableDictionary.Serialize(info.sName, info.Name);
			    SerializableDictionary.Serialize(info.sOwned, info.Owned);
			    SerializableDictionary.Serialize(info.sEngineUpgrade, info.EngineUpgrade);
			    SerializableDictionary.Serialize(info.sBrakeUpgrade, info.BrakeUpgrade);
			    SerializableDictionary.Serialize(info.sHandlingUpgrade, info.HandlingUpgrade);
			    SerializableDictionary.Serialize(info.sGearRatios, info.GearRatios);
			    SerializableDictionary.Serialize(info.sRideHeight, info.RideHeight);
			    SerializableDictionary.Serialize(info.sFrontCamber, info.FrontCamber);
			    SerializableDictionary.Serialize(info.sRearCamber, info.RearCamber);
			    SerializableDictionary.Serialize(info.sPlate, info.Plate);

			    SerializableDictionary.Serialize(info.sBodyColorThumbPos + "_x", info.BodyColorThumbPos.x);
			    SerializableDictionary.Serialize(info.sBodyColorThumbPos + "_y", info.BodyColorThumbPos.y);
			    
			    SerializableDictionary.Serialize(info.sRimColorThumbPos + "_x", info.RimColorThumbPos.x);
			    SerializableDictionary.Serialize(info.sRimColorThumbPos + "_y", info.RimColorThumbPos.y);
			  }

			}   
    }
    
		/// <summary>
		/// A vehicle whose name key is missing from the map is skipped and keeps its stored values.
		/// Otherwise fields are copied in order, and a failing cast ends that vehicle at that
		/// field, with earlier fields already written, while later vehicles still load.
		/// </summary>
		public static void Deserialize()
    {
			List<string> keyList = new List<string>(msVehicleInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{ 
        try
        {
          VehicleInfo info = GetVehicleInfoByName(keyList[i]);
          if(info != null)
          {
            object o = SerializableDictionary.GetValue(info.sName);
            if(o != null)
            {
              // "as string" yields null for a non-string entry instead of throwing.
              info.Name = o as string;
              info.Owned = (bool) SerializableDictionary.GetValue(info.sOwned);
              info.EngineUpgrade = (int) SerializableDictionary.GetValue(info.sEngineUpgrade);
              info.BrakeUpgrade = (int) SerializableDictionary.GetValue(info.sBrakeUpgrade);
              info.HandlingUpgrade = (float) SerializableDictionary.GetValue(info.sHandlingUpgrade);
              info.GearRatios = (int) SerializableDictionary.GetValue(info.sGearRatios);
              info.RideHeight = (int) SerializableDictionary.GetValue(info.sRideHeight);
              info.FrontCamber = (float) SerializableDictionary.GetValue(info.sFrontCamber);
              info.RearCamber = (float) SerializableDictionary.GetValue(info.sRearCamber);
              info.Plate = (string) SerializableDictionary.GetValue(info.sPlate);

              // Both coordinates must be present as floats; a missing one throws
              // NullReferenceException on unboxing and leaves this position and RimColorThumbPos
              // unchanged.
              info.BodyColorThumbPos = new UnityEngine.Vector2(
                (float) SerializableDictionary.GetValue(info.sBodyColorThumbPos + "_x"),
                (float) SerializableDictionary.GetValue(info.sBodyColorThumbPos + "_y"));

              info.RimColorThumbPos = new UnityEngine.Vector2(
                (float) SerializableDictionary.GetValue(info.sRimColorThumbPos + "_x"),
                (float) SerializableDictionary.GetValue(info.sRimColorThumbPos + "_y"));
            } 
          }
        }
        catch(InvalidCastException e)  
        {
          UnityEngine.Debug.Log("ZXC exception Deseralize Vehicle info: " + e.Message);
        }
        catch(Exception e)
        {
          UnityEngine.Debug.Log("ZXC exception Deserialize Vehicle info: " + e.Message);
        }
			}
    }
    
    /// <summary>
    /// The suffixed storage key for the name, not the name itself.
    /// </summary>
    public string DataName
    {
      get { return sName; }
    }

		/// <summary>
		/// Empty strings are ignored, so a stored name can be replaced but not cleared; an unset
		/// key reads string.Empty.
		/// </summary>
		public string Name
    {
      set 
			{ 
				if(value != string.Empty)
				{
					PlayerPrefsCryp.SetString(sName, value, password); 
				}
			}
     get { return PlayerPrefsCryp.GetString(sName, string.Empty, password); }
    }

    /// <summary>
    /// Stored per vehicle but not part of the save blob, so loading a blob leaves it as stored;
    /// UpgradeCost below is handled the same way.
    /// </summary>
    public int Price
    {
      set { PlayerPrefsCryp.SetInt(sPrice, value, password); }
     get { return PlayerPrefsCryp.GetInt(sPrice, 0, password); }
    }

		/// <summary>
		/// Stored as 1 or 0 and reading false when unset; Reset owns the first vehicle, and
		/// GetOwnedVehicleCount counts these flags.
		/// </summary>
		public bool Owned
    {
    	get
    	{
    		int i = PlayerPrefsCryp.GetInt(sOwned, 0, password);

    		if(i == 1)
    		{
    			return true;
    		}
    		
    		return false;
    	}

    	set
    	{
    		if(value)
    		{
    			PlayerPrefsCryp.SetInt(sOwned, 1, password);
    		}
    		else
    		{
    			PlayerPrefsCryp.SetInt(sOwned, 0, password);
    		}
    	}
    }

		public int UpgradeCost
    {
      set { PlayerPrefsCryp.SetInt(sUpgradeCost, value, password); }
     get { return PlayerPrefsCryp.GetInt(sUpgradeCost, 0, password); }
    }

		public int EngineUpgrade
    {
      set { PlayerPrefsCryp.SetInt(sEngineUpgrade, value, password); }
     get { return PlayerPrefsCryp.GetInt(sEngineUpgrade, 0, password); }
    }

		public int BrakeUpgrade
    {
      set { PlayerPrefsCryp.SetInt(sBrakeUpgrade, value, password); }
     get { return PlayerPrefsCryp.GetInt(sBrakeUpgrade, 0, password); }
    }

		/// <summary>
		/// A float unlike the other upgrades, so its blob entry is tagged f and Deserialize reads
		/// it with a (float) cast.
		/// </summary>
		public float HandlingUpgrade
    {
      set { PlayerPrefsCryp.SetFloat(sHandlingUpgrade, value, password); }
     get { return PlayerPrefsCryp.GetFloat(sHandlingUpgrade, 0, password); }
    }

		public int GearRatios
    {
      set { PlayerPrefsCryp.SetInt(sGearRatios, value, password); }
     get { return PlayerPrefsCryp.GetInt(sGearRatios, 5, password); }
    }
		
		public int RideHeight
    {
      set { PlayerPrefsCryp.SetInt(sRideHeight, value, password); }
     get { return PlayerPrefsCryp.GetInt(sRideHeight, 0, password); }
    }

		public float FrontCamber
    {
      set { PlayerPrefsCryp.SetFloat(sFrontCamber, value, password); }
     get { return PlayerPrefsCryp.GetFloat(sFrontCamber, 0.50f, password); }
    }

		public float RearCamber
    {
      set { PlayerPrefsCryp.SetFloat(sRearCamber, value, password); }
     get { return PlayerPrefsCryp.GetFloat(sRearCamber, 2.50f, password); }
    }
    
		public string Plate
    {
      set { PlayerPrefsCryp.SetString(sPlate, value, password); }
     get { return PlayerPrefsCryp.GetString(sPlate, "DRAVATRO GAMES", password); }
    }		
    
   	/// <summary>
   	/// Each get or set is two storage calls, one per coordinate; an unset key reads -1000 for each
   	/// coordinate.
   	/// </summary>
   	public UnityEngine.Vector2 BodyColorThumbPos
    {
      set 
      { 
        PlayerPrefsCryp.SetFloat(sBodyColorThumbPos + "_x", value.x, password);
        PlayerPrefsCryp.SetFloat(sBodyColorThumbPos + "_y", value.y, password);
      }

     get 
      { 
        float x = PlayerPrefsCryp.GetFloat(sBodyColorThumbPos + "_x", -1000f, password);
        float y = PlayerPrefsCryp.GetFloat(sBodyColorThumbPos + "_y", -1000f, password);
        return new UnityEngine.Vector2(x, y);
      }
    }    
    
    public UnityEngine.Vector2 RimColorThumbPos
    {
      set 
      { 
        PlayerPrefsCryp.SetFloat(sRimColorThumbPos + "_x", value.x, password);
        PlayerPrefsCryp.SetFloat(sRimColorThumbPos + "_y", value.y, password);
      }

     get 
      { 
        float x = PlayerPrefsCryp.GetFloat(sRimColorThumbPos + "_x", -1000f, password);
        float y = PlayerPrefsCryp.GetFloat(sRimColorThumbPos + "_y", -1000f, password);
        return new UnityEngine.Vector2(x, y);
      }
    }

    /// <summary>
    /// Held only in memory on the cached instance, not stored or serialized, unlike the thumb
    /// positions.
    /// </summary>
    public UnityEngine.Color BodyColor { get; set; }
    public UnityEngine.Color RimColor { get; set; }
  }

  /// <summary>
  /// Per-stage record with two kinds of state: Name, Done, DoneWithBonus, Score and Current go to
  /// storage under suffixed keys, while type, goals, prices and links are in-memory properties.
  /// Instances are registered in two static maps, by name and by index, and only the stored part
  /// takes part in Reset and the save blob.
  /// </summary>
  public class CarrierInfo
  {
    public enum ECarrierInfoType
    {
      eCheckPoint = 0,
      eTime,
      eOvertake,
      ePointBased
    }

    // data name is short in order to mask the txt easily in plist
    private string sName = "5w47xqjm";
    /// <summary>
    /// Suffixed with the persistent-data index in CreateCarrierInfoInstance and copied unchanged by
    /// the copy constructor.
    /// </summary>
    private string sDone = "48usdhxj";
    private string sDoneWithBonus = "3a123kxj";
    private string sCurrent = "57dsdkxp";
    private string sScore = "oper6xfs";

    /// <summary>
    /// Both maps are created on first registration and filled together; only Reset checks for null,
    /// so the lookups, list, count, Serialize and Deserialize need at least one stage registered.
    /// </summary>
    private static Dictionary<string, CarrierInfo> msInfosByName;
    private static Dictionary<int, CarrierInfo> msInfosByIndex;
    
    private string password;

    private CarrierInfo()
    {
      password = PlayerData.password;
    }

    /// <summary>
    /// Copies the key strings, so the clone reads and writes the same stored Name, Done,
    /// DoneWithBonus, Score and Current as the original; the in-memory fields are copied by value
    /// at this moment.
    /// </summary>
    private CarrierInfo(CarrierInfo info)
    {
      password = PlayerData.password;

      sName = info.sName;
      sDone = info.sDone;
      sDoneWithBonus = info.sDoneWithBonus;
      sScore = info.sScore;
      sCurrent = info.sCurrent;

      Type = info.Type;
      Time = info.Time;
      Count = info.Count;
      Distance = info.Distance;

      LevelType = info.LevelType;
      TimeOfDayType = info.TimeOfDayType;
      WayType = info.WayType;
      
      Index = info.Index;
      Price = info.Price;
      Bonus = info.Bonus;
      BonusTime = info.BonusTime;
      PerformanceRating = info.PerformanceRating;
    }

    /// <summary>
    /// Returns null for an empty name and the existing instance for a known name, ignoring both
    /// indexes. A new instance gets its keys suffixed, its name written to storage and entries in
    /// both maps; an index already in use makes the index Add throw ArgumentException.
    /// </summary>
    public static CarrierInfo CreateCarrierInfoInstance(string aName, int aIndex, int aPersistantDataIndex)
    {
      if(aName == string.Empty)
      {
        return null;
      }

      if(msInfosByName != null && msInfosByName.ContainsKey(aName))
      {
        return msInfosByName[aName];
      }

      CarrierInfo info = new CarrierInfo();

      string sufix = aPersistantDataIndex.ToString();

      info.sName             += sufix;
      info.sDone             += sufix;
      info.sDoneWithBonus    += sufix;
      info.sCurrent          += sufix;
      info.sScore            += sufix;

      info.Name = aName;
      
      if(msInfosByName == null)
				msInfosByName = new Dictionary<string, CarrierInfo>();

			if(msInfosByIndex == null)
				msInfosByIndex = new Dictionary<int, CarrierInfo>();
			
			msInfosByName.Add(aName, info);
			msInfosByIndex.Add(aIndex, info);

      return info;
    }

    /// <summary>
    /// Creates or fetches the instance and then sets its in-memory fields; with a known name the
    /// cached instance's fields are overwritten, and an empty name leaves info null, so the first
    /// assignment throws NullReferenceException.
    /// </summary>
    public static CarrierInfo CreateCarrierInfoInstance(ECarrierInfoType aType, int aTime, int aCount, int aDistance, 
      string aLevelType, int aTimeOfDayType, int aWayType,
      string aName, int aIndex, int aPersistantDataIndex)
    {
      CarrierInfo info = CreateCarrierInfoInstance(aName, aIndex, aPersistantDataIndex);
     
      info.Type = aType;
      info.Time = aTime;
      info.Count = aCount;
      info.Distance = aDistance;
      info.LevelType = aLevelType;
      info.TimeOfDayType = aTimeOfDayType;
      info.WayType = aWayType;
			info.Index = aIndex;

      return info;
    }

    public static CarrierInfo GetCarrierInfoByName(string aName)
    {
    	if(msInfosByName.ContainsKey(aName))
    	{
    		return msInfosByName[aName];
    	}

      UnityEngine.Debug.Log("name: " + aName + " is not found, VehicleInfo.GetVehicleInfoByName ");

      return null;
    }

    /// <summary>
    /// Logs and returns null for an index not registered.
    /// </summary>
    public static CarrierInfo GetCarrierInfoByIndex(int aIndex)
    {
    	if(msInfosByIndex.ContainsKey(aIndex))
    	{
    		return msInfosByIndex[aIndex];
    	}

      UnityEngine.Debug.Log("Index: " + aIndex.ToString() + " is not found, VehicleInfo.GetVehicleInfoByName ");
    
      return null;
    }

		/// <summary>
		/// Returns a new list each call in the index map's enumeration order, so callers can
		/// reorder or change it without touching the registry.
		/// </summary>
		public static List<CarrierInfo> GetCarrierInfoList()
		{
			List<CarrierInfo> list = new List<CarrierInfo>(msInfosByIndex.Values);
			return list;
		}

		public static int InfoCount
		{
			get { return msInfosByIndex.Count; }
		}

    /// <summary>
    /// Clears completion and sets Score back to -1, the getter's default, for every registered
    /// stage.
    /// </summary>
    public static void Reset()
    {
			if(msInfosByName == null)
				return; 
			
			List<string> keyList = new List<string>(msInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{  
        GetCarrierInfoByName(keyList[i]).Done = false;
        GetCarrierInfoByName(keyList[i]).DoneWithBonus = false;
        GetCarrierInfoByName(keyList[i]).Score  = -1;
			}   
    }

    /// <summary>
    /// Writes five entries per stage: the name as s, Done, DoneWithBonus and Current as b, and
    /// Score as d.
    /// </summary>
    public static void Serialize()
    {
			List<string> keyList = new List<string>(msInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{
        CarrierInfo info = GetCarrierInfoByName(keyList[i]);
        if(info != null)
        {
		      SerializableDictionary.Serialize(info.sName, info.Name);
		      SerializableDictionary.Serialize(info.sDone, info.Done);
		      SerializableDictionary.Serialize(info.sDoneWithBonus, info.DoneWithBonus);
		      SerializableDictionary.Serialize(info.sCurrent, info.Current);
		      SerializableDictionary.Serialize(info.sScore, info.Score);
		    }
			}   
    }

		/// <summary>
		/// Same pattern as the vehicle load: a stage without a name entry is skipped, and a failing
		/// cast stops that stage at that field while later stages still load.
		/// </summary>
		public static void Deserialize()
    {
			List<string> keyList = new List<string>(msInfosByName.Keys);
			
			for (int i = 0; i < keyList.Count; i++) 
			{
        try
        {
          CarrierInfo info = GetCarrierInfoByName(keyList[i]);
          if(info != null)
          {
            object o = SerializableDictionary.GetValue(info.sName);
            if(o != null)
            {
              info.Name = o as string;
              info.Done = (bool) SerializableDictionary.GetValue(info.sDone);
              info.DoneWithBonus = (bool) SerializableDictionary.GetValue(info.sDoneWithBonus);
              info.Current = (bool) SerializableDictionary.GetValue(info.sCurrent);
              info.Score = (int) SerializableDictionary.GetValue(info.sScore);
            }
          }
        }
        catch(InvalidCastException e)  
        {
          UnityEngine.Debug.Log("ZXC exception Deseralize Carrier info: " + e.Message);
        }
        catch(Exception e)
        {
          UnityEngine.Debug.Log("ZXC exception Deserialize Carrier info: " + e.Message);
        }
			}
    }

    // get a clone of this carrier with Next and Prev null
    public CarrierInfo GetClone()
    {
      CarrierInfo ci = new CarrierInfo(this);

      return ci;
    }

    /// <summary>
    /// Sets only in-memory values; nothing here is stored or serialized.
    /// </summary>
    public void SetPrices(int aPrice, int aBonus, int aBonusTime)
    {
      this.Price = aPrice;
      this.Bonus = aBonus;
      this.BonusTime = aBonusTime;
    }

    public string Name
    {
      set 
			{ 
				if(value != string.Empty)
				{
					PlayerPrefsCryp.SetString(sName, value, password); 
				}
			}
     get { return PlayerPrefsCryp.GetString(sName, string.Empty, password); }
    }

    /// <summary>
    /// Stored as 1 or 0 and reading false when unset; DoneWithBonus and Current below follow the
    /// same scheme.
    /// </summary>
    public bool Done
    {
    	get
    	{
    		int i = PlayerPrefsCryp.GetInt(sDone, 0, password);

    		if(i == 1)
    		{
    			return true;
    		}
    		
    		return false;
    	}

    	set
    	{
    		if(value)
    		{
    			PlayerPrefsCryp.SetInt(sDone, 1, password);
    		}
    		else
    		{
    			PlayerPrefsCryp.SetInt(sDone, 0, password);
    		}
    	}
    }

    public bool DoneWithBonus
    {
    	get
    	{
    		int i = PlayerPrefsCryp.GetInt(sDoneWithBonus, 0, password);

    		if(i == 1)
    		{
    			return true;
    		}
    		
    		return false;
    	}

    	set
    	{
    		if(value)
    		{
    			PlayerPrefsCryp.SetInt(sDoneWithBonus, 1, password);
    		}
    		else
    		{
    			PlayerPrefsCryp.SetInt(sDoneWithBonus, 0, password);
    		}
    	}
    }

    /// <summary>
    /// Reads -1 when unset, the same value Reset writes.
    /// </summary>
    public int Score
    {
      set { PlayerPrefsCryp.SetInt(sScore, value, password); }
     get { return PlayerPrefsCryp.GetInt(sScore, -1, password); }
    }

    public bool Current
    {
    	get
    	{
    		int i = PlayerPrefsCryp.GetInt(sCurrent, 0, password);

    		if(i == 1)
    		{
    			return true;
    		}
    		
    		return false;
    	}

    	set
    	{
    		if(value)
    		{
    			PlayerPrefsCryp.SetInt(sCurrent, 1, password);
    		}
    		else
    		{
    			PlayerPrefsCryp.SetInt(sCurrent, 0, password);
    		}
    	}
    }

    /// <summary>
    /// Setting Next alone does not touch the other stage's Prev; assigning Prev sets both
    /// directions.
    /// </summary>
    public CarrierInfo Next { get; set; }

    public CarrierInfo Prev
    {
      get { return mPrev; }
      // value.Next runs before mPrev is assigned, so a null value throws NullReferenceException
      // and leaves mPrev unchanged.
      set { value.Next = this; mPrev = value; }
    }

		/// <summary>
		/// These in-memory values are set at creation or by SetPrices; they are not stored, not
		/// serialized and not touched by Reset, so they are lost when the process ends.
		/// </summary>
		public int Index { get; set;}
    public ECarrierInfoType Type { get; set; }
    public int Time { get; set; }
    public int Count { get; set; }
    public int Distance { get; set; }
    public string LevelType { get; set; }
    public int TimeOfDayType { get; set; }
    public int WayType { get; set; }

    public int Price { get; set; }
    public int Bonus { get; set; }
    public int BonusTime { get; set; }
    public int PerformanceRating { get; set; }

    private CarrierInfo mPrev;
  }

  /// <summary>
  /// Statistics stored through PlayerPrefsCryp under fixed keys; the lazily created instance
  /// carries no state beyond storage, and Serialize and Deserialize add and read its fifteen
  /// entries for the save blob.
  /// </summary>
  public class GameStats
  { 
    private const string TOTALDISTANCETRAVELLED = "34d80394";
    private const string TOTALOVERTAKESTAKEN = "123xj6ffzr";
    private const string MAXOVERTAKECOMBO = "1d25j6gfkr";
    private const string REVERSEDIRTIME = "74gah21rszpf";
    private const string MONEYEARNED = "2a5x2191xxx";
    private const string MONEYSPEND = "6638cwggx";
    private const string HIGHSPEEDTIME = "7ch3azof";
    private const string GOLDEARNED = "5v2s3e11xz";
    private const string NUMBEROFGAMESPLAYED = "1vr1sg4545";
    private const string TOTALRACETIME = "7c6x53df";
    private const string MAXSPEED = "yc7391xxxhhh";
    private const string AVERAGESPEED = "pzox5b3v";
    private const string NUMBEROFCRASHES = "8v3xjssk12";
    private const string NUMBEROFNITROUSED = "95172chx34";
    private const string DRIVERSCORE = "8cb2ahfvxsw";

    private static GameStats mInstance = null;

    private GameStats() { }

    /// <summary>
    /// Created on first read with no locking; since the class has no instance fields, any instance
    /// sees the same stored values.
    /// </summary>
    public static GameStats Instance
    {
      get 
      {
        if (mInstance == null)
        {
          mInstance = new GameStats();
        }

        return mInstance;
      }
    }

    /// <summary>
    /// Writes 0 to all fifteen statistics, which is also what each getter reads when its key is
    /// unset.
    /// </summary>
    public void Reset()
    {
      TotalDistanceTravelled  = 0;
      TotalOvertakesTaken     = 0;
      MaxOvertakeCombo        = 0;
      ReverseDirTime          = 0;
      MoneyEarned				= 0;
      MoneySpend              = 0;

      HighSpeedTime           = 0;
      GoldEarned              = 0;
      
      NumberOfGamesPlayed     = 0;
      TotalRaceTime           = 0;

      MaxSpeed = 0; 
      AverageSpeed = 0;
      NumberOfCrashes = 0;
      NumberOfNitroUsed = 0;
      DriverScore = 0;
    }   

    /// <summary>
    /// Float statistics go out with tag f and int ones with tag d, which the casts in Deserialize
    /// must match.
    /// </summary>
    public void Serialize()
    {
      SerializableDictionary.Serialize(TOTALDISTANCETRAVELLED, TotalDistanceTravelled);
      SerializableDictionary.Serialize(TOTALOVERTAKESTAKEN, TotalOvertakesTaken);
      SerializableDictionary.Serialize(MAXOVERTAKECOMBO, MaxOvertakeCombo);
      SerializableDictionary.Serialize(REVERSEDIRTIME, ReverseDirTime);
      SerializableDictionary.Serialize(MONEYEARNED, MoneyEarned);
      SerializableDictionary.Serialize(MONEYSPEND, MoneySpend);
      SerializableDictionary.Serialize(HIGHSPEEDTIME, HighSpeedTime);
      SerializableDictionary.Serialize(GOLDEARNED, GoldEarned);
      SerializableDictionary.Serialize(NUMBEROFGAMESPLAYED, NumberOfGamesPlayed);
      SerializableDictionary.Serialize(TOTALRACETIME, TotalRaceTime);
      SerializableDictionary.Serialize(MAXSPEED, MaxSpeed);
      SerializableDictionary.Serialize(AVERAGESPEED, AverageSpeed);
      SerializableDictionary.Serialize(NUMBEROFCRASHES, NumberOfCrashes);
      SerializableDictionary.Serialize(NUMBEROFNITROUSED, NumberOfNitroUsed);
      SerializableDictionary.Serialize(DRIVERSCORE, DriverScore);
    }

    /// <summary>
    /// One try covers all fifteen reads, so the first missing or mistyped entry stops the remaining
    /// statistics, which keep their stored values, while the earlier ones are already written.
    /// </summary>
    public void Deserialize()
    {
      try
			{
        TotalDistanceTravelled = (float) SerializableDictionary.GetValue(TOTALDISTANCETRAVELLED); 
				TotalOvertakesTaken = (int)  SerializableDictionary.GetValue(TOTALOVERTAKESTAKEN); 
				MaxOvertakeCombo = (int) SerializableDictionary.GetValue(MAXOVERTAKECOMBO); 
	      ReverseDirTime = (float) SerializableDictionary.GetValue(REVERSEDIRTIME); 
	      MoneyEarned = (int) SerializableDictionary.GetValue(MONEYEARNED); 
	      MoneySpend = (int) SerializableDictionary.GetValue(MONEYSPEND); 
	      HighSpeedTime = (float) SerializableDictionary.GetValue(HIGHSPEEDTIME); 
	      GoldEarned = (int) SerializableDictionary.GetValue(GOLDEARNED); 
	      NumberOfGamesPlayed = (int) SerializableDictionary.GetValue(NUMBEROFGAMESPLAYED); 
	      TotalRaceTime = (float) SerializableDictionary.GetValue(TOTALRACETIME); 
        MaxSpeed = (float) SerializableDictionary.GetValue(MAXSPEED); 
        AverageSpeed = (float) SerializableDictionary.GetValue(AVERAGESPEED); 
        NumberOfCrashes = (int) SerializableDictionary.GetValue(NUMBEROFCRASHES);
        NumberOfNitroUsed = (int) SerializableDictionary.GetValue(NUMBEROFNITROUSED); 
        DriverScore = (int) SerializableDictionary.GetValue(DRIVERSCORE); 
      }
			catch(InvalidCastException e)
			{
				UnityEngine.Debug.Log("ZXC exception Deseralize Gamestats: " + e.Message);
			}
			catch(Exception e)
			{
        UnityEngine.Debug.Log("ZXC exception Deserialize Gamestats: " + e.Message);
			}
	}
   
    /// <summary>
    /// Like every statistic here, it reads 0 when unset and passes PlayerData.password on each
    /// call, so it follows any change to that field.
    /// </summary>
    public float TotalDistanceTravelled
    {
      get { return PlayerPrefsCryp.GetFloat(TOTALDISTANCETRAVELLED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(TOTALDISTANCETRAVELLED, value, PlayerData.password); }
    }

    public int TotalOvertakesTaken
    {
      get { return PlayerPrefsCryp.GetInt(TOTALOVERTAKESTAKEN, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(TOTALOVERTAKESTAKEN, value, PlayerData.password); }
    }
      
    /// <summary>
    /// The setter stores any value, so keeping this a maximum is up to the caller; MaxSpeed below
    /// works the same way.
    /// </summary>
    public int MaxOvertakeCombo
    {
      get { return PlayerPrefsCryp.GetInt(MAXOVERTAKECOMBO, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(MAXOVERTAKECOMBO, value, PlayerData.password); }
    }

    public float ReverseDirTime
    {
      get { return PlayerPrefsCryp.GetFloat(REVERSEDIRTIME, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(REVERSEDIRTIME, value, PlayerData.password); }
    }     

    public int MoneyEarned
    {
      get { return PlayerPrefsCryp.GetInt(MONEYEARNED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(MONEYEARNED, value, PlayerData.password); }
    }

    public int MoneySpend
    {
      get { return PlayerPrefsCryp.GetInt(MONEYSPEND, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(MONEYSPEND, value, PlayerData.password); }
    }

		//high speed time
    public float HighSpeedTime
    {
      get { return PlayerPrefsCryp.GetFloat(HIGHSPEEDTIME, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(HIGHSPEEDTIME, value, PlayerData.password); }
    }

    public int GoldEarned
    {
      get { return PlayerPrefsCryp.GetInt(GOLDEARNED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(GOLDEARNED, value, PlayerData.password); }
    }
        
    public int NumberOfGamesPlayed
    {
      get { return PlayerPrefsCryp.GetInt(NUMBEROFGAMESPLAYED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(NUMBEROFGAMESPLAYED, value, PlayerData.password); }
    }  

    public float TotalRaceTime
    {
      get { return PlayerPrefsCryp.GetFloat(TOTALRACETIME, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(TOTALRACETIME, value, PlayerData.password); }
    }

    public float MaxSpeed
    {
      get { return PlayerPrefsCryp.GetFloat(MAXSPEED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(MAXSPEED, value, PlayerData.password); }
    }  

    /// <summary>
    /// Stored as given, not derived from TotalDistanceTravelled and TotalRaceTime.
    /// </summary>
    public float AverageSpeed
    {
      get { return PlayerPrefsCryp.GetFloat(AVERAGESPEED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetFloat(AVERAGESPEED, value, PlayerData.password); }
    }  

    public int NumberOfCrashes
    {
      get { return PlayerPrefsCryp.GetInt(NUMBEROFCRASHES, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(NUMBEROFCRASHES, value, PlayerData.password); }
    } 

    public int NumberOfNitroUsed
    {
      get { return PlayerPrefsCryp.GetInt(NUMBEROFNITROUSED, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(NUMBEROFNITROUSED, value, PlayerData.password); }
    } 

    public int DriverScore
    {
      get { return PlayerPrefsCryp.GetInt(DRIVERSCORE, 0, PlayerData.password); }
      set { PlayerPrefsCryp.SetInt(DRIVERSCORE, value, PlayerData.password); }
    } 
  }

}
