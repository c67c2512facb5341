/*
 * Builds the game's race tables and holds the current race settings. The first Init call runs from
 * the constructor. It records first-run and version details in PlayerData, fills the level-name
 * list, the vehicle-name list and vehicle records, and builds 80 chained carrier levels keyed
 * "LEVEL 1" to "LEVEL 80". Later Init calls only clear the carrier-mode overrides. Most properties
 * read and write PlayerData.Instance directly. In carrier mode, Level, WayType and TimeOfDayType
 * use in-memory overrides instead, and these fall back to the stored values while unset.
 * TrafficDensity is stored in PlayerData only in free mode.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shared instance holds the session's race choices. Its tables are built once, by the first
/// Init call, and later reads come from these fields or from PlayerData.Instance.
/// </summary>
public class GameScenario : DRAVATROSingletone<GameScenario>
{
    /// <summary>
    /// ModeType stores this as an int in PlayerData. eCARRIER routes Level, WayType and
    /// TimeOfDayType to in-memory overrides, and eFREE routes TrafficDensity to PlayerData.
    /// </summary>
    public enum EModeType { eCARRIER = 1, eINFINITE, eTIME, eFREE, eMULTIPLAYER };
    /// <summary>
    /// The named values start at 1, so default(ETimeOfDayType) is 0 and matches no member.
    /// TimeOfDayType's getter reads 0 as "no carrier override".
    /// </summary>
    public enum ETimeOfDayType { eMORNING = 1, eEVENING, eMIDNIGHT };
    /// <summary>
    /// As with the time of day, 0 is no named member here. The WayType getter uses
    /// default(EWayType) as the "unset" marker for the carrier override.
    /// </summary>
    public enum EWayType { eONE_WAY = 1, eTWO_WAY };
    public enum EMultiRaceType { eRANDOM = 1, eFRIEND };

    string mLevel;
    string mVehicle;
    /// <summary>
    /// Kept only in memory. Init seeds it from the stored selected vehicle, and the OpponentVehicle
    /// setter never writes it back.
    /// </summary>
    string mOpponentVehicle;
    /// <summary>
    /// Vehicle names in the order CreateVehicleDatabase adds them. GetVehicleIndex returns a
    /// position in this list, not the index passed to CreateVehicleInfoInstance.
    /// </summary>
    List<string> mVehicleList;
    /// <summary>
    /// Holds the three track names used by GetLevelIndex. Each carrier entry built below names one
    /// of these same three strings.
    /// </summary>
    List<string> mLevelList;

    /// <summary>
    /// Maps each "LEVEL n" name to its carrier entry. It is replaced with a new dictionary each
    /// time CreateCarrierModeDatabase runs.
    /// </summary>
    Dictionary<string, PlayerData.CarrierInfo> mCarrierModesByName;

    /// <summary>
    /// Traffic density for every mode except free mode. It stays 10 until the TrafficDensity setter
    /// runs, because only free mode reads the stored value.
    /// </summary>
    float mTrafficDensity = 10.0f;
    /// <summary>
    /// Set to true by Init when the stored software version is older than the running one on a
    /// device that did not first run this version. Nothing in this class sets it back to false.
    /// </summary>
    public bool ShowWhatIsNew = false;

    /// <summary>
    /// Becomes true at the end of the first full Init. Later calls then skip the version checks and
    /// the table builds.
    /// </summary>
    bool mInitiated = false;
    /// <summary>
    /// Starts with the same literal that Init compares FirstPlayedDate against. The first Init
    /// overwrites it with DRAVATROUtils.Instance.GetDate().
    /// </summary>
    int TodayDate = 2015010100;

    /// <summary>
    /// Carrier-mode override for WayType. The value 0 (the default) means none was set, so the
    /// getter falls back to PlayerData.
    /// </summary>
    EWayType mCarrierModeWayType;
    /// <summary>
    /// Carrier-mode override for TimeOfDayType. As with the way type, 0 means the getter falls back
    /// to the stored value.
    /// </summary>
    ETimeOfDayType mCarrierTimeOfDayType;

    /// <summary>
    /// Carrier-mode override for Level. An empty string makes the getter return
    /// PlayerData.Instance.LastLevel instead.
    /// </summary>
    string mCarrierModeLevel = String.Empty;

    /// <summary>
    /// Running Init here fills the lists and dictionary before any property or lookup is used.
    /// mInitiated starts false, so this first call always does the full build.
    /// </summary>
    public GameScenario()
    {
        Init();
    }

    /// <summary>
    /// Clears the three carrier overrides on every call. The rest runs only the first time: it
    /// updates the first-run and version fields in PlayerData, sets ShowWhatIsNew, builds the level
    /// list, the vehicle records and the carrier table, then copies the stored vehicle choice into
    /// both vehicle fields.
    /// </summary>
    public void Init()
    {
        // These resets come before the mInitiated check, so each repeat call still drops any
        // carrier level, way type or time of day chosen earlier. The carrier getters then return
        // the PlayerData values until new overrides are set.
        mCarrierModeLevel = String.Empty;
        mCarrierModeWayType = default(EWayType);
        mCarrierTimeOfDayType = default(ETimeOfDayType);

        // Any call after the first ends here, so the tables are never rebuilt. The vehicle fields
        // also keep whatever the setters last assigned.
        if (mInitiated)
            return;

        // Becomes true only when FirstPlayedVersion still holds its initial literal below. It is
        // passed to both database builders.
        bool firstRunOnDevice = false;

        // The stored build number is replaced only while it still equals this literal. Once
        // written, it keeps the build first seen on the device.
        if (PlayerData.Instance.FirstPlayedVersionBuild == 9999999)
        {
            PlayerData.Instance.FirstPlayedVersionBuild = Config.Game.SoftwareVersionBuild;
        }

        // Runs only when the stored first-played version still equals this literal. It writes the
        // running version and sets firstRunOnDevice, so the check succeeds only once per save.
        if (PlayerData.Instance.FirstPlayedVersion == 99999)
        {
            PlayerData.Instance.FirstPlayedVersion = Config.Game.SoftwareVersion;
            firstRunOnDevice = true;
        }

        // TodayDate takes the utility's value before the check below, so FirstPlayedDate gets that
        // same value on the first pass.
        TodayDate = DRAVATROUtils.Instance.GetDate();
        // FirstPlayedDate is written only while it still equals the field's initial literal. After
        // that, it keeps the value recorded on that first pass.
        if (PlayerData.Instance.FirstPlayedDate == 2015010100)
        {
            PlayerData.Instance.FirstPlayedDate = TodayDate;
        }

        if (PlayerData.Instance.SoftwareVersion < Config.Game.SoftwareVersion)
        {
            PlayerData.Instance.SoftwareVersion = Config.Game.SoftwareVersion;
            if (PlayerData.Instance.FirstPlayedVersion != Config.Game.SoftwareVersion)
                ShowWhatIsNew = true;
        }

        // The order of the three adds fixes the indexes GetLevelIndex returns: 0, 1 and 2 in the
        // order added.
        mLevelList = new List<string>();
        mLevelList.Add("Highway");
        mLevelList.Add("Desert");
        mLevelList.Add("City");

        mLevel = String.Empty;

        // The carrier table reads FirstPlayedVersion, so it must be built after the version block
        // above. On a first run it then sees the running version instead of the initial literal.
        CreateVehicleDatabase(firstRunOnDevice);
        CreateCarrierModeDatabase(firstRunOnDevice);

        // Both the player's vehicle and the opponent's start as the stored selection. Only the
        // Vehicle setter writes a change back to PlayerData.
        mOpponentVehicle = PlayerData.Instance.SelectedVehicleName;
        mVehicle = PlayerData.Instance.SelectedVehicleName;

        // Set only after every table is built. If a builder throws partway, the next Init call
        // will try the whole first-time path again.
        mInitiated = true;
    }
    /// <summary>
    /// Builds "LEVEL 1" to "LEVEL 80" in order. Each entry is created with its name and its 1-based
    /// idx, given the values for SetPrices, and given a PerformanceRating. Every entry from the
    /// second on is linked to the entry with the previous index through Prev.
    /// </summary>
    void CreateCarrierModeDatabase(bool firstRunOnDevice)
    {
        // Example: if the device first ran version 104 or later, level 1 passes 150 as the first
        // SetPrices value; an earlier first version passes 200. Every level picks between two such
        // literals with this one flag.
        bool lePack = PlayerData.Instance.FirstPlayedVersion >= 104;

        // A new dictionary replaces any earlier one, so the table holds only the entries added in
        // this call.
        mCarrierModesByName = new Dictionary<string, PlayerData.CarrierInfo>();
        // idx gives both the "LEVEL n" key and the index that the next block passes, minus one, to
        // GetCarrierInfoByIndex. It must rise by exactly one between blocks.
        int idx = 1;

        // The name is built from idx, so it is both the dictionary key and the name passed to
        // CreateCarrierInfoInstance.
        string levelName = "LEVEL " + idx.ToString();

        // The first level gets no Prev assignment. Every later block sets Prev from idx - 1.
        PlayerData.CarrierInfo carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 35, 2, 1200, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 0);
        // The first SetPrices value rises in steps every three levels in both branches: 150/200
        // for levels 1–3, 200/300 for levels 4–6, and so on up to 35000/50000 for levels 79–80.
        carrier.SetPrices((lePack ? 150 : 200), 1, 10);
        // PerformanceRating never falls from one level to the next. It starts at 90 for levels 1
        // to 3 and ends at 400 for level 80.
        carrier.PerformanceRating = 90;
        // Dictionary.Add throws on a duplicate key. If any ++idx were dropped, the next block
        // would rebuild the same "LEVEL n" name and the whole build would stop there.
        mCarrierModesByName.Add(levelName, carrier);
        // Moves to the next level number before the next name is built and before the next Prev
        // lookup uses idx - 1.
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 30, 2, 1200, "Desert", 2, (int)EWayType.eONE_WAY, levelName, idx,1);
        carrier.SetPrices((lePack ? 150 : 200), 1, 10);
        // Looks up the entry at the previous index to link this one back to it. Blocks must stay
        // in ascending order, because moving one changes which entry idx - 1 refers to.
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 90;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 25, 2, 1200, "Highway", 1, (int)EWayType.eTWO_WAY, levelName, idx, 2);
        carrier.SetPrices((lePack ? 150 : 200), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 90;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // Level 4 is the first ePointBased entry. Its third argument, 5000, is on a scale far
        // above the values the eCheckPoint entries pass in the same position; later point-based
        // levels raise it up to 114000.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 75, 5000, 4000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 50);
        carrier.SetPrices((lePack ? 200 : 300), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 100;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 25, 3, 1200, "City", 3, (int)EWayType.eONE_WAY, levelName, idx,3);
        carrier.SetPrices((lePack ? 200 : 300), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 110;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // Level 6 is the first eTime entry. Like every eTime level, it passes 1 as the third
        // argument.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 110, 1, 4000, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 4);
        carrier.SetPrices((lePack ? 200 : 300), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 110;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 75, 10000, 4000, "Desert", 1, (int)EWayType.eTWO_WAY, levelName, idx, 51);
        carrier.SetPrices((lePack ? 250 : 400), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 120;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // Level 8 is the first eOvertake entry. Across the later overtake levels, the second and
        // third arguments mostly rise.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 50, 10, 4000, "Highway", 2, (int)EWayType.eONE_WAY, levelName, idx, 5);
        carrier.SetPrices((lePack ? 250 : 400), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 130;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 22, 3, 1200, "City", 3, (int)EWayType.eONE_WAY, levelName, idx, 52);
        carrier.SetPrices((lePack ? 250 : 400), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 140;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // Level 10 opens the fourth price step: 300 with the flag, 500 without.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 105, 1, 4000, "Desert", 1, (int)EWayType.eTWO_WAY, levelName, idx, 6);
        carrier.SetPrices((lePack ? 300 : 500), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 145;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 100, 1, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 7);
        carrier.SetPrices((lePack ? 300 : 500), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 150;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 50, 15, 5000, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 8);
        carrier.SetPrices((lePack ? 300 : 500), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 155;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 60, 20, 5000, "Desert", 1, (int)EWayType.eONE_WAY, levelName, idx, 9);
        carrier.SetPrices((lePack ? 400 : 750), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 160;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 29, 3, 1600, "Highway", 2, (int)EWayType.eTWO_WAY, levelName, idx, 53);
        carrier.SetPrices((lePack ? 400 : 750), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 163;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 75, 16000, 4000, "Highway", 3, (int)EWayType.eTWO_WAY, levelName, idx, 54);
        carrier.SetPrices((lePack ? 400 : 750), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 165;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 115, 1, 5000, "Desert", 3, (int)EWayType.eONE_WAY, levelName, idx, 10);
        carrier.SetPrices((lePack ? 600 : 1000), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 175;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 110, 1, 5000, "City", 1, (int)EWayType.eTWO_WAY, levelName, idx, 11);
        carrier.SetPrices((lePack ? 600 : 1000), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 180;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 90, 24000, 4000, "Highway", 2, (int)EWayType.eTWO_WAY, levelName, idx, 55);
        carrier.SetPrices((lePack ? 600 : 1000), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 185;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 95, 30, 5000, "Desert", 1, (int)EWayType.eONE_WAY, levelName, idx, 12);
        carrier.SetPrices((lePack ? 800 : 1250), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 190;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 90, 26000, 4000, "Highway", 1, (int)EWayType.eTWO_WAY, levelName, idx, 56);
        carrier.SetPrices((lePack ? 800 : 1250), 1, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 195;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // From level 20, the second SetPrices value is 2 while the third stays 10. The two values
        // then change together: 3 with 12 from level 37, 4 with 14 from level 48, 5 with 16 from
        // level 59 and 6 with 18 from level 71.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 125, 1, 6000, "Desert", 3, (int)EWayType.eTWO_WAY, levelName, idx, 13);
        carrier.SetPrices((lePack ? 800 : 1250), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 200;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 28, 3, 1600, "Highway", 2, (int)EWayType.eTWO_WAY, levelName, idx, 14);
        carrier.SetPrices((lePack ? 1000 : 1500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 205;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 90, 28000, 4000, "City", 1, (int)EWayType.eTWO_WAY, levelName, idx, 57);
        carrier.SetPrices((lePack ? 1000 : 1500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 210;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 27, 3, 1600, "City", 3, (int)EWayType.eONE_WAY, levelName, idx, 15);
        carrier.SetPrices((lePack ? 1000 : 1500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 213;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 90, 30, 2400, "City", 2, (int)EWayType.eONE_WAY, levelName, idx, 16);
        carrier.SetPrices((lePack ? 1250 : 1750), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 216;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 38, 3, 2400, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 17);
        carrier.SetPrices((lePack ? 1250 : 1750), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 220;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 37, 3, 2400, "Desert", 2, (int)EWayType.eTWO_WAY, levelName, idx, 18);
        carrier.SetPrices((lePack ? 1250 : 1750), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 223;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 90, 31000, 4000, "Highway", 3, (int)EWayType.eTWO_WAY, levelName, idx, 58);
        carrier.SetPrices((lePack ? 1500 : 2000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 226;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 100, 1, 5000, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 19);
        carrier.SetPrices((lePack ? 1500 : 2000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 230;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 130, 1, 7000, "Highway", 1, (int)EWayType.eTWO_WAY, levelName, idx, 20);
        carrier.SetPrices((lePack ? 1500 : 2000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 233;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 95, 1, 5000, "City", 1, (int)EWayType.eTWO_WAY, levelName, idx, 21);
        carrier.SetPrices((lePack ? 1750 : 2500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 236;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 125, 1, 7000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 22);
        carrier.SetPrices((lePack ? 1750 : 2500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 240;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 95, 38000, 4000, "Desert", 1, (int)EWayType.eTWO_WAY, levelName, idx, 59);
        carrier.SetPrices((lePack ? 1750 : 2500), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 243;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 100, 42000, 4000, "Highway", 3, (int)EWayType.eTWO_WAY, levelName, idx, 60);
        carrier.SetPrices((lePack ? 2250 : 3000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 246;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 115, 40, 1, "Desert", 1, (int)EWayType.eONE_WAY, levelName, idx, 23);
        carrier.SetPrices((lePack ? 2250 : 3000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 250;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 125, 45, 2400, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 24);
        carrier.SetPrices((lePack ? 2250 : 3000), 2, 10);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 253;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        // Level 37 is where the second and third SetPrices values first change at the same time,
        // to 3 and 12.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 35, 4, 2400, "Desert", 2, (int)EWayType.eONE_WAY, levelName, idx, 25);
        carrier.SetPrices((lePack ? 2500 : 4000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 256;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 100, 44000, 4000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 61);
        carrier.SetPrices((lePack ? 2500 : 4000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 260;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 130, 50, 1, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 26);
        carrier.SetPrices((lePack ? 2500 : 4000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 263;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 100, 46000, 4000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 62);
        carrier.SetPrices((lePack ? 3000 : 5000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 266;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 125, 50, 1, "Desert", 1, (int)EWayType.eONE_WAY, levelName, idx, 27);
        carrier.SetPrices((lePack ? 3000 : 5000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 270;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 34, 4, 2400, "Highway", 3, (int)EWayType.eTWO_WAY, levelName, idx, 28);
        carrier.SetPrices((lePack ? 3000 : 5000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 273;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 100, 48000, 4000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 63);
        carrier.SetPrices((lePack ? 4000 : 6000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 276;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 33, 4, 2400, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 29);
        carrier.SetPrices((lePack ? 4000 : 6000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 280;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 110, 56000, 4000, "Highway", 1, (int)EWayType.eTWO_WAY, levelName, idx, 64);
        carrier.SetPrices((lePack ? 4000 : 6000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 283;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 32, 4, 2400, "Desert", 3, (int)EWayType.eTWO_WAY, levelName, idx,30);
        carrier.SetPrices((lePack ? 5000 : 8000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 286;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();

        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 90, 1, 5000, "Highway", 2, (int)EWayType.eTWO_WAY, levelName, idx,31);
        carrier.SetPrices((lePack ? 5000 : 8000), 3, 12);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 290;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        // Level 48 moves the second and third SetPrices values to 4 and 14, while the first value
        // stays in the 5000/8000 step shared with levels 46 and 47.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 190, 80, 1, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 32);
        carrier.SetPrices((lePack ? 5000 : 8000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 293;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 110, 58000, 4000, "Desert", 3, (int)EWayType.eTWO_WAY, levelName, idx, 65);
        carrier.SetPrices((lePack ? 6000 : 10000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 296;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 200, 85, 1, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 33);
        carrier.SetPrices((lePack ? 6000 : 10000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 300; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 210, 90, 1, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 66);
        carrier.SetPrices((lePack ? 6000 : 10000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 303; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 110, 62000, 4000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 67);
        carrier.SetPrices((lePack ? 8000 : 12500), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 306;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 135, 1, 8000, "Desert", 2, (int)EWayType.eTWO_WAY, levelName, idx, 34);
        carrier.SetPrices((lePack ? 8000 : 12500), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 310;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 205, 90, 1, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 68);
        carrier.SetPrices((lePack ? 8000 : 12500), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 313; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 110, 66000, 4000, "City", 1, (int)EWayType.eTWO_WAY, levelName, idx, 69);
        carrier.SetPrices((lePack ? 10000 : 15000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 316; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 31, 4, 2400, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 35);
        carrier.SetPrices((lePack ? 10000 : 15000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 320; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 110, 68000, 4000, "Highway", 3, (int)EWayType.eTWO_WAY, levelName, idx, 70);
        carrier.SetPrices((lePack ? 10000 : 15000), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 323; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 200, 90, 1, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 71);
        carrier.SetPrices((lePack ? 12500 : 17500), 4, 14);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 326;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        // Level 59 moves the last two SetPrices values to 5 and 16, partway through the
        // 12500/17500 price step.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 130, 1, 8000, "Desert", 1, (int)EWayType.eONE_WAY, levelName, idx,36);
        carrier.SetPrices((lePack ? 12500 : 17500), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 330;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 120, 78000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 72);
        carrier.SetPrices((lePack ? 12500 : 17500), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 333;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 30, 4, 2400, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 37);
        carrier.SetPrices((lePack ? 15000 : 20000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 336; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 195, 90, 1, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 38);
        carrier.SetPrices((lePack ? 15000 : 20000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 340;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 215, 100, 1, "Highway", 3, (int)EWayType.eONE_WAY, levelName, idx, 73);
        carrier.SetPrices((lePack ? 15000 : 20000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 343;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 120, 84000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 74);
        carrier.SetPrices((lePack ? 17500 : 25000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 346;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 115, 1, 7000, "Desert", 2, (int)EWayType.eTWO_WAY, levelName, idx, 39);
        carrier.SetPrices((lePack ? 17500 : 25000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 350;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 29, 4, 2400, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 75);
        carrier.SetPrices((lePack ? 17500 : 25000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 353; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 150, 1, 10000, "Desert", 1, (int)EWayType.eTWO_WAY, levelName, idx, 40);
        carrier.SetPrices((lePack ? 20000 : 30000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 356;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 145, 1, 10000, "City", 2, (int)EWayType.eONE_WAY, levelName, idx, 41);
        carrier.SetPrices((lePack ? 20000 : 30000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 360;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 120, 88000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 76);
        carrier.SetPrices((lePack ? 20000 : 30000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 363;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 210, 100, 1, "Highway", 3, (int)EWayType.eONE_WAY, levelName, idx, 42);
        carrier.SetPrices((lePack ? 22500 : 35000), 5, 16);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 366;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        // Level 71 sets the final pair of SetPrices values, 6 and 18. Levels 71 to 80 all use this
        // pair.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 230, 110, 1, "City", 3, (int)EWayType.eONE_WAY, levelName, idx, 43);
        carrier.SetPrices((lePack ? 22500 : 35000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 370;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 37, 4, 3200, "Desert", 2, (int)EWayType.eTWO_WAY, levelName, idx, 44);
        carrier.SetPrices((lePack ? 22500 : 35000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 373; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 36, 4, 3200, "Desert", 3, (int)EWayType.eONE_WAY, levelName, idx, 45);
        carrier.SetPrices((lePack ? 25000 : 40000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 376; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, 35, 4, 3200, "Highway", 1, (int)EWayType.eTWO_WAY, levelName, idx, 46);
        carrier.SetPrices((lePack ? 25000 : 40000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 380; 
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 130, 108000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 77);
        carrier.SetPrices((lePack ? 25000 : 40000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 383;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 130, 110000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 78);
        carrier.SetPrices((lePack ? 30000 : 45000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 386;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 245, 120, 1, "Highway", 1, (int)EWayType.eONE_WAY, levelName, idx, 47);
        carrier.SetPrices((lePack ? 30000 : 45000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 390;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eOvertake, 260, 130, 1, "City", 1, (int)EWayType.eONE_WAY, levelName, idx, 48);
        carrier.SetPrices((lePack ? 30000 : 45000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 393;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.ePointBased, 130, 114000, 4000, "City", 2, (int)EWayType.eTWO_WAY, levelName, idx, 79);
        carrier.SetPrices((lePack ? 35000 : 50000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        carrier.PerformanceRating = 396;
        mCarrierModesByName.Add(levelName, carrier);
        ++idx;

        levelName = "LEVEL " + idx.ToString();
        // Level 80 is the last entry, so no ++idx follows. Any level added after it needs the
        // ++idx restored first, or its name would repeat "LEVEL 80" and Add would throw.
        carrier = PlayerData.CarrierInfo.CreateCarrierInfoInstance(PlayerData.CarrierInfo.ECarrierInfoType.eTime, 195, 1, 15000, "City", 3, (int)EWayType.eTWO_WAY, levelName, idx, 49);
        carrier.SetPrices((lePack ? 35000 : 50000), 6, 18);
        carrier.Prev = PlayerData.CarrierInfo.GetCarrierInfoByIndex(idx - 1);
        // 400 is the highest PerformanceRating in the table, reached only by this final level.
        carrier.PerformanceRating = 400;
        mCarrierModesByName.Add(levelName, carrier);
    }
    /// <summary>
    /// Adds each vehicle name to mVehicleList and creates its record with a fixed index. It sets
    /// the record's Price and UpgradeCost on every build, and sets its thumbnail positions only
    /// when the stored body position still has both components at -1000. firstRunOnDevice is not
    /// read in this method.
    /// </summary>
    void CreateVehicleDatabase(bool firstRunOnDevice)
    {
        // A fresh list replaces any earlier one. Its order, not the index passed to
        // CreateVehicleInfoInstance, decides what GetVehicleIndex returns.
        mVehicleList = new List<string>();

        string vehicleName = "smart_fortwo";
        mVehicleList.Add(vehicleName);
        // Price and UpgradeCost are overwritten on every build. The values in this method win over
        // anything stored earlier.
        PlayerData.VehicleInfo vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 0);
        vehicle.Price = 0;
        vehicle.UpgradeCost = 50;
        // Default thumbnail positions are written only when both x and y of the body position
        // equal -1000. Any other stored value, including one with just one component at -1000, is
        // kept along with the current rim position.
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-119.93f, 11.92f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }
        // Only the first vehicle is marked as owned here, and this runs on every build regardless
        // of the thumbnail check. Its price is 0.
        vehicle.Owned = true;
        vehicleName = "FordFiesta";
        mVehicleList.Add(vehicleName);
        // The index passed in matches the list position for the first five vehicles: positions 0–4
        // receive indexes 0–4.
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 1);
        vehicle.Price = 5000;
        vehicle.UpgradeCost = 60;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-75.95f, -1.73f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

        vehicleName = "VWScirocco";
        mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 2);
        vehicle.Price = 20000;
        vehicle.UpgradeCost = 200;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-35.01f, -129.14f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

        vehicleName = "MiniCooper";
        mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 3);
        vehicle.Price = 32000;
        vehicle.UpgradeCost = 300;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector3(-210.0f, -18.42f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

		vehicleName = "SeatLeonFR";
		mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 4);
        vehicle.Price = 60000;
        vehicle.UpgradeCost = 600;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector3(-54.73f, -24.0f, 48.0f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }
        

        vehicleName = "ToyotaGT86";
        mVehicleList.Add(vehicleName);
        // The sixth name added sits at list position 5 but is created with index 12. From here on,
        // GetVehicleIndex and the creation index differ.
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 12);
        vehicle.Price = 80000;
        vehicle.UpgradeCost = 800;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-188.71f, 1.73f);
                vehicle.RimColorThumbPos = new Vector2(65.53f, -141.64f);
            }

        vehicleName = "bmw_1";
        mVehicleList.Add(vehicleName);
        // At position 6 this vehicle takes index 5, so each creation index from here to position
        // 10 is one lower than its list position.
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 5);
        vehicle.Price = 100000;
        vehicle.UpgradeCost = 1000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-156.31f, -18.41f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }
        

        vehicleName = "RenaultMeganeCoupe";
        mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 6);
        vehicle.Price = 180000;
        vehicle.UpgradeCost = 2000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-112.7f, -5.61f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

		vehicleName = "ChevroletCamaro";
		mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 7);
        vehicle.Price = 245000;
        vehicle.UpgradeCost = 2500;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-210.0f, -36.6f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

        vehicleName = "MitsubishiLancerEvoX";
        mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 8);
        vehicle.Price = 275000;
        vehicle.UpgradeCost = 3000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-210.0f, -36.6f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

		vehicleName = "FordFocusRS";
		mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 9);
        vehicle.Price = 365000;
        vehicle.UpgradeCost = 3500;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(81.7f, -10.71f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }
        

		vehicleName = "AudiTTRS";
		mVehicleList.Add(vehicleName);
        // At list position 11 the creation index jumps to 13. The next two entries go back to 10
        // and 11.
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 13);
        vehicle.Price = 400000;
        vehicle.UpgradeCost = 4000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-208.5f, -18.2f);
                vehicle.RimColorThumbPos = new Vector2(62.8f, -147.0f);
            }

		vehicleName = "BMW_M4";
		mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 10);
        vehicle.Price = 570000;
        vehicle.UpgradeCost = 6000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(89.32f, -4.76f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }
        

		vehicleName = "Porche911";
		mVehicleList.Add(vehicleName);
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 11);
        vehicle.Price = 780000;
        vehicle.UpgradeCost = 8000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-95.67f, 22.54f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }

        vehicleName = "Giulia";
		mVehicleList.Add(vehicleName);
        // The last entry is at list position 14 and uses index 14, so the list ends with 15 names.
        // Its price, 900000, is the highest set here.
        vehicle = PlayerData.VehicleInfo.CreateVehicleInfoInstance(vehicleName, 14);
        vehicle.Price = 900000;
        vehicle.UpgradeCost = 10000;
        if (vehicle.BodyColorThumbPos.x == -1000.0f)
            if (vehicle.BodyColorThumbPos.y == -1000.0f)
            {
                vehicle.BodyColorThumbPos = new Vector2(-210.0f, -36.6f);
                vehicle.RimColorThumbPos = new Vector2(-41.0f, -134.5f);
            }


    }

    /// <summary>
    /// Stored in PlayerData as an int, so the choice lasts beyond the session. The getter casts
    /// back without checking, and any stored int outside 1–5 comes back as an unnamed enum value.
    /// </summary>
    public EModeType ModeType
    {
        set { PlayerData.Instance.LastModeType = (int)value; }
        get { return (EModeType)PlayerData.Instance.LastModeType; }
    }
    //level:
    public string Level
    {
        // In carrier mode the value goes only to the in-memory override and
        // PlayerData.Instance.LastLevel is left unchanged. In other modes it is stored in
        // PlayerData.
        set
        {
            if (ModeType == EModeType.eCARRIER)
                mCarrierModeLevel = value;
            else
                PlayerData.Instance.LastLevel = value;
        }
        // The override is returned only in carrier mode, and only when it is not empty. Example:
        // in carrier mode right after Init, the override is empty, so the stored LastLevel is
        // returned.
        get
        {
            if (ModeType == EModeType.eCARRIER && mCarrierModeLevel != String.Empty)
                return mCarrierModeLevel;

            return PlayerData.Instance.LastLevel;
        }
    }
    //track type :
    public EWayType WayType
    {
        // Mirrors Level: carrier mode writes only mCarrierModeWayType, and other modes write the
        // int to PlayerData.Instance.LastWayType.
        set { if (ModeType == EModeType.eCARRIER) mCarrierModeWayType = value; else PlayerData.Instance.LastWayType = (int)value; }
        // Returns the carrier override only when the mode is eCARRIER and the override is not 0.
        // Otherwise it returns the stored value cast back to the enum.
        get
        {
            if (ModeType == EModeType.eCARRIER && mCarrierModeWayType != default(EWayType))
                return mCarrierModeWayType;

            return (EWayType)PlayerData.Instance.LastWayType;
        }
    }
    //multiplayer race type :
    public EMultiRaceType MultiRaceType
    {
        // Always stored in PlayerData, whatever ModeType is. There is no carrier override for this
        // setting.
        set { PlayerData.Instance.LastMultiRaceType = (int)value; }
        get { return (EMultiRaceType)PlayerData.Instance.LastMultiRaceType; }
    }
    //time of day
    public ETimeOfDayType TimeOfDayType
    {
        // Carrier mode keeps the choice in memory. Every other mode writes it to
        // PlayerData.Instance.LastTimeOfDay.
        set { if (ModeType == EModeType.eCARRIER) mCarrierTimeOfDayType = value; else PlayerData.Instance.LastTimeOfDay = (int)value; }
        // Returns the carrier override only when it is not 0. Example: after Init in carrier mode,
        // the override is 0, so the stored time of day is returned.
        get
        {
            if (ModeType == EModeType.eCARRIER && mCarrierTimeOfDayType != default(ETimeOfDayType))
                return mCarrierTimeOfDayType;

            return (ETimeOfDayType)PlayerData.Instance.LastTimeOfDay;
        }
    }

    public float TrafficDensity
    {
        // The field is always updated; PlayerData is written only in free mode. Example: setting 5
        // in eTIME mode changes mTrafficDensity but not PlayerData.Instance.TrafficDensity.
        set { mTrafficDensity = value; if (ModeType == EModeType.eFREE) PlayerData.Instance.TrafficDensity = value; }
        // Free mode reads the stored density and every other mode reads the field. A value set
        // outside free mode is not seen after switching to free mode.
        get { return ModeType == EModeType.eFREE ? PlayerData.Instance.TrafficDensity : mTrafficDensity; }
    }

    public bool AutomaticTransmission
    {
        // Reads and writes PlayerData.Instance directly, so no copy of this setting is held here.
        set { PlayerData.Instance.AutomaticTransmission = value; }
        get { return PlayerData.Instance.AutomaticTransmission; }
    }

    /// <summary>
    /// Held only in this instance and never stored in PlayerData. It is false until set.
    /// </summary>
    public bool UseNitro
    {
        set;
        get;
    }


    public string Vehicle
    {
        // Updates the field and also stores the name as PlayerData's selected vehicle, which the
        // first Init copies into both vehicle fields.
        set { mVehicle = value; PlayerData.Instance.SelectedVehicleName = mVehicle; }
        get { return mVehicle; }
    }

    public string OpponentVehicle
    {
        // Only the in-memory field changes. Init seeds it from the selected vehicle only once, on
        // its first pass.
        set { mOpponentVehicle = value; }
        get { return mOpponentVehicle; }
    }

    public int GetLevelIndex(string name)
    {
        // Returns 0, 1 or 2 for the three names in the order added. An unknown or differently
        // cased name gives -1, because List.IndexOf uses the default string equality.
        return mLevelList.IndexOf(name);
    }

    public int GetVehicleIndex(string name)
    {
        // Returns the name's position in mVehicleList, or -1 if the name is absent. Example: the
        // sixth name added returns 5 even though it was created with index 12.
        return mVehicleList.IndexOf(name);
    }

    /// <summary>
    /// Returns the list itself, not a copy. A caller that adds, removes or reorders entries changes
    /// what GetVehicleIndex returns afterwards.
    /// </summary>
    public List<string> GetVehicleList()
    {
        return mVehicleList;
    }
}
