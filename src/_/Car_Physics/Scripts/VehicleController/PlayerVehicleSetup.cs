/*
 * Holds a vehicle's setup figures and exposes them through IVehicleSetupInterface, with each final
 * figure built as a base value plus an upgrade amount plus a tuning offset. Engine and drive
 * values are read from the EngineSimulator and WheelController passed to Init, which must run
 * before those properties are used. Load copies a saved VehicleInfo into the setters. The ride
 * height and camber setters move transforms and rerun SetupTunings, which recomputes the brake,
 * friction and handling offsets. The thumb position setters write back into the VehicleInfo kept
 * by Load.
 */
using UnityEngine;
using DRAVATRO.MobileUI;

public class PlayerVehicleSetup : MonoBehaviour, IVehicleSetupInterface {
    /// <summary>
    /// The friction damping reported to callers is this base plus TuningFrictionCoefficient.
    /// </summary>
    public float StandartFrictionCefficient                     = 0f;
    public float TuningFrictionCoefficient                      = 0f;
    /// <summary>
    /// TuningHandlingAcc, TuningBrakeForce and TuningFrictionCoefficient are overwritten by
    /// SetupTunings on every ride height or camber change.
    /// </summary>
    public float TuningHandlingAcc                              = 0f;
    public float TuningBrakeForce                               = 0f;
    /// <summary>
    /// Brake and handling each add up as Standart + Additional (the upgrade) + Tuning in the
    /// properties below.
    /// </summary>
    public float StandartBrakeForce                             = 200;
    public float AdditionalBrakeForce                           = 0f;
    public float StandartHandlingAcc                            = 0.8f;
    public float AdditionalHandlingAcc                          = 0f;
    public float WheelRadius                                    = 0.284f;
    public float Mass                                           = 1250f;
	
    /// <summary>
    /// Upgrade counts, gains and costs are only passed on by the interface getters; nothing here
    /// computes with them.
    /// </summary>
    public int EngineUpgradeCount                               = 6;
	public int EngineUpgradeGain                                = 5;
	public int EngineUpgradeCost                                = 500;

    public int BrakeUpgradeCount                                = 6;
    public int BrakeUpgradeGain                                 = 5;
    public int BrakeUpgradeCost                                 = 500;

    public int PaintUpgradeCost                                 = 500;

    public int HandlingUpgradeCount                             = 6;
    public float HandlingUpgradeGain                            = 5f;
    public int HandlingUpgradeCost                              = 500;

	public Vector2 BodyColorThumbPosition                       = new Vector2();
	public Vector2 RimColorThumbPosition                        = new Vector2();

    /// <summary>
    /// Raised or lowered from its Awake position by 0.001 units per ride height step.
    /// </summary>
    public Transform RideHeightAdjustPosition;
    /// <summary>
    /// Camber transforms; their whole local position is overwritten on each camber change, with y
    /// and z set to 0.
    /// </summary>
    public Transform FLCamberTransform;
    public Transform FRCamberTransform;
    public Transform RLCamberTransform;
    public Transform RRCamberTransform;
	
	/// <summary>
	/// Plate reads the first label, so at least one must be assigned.
	/// </summary>
	public UILabel[] Plates;
	/// <summary>
	/// Colour fallbacks, used only when the matching renderer array is missing or too short.
	/// </summary>
	public Material BodyMaterial;
	public Material RimMaterial;
	
	public MeshRenderer[] BodyRenderers;
	public MeshRenderer[] RimRenderers;
	
	private PlayerData.VehicleInfo mVehicleInfo;
	private EngineSimulator mEngine;
	private WheelController mWheels;

    private Vector3 mInitialRideHeight;

    private int mRideHeightAdjusment;
    private float mFrontCamberAdjustment;
    private float mRearCamberAdjustment;

    public void Init(EngineSimulator aEngine, WheelController aWheel)
    {
        mEngine = aEngine;
        mWheels = aWheel;
    }

    /// <summary>
    /// Captures the rest position before any ride height is applied. A ride height set before Awake
    /// would be measured from the zero vector.
    /// </summary>
    void Awake() {
        if (RideHeightAdjustPosition != null) {
            mInitialRideHeight = RideHeightAdjustPosition.transform.localPosition;
        }
    }

    /// <summary>
    /// The brake offset is −1.5 × front camber − 0.035 × rear camber, and friction is 0.00032 ×
    /// ride height. Each camber term rises one for one up to its peak and then falls: front is f −
    /// 0.5 up to f = 4, then 7.5 − f; rear is r − 2.5 up to r = 6, then 9.5 − r. Handling is −0.002
    /// × ride height + 0.02 × each term. Example: ride 10, front 2 and rear 3 give brake −3.105,
    /// friction 0.0032, terms 1.5 and 0.5, and handling 0.02. A front camber of 6 gives the same
    /// term as a front camber of 2.
    /// </summary>
    private void SetupTunings()
    {
        TuningBrakeForce = -mFrontCamberAdjustment * 1.5f -mRearCamberAdjustment *0.035f;
        TuningFrictionCoefficient = mRideHeightAdjusment * 0.00032f;


        float cambermaxfront = 4f;
        float cambershiftfront = 0.5f;

        float cambefronttemporary = mFrontCamberAdjustment - cambershiftfront;
        if (mFrontCamberAdjustment > cambermaxfront)
        {
            cambefronttemporary = mFrontCamberAdjustment - cambershiftfront - 2 * (mFrontCamberAdjustment - cambermaxfront);
        }

        float cambermaxrear = 6;
        float cambershiftrear = 2.5f;

        float cambereartemporary = mRearCamberAdjustment - cambershiftrear;
        if (mRearCamberAdjustment > cambermaxrear)
        {
            cambereartemporary = mRearCamberAdjustment - cambershiftrear - 2 * (mRearCamberAdjustment - cambermaxrear);
        }
        
        TuningHandlingAcc = - mRideHeightAdjusment * 0.002f  +  cambefronttemporary*0.02f  +  cambereartemporary* 0.02f;

    }

	
	// VehicleSetupInterface implementation
	#region IVehicleSetupInterface
	public int EngineUpgradeCount_
	{
		get { return EngineUpgradeCount; }
	}
	
	public int EngineUpgradeGain_
	{
		get { return EngineUpgradeGain; }
	}
	
	public int EngineUpgradeCost_
	{
		get { return EngineUpgradeCost; }
	}
	
	public int BrakeUpgradeCount_
	{
		get { return BrakeUpgradeCount; }
	}
	
	public int BrakeUpgradeGain_
	{
		get { return BrakeUpgradeGain; }
	}
	
	public int BrakeUpgradeCost_
	{
		get { return BrakeUpgradeCost; }
	}
	
	public int PaintUpgradeCost_
	{
		get { return PaintUpgradeCost; }
	}
	
	public int HandlingUpgradeCount_
	{
		get { return HandlingUpgradeCount; }
	}
	
	public float HandlingUpgradeGain_
	{
		get { return HandlingUpgradeGain; }
	}
	
	public int HandlingUpgradeCost_
	{
		get { return HandlingUpgradeCost; }
	}

    public float VehicleMass {
        get { return Mass; }
    }
	
	/// <summary>
	/// Engine-backed figures read mEngine on every access and need Init to have run.
	/// </summary>
	public float StandartTorque
	{
		get { return mEngine.GetStandartTorque(); }
	}

	public float Torque
	{
		get { return mEngine.GetTorque(); }
	}
	
	public float StandartPower
	{
		get { return mEngine.GetStandartPower(); }
	}

	public float Power
    {
		get { return mEngine.GetPower(); }
    }
	
	public float StandartBrake
	{
        get { return StandartBrakeForce; }
	}
	
	public float BrakeWithUpgrade
	{
		get { return StandartBrakeForce + AdditionalBrakeForce; }
	}
	
	/// <summary>
	/// Example: base 200, upgrade 5 and tuning −3.105 give 201.895; BrakeWithUpgrade leaves out the
	/// tuning part and gives 205.
	/// </summary>
	public float Brake
	{
		get { return StandartBrakeForce + AdditionalBrakeForce + TuningBrakeForce; }
	}
	
	public float StandartHandling
	{
		get { return StandartHandlingAcc; }
	}
	
	public float HandlingWithUpgrade
	{
		get { return StandartHandlingAcc + AdditionalHandlingAcc; }
	}
	
	public float Handling
	{
		get { return StandartHandlingAcc + AdditionalHandlingAcc + TuningHandlingAcc; }
	}
	
	public int TransmissionSpeedCount
	{
		// With an eight-entry GearRatio array this reports 6 speeds.
		get { return mEngine.GearRatio.Length - 2; /* -1: neutral, -1: zero distance*/ }
	}
	
	/// <summary>
	/// Both flags give 4WD and rwd alone gives RWD; fwd alone and neither flag both give FWD.
	/// </summary>
	public string DriveTerrain
	{
		get 
		{ 
			string result = "FWD";
			if (mWheels.rwd && mWheels.fwd)
				result = "4WD";
			else if (mWheels.rwd && !mWheels.fwd)
				result = "RWD";

			return result;
		}
	}
	
	public string PowerRPM
	{
		get { return mEngine.PowerRPM; }
	}
	
	public string TorqueRPM
	{
		get { return mEngine.TorqueRPM; }
	}
	
	public string EngineType
	{
		get { return mEngine.EngineType; }
	}
	
	public string EngineCylinder
	{
		get { return mEngine.EngineCylinder; }
	}
	
	public string EngineSize
	{
		get { return mEngine.EngineSize; }
	}
	
	public int EngineCylinderType
	{
		get { return mEngine.EngineCylinderType; }
	}
	
	public int EngineCylinderCount
	{
		get { return mEngine.EngineCylinderCount; }
	}
	
	public bool IsTurbo
	{
		get { return mEngine.IsTurbo; }
	}

    #region NEW FIELDS

    public float FrictionDampingCoefficient {
        get {
            return StandartFrictionCefficient + TuningFrictionCoefficient;
        }
    }

	/// <summary>
	/// Reads back mEngine.AdditionalPower rounded to the nearest whole number, so fractional power
	/// is reported rounded.
	/// </summary>
	public int EngineUpgrade
	{
		get 
		{ 
			return Mathf.RoundToInt(mEngine.AdditionalPower);
		}
		set 
		{
			mEngine.ApplyAdditionalPower(value); 
		}
	}
	
	public float HandlingUpgrade
	{
		get { return (AdditionalHandlingAcc); }
		set { AdditionalHandlingAcc = value; }
	}

	/// <summary>
	/// Stored as a float and read back rounded, so a fractional AdditionalBrakeForce set in the
	/// inspector is reported rounded.
	/// </summary>
	public int BrakeUpgrade
	{
        get { return Mathf.RoundToInt(AdditionalBrakeForce); }
        set { AdditionalBrakeForce = value; }
	}

    public int FinalDriveAdjustment {
        get { 
            return mEngine.FinalGearRatioShortness; 
        }
        set { 
            mEngine.FinalGearRatioShortness = value; 
        }
    }

    /// <summary>
    /// Without RideHeightAdjustPosition the value is dropped, and the getter keeps returning the
    /// old one. Example: 20 lifts the transform 0.02 units above its Awake position and sets the
    /// friction tuning to 0.0064.
    /// </summary>
    public int RideHeightAdjusment {
        get {
            return mRideHeightAdjusment;
        }
        set {
            if (RideHeightAdjustPosition != null) {
                mRideHeightAdjusment = value;
                RideHeightAdjustPosition.transform.localPosition = mInitialRideHeight + new Vector3(0, mRideHeightAdjusment * 0.001f, 0);
                SetupTunings();
            }
        }
    }

    /// <summary>
    /// The getter needs only FRCamberTransform, but the setter needs both transforms. The left side
    /// gets −value degrees about Z and −0.003 × value on X, and the right side gets the mirror.
    /// Example: 3 turns the left side to −3° at x −0.009 and the right side to 3° at x 0.009.
    /// </summary>
    public float FrontCamberAdjustment {
        get {
            if (FRCamberTransform != null) {
                return mFrontCamberAdjustment;
            }
            return 0f;
        }
        set {
            if (FLCamberTransform != null && FRCamberTransform != null) {
                mFrontCamberAdjustment = value;
                FLCamberTransform.localEulerAngles = new Vector3(0, 0, -value);
                FLCamberTransform.localPosition = new Vector3(-value * 0.003f, 0, 0); ;
                FRCamberTransform.localEulerAngles = new Vector3(0, 0, value);
                FRCamberTransform.localPosition = new Vector3(value * 0.003f, 0, 0);
                SetupTunings();
            }
        }
    }
	
    /// <summary>
    /// Same scheme as the front camber, applied to the rear transforms and feeding the rear term of
    /// SetupTunings.
    /// </summary>
    public float RearCamberAdjustment {
        get {
            if (RRCamberTransform != null) {
                return mRearCamberAdjustment;
            }
            return 0f;
        }
        set {
            if (RLCamberTransform != null && RRCamberTransform != null) {
                mRearCamberAdjustment = value;
                RLCamberTransform.localEulerAngles = new Vector3(0, 0, -value);
                RLCamberTransform.localPosition = new Vector3(-value * 0.003f, 0, 0); ;
                RRCamberTransform.localEulerAngles = new Vector3(0, 0, value);
                RRCamberTransform.localPosition = new Vector3(value * 0.003f, 0, 0);
                SetupTunings();
            }
        }
    }

	/// <summary>
	/// Renderers are used only when at least four are assigned; otherwise the colour goes to
	/// RimMaterial, or nowhere if that is also missing. Outside the garage, Renderer.material gives
	/// each renderer its own material instance.
	/// </summary>
	public Color RimColor
	{
		set
		{
            if (RimRenderers != null && RimRenderers.Length >= 4) {
                foreach (MeshRenderer mr in RimRenderers) {
                    if (Config.GameUtils.IsGarageScene()) {             // Use the clone materials.
                        mr.sharedMaterial.color                     = value;
                    }
                    else {
                        mr.material.color                           = value;
                    }
                }
            }
            else if (RimMaterial != null) {
				RimMaterial.color                                   = value;
			}
		}
	}
	
	/// <summary>
	/// Same as RimColor, except that a single body renderer is enough.
	/// </summary>
	public Color BodyColor
	{
		set
		{
            if (BodyRenderers != null && BodyRenderers.Length >= 1) {
                foreach (MeshRenderer mr in BodyRenderers) {
                    if (Config.GameUtils.IsGarageScene()) {             // Use the clone materials.
                        mr.sharedMaterial.color                     = value;
                    }
                    else {
                        mr.material.color                           = value;
                    }
                }
            }
			else if (BodyMaterial != null)
			{
				BodyMaterial.color = value;
			}
		}
	}
	
    /// <summary>
    /// Updates both the field and the VehicleInfo last passed to Load.
    /// </summary>
    public Vector2 BodyColorThumbPosition_
	{
		set 
		{
            BodyColorThumbPosition              = value;
            mVehicleInfo.BodyColorThumbPos      = value;
		}
		get { return BodyColorThumbPosition; }
	}
	
    public Vector2 RimColorThumbPosition_
	{
		set
		{
			RimColorThumbPosition               = value;
			mVehicleInfo.RimColorThumbPos       = value;
		}
		get { return RimColorThumbPosition; }
	}
	
	/// <summary>
	/// The getter reads the first label; the setter writes every label.
	/// </summary>
	public string Plate
	{
		get 
		{ 
			return Plates[0].text;
		}
		set 
		{
			foreach (UILabel label in Plates)
				label.text = value; 
		}
	}
	
	public void Save(PlayerData.VehicleInfo aVehicleInfo)
	{
	}
	
	/// <summary>
	/// Ride height, front camber and rear camber each rerun SetupTunings, so the offsets are
	/// complete only after the rear camber line. Colours are applied only when withColor is set.
	/// The thumb positions go to the plain fields, so mVehicleInfo is not written back to itself.
	/// </summary>
	public void Load(PlayerData.VehicleInfo aVehicleInfo, bool withColor = false)
	{
        mVehicleInfo                            = aVehicleInfo;
		EngineUpgrade                           = aVehicleInfo.EngineUpgrade;
		BrakeUpgrade                            = aVehicleInfo.BrakeUpgrade;
		HandlingUpgrade                         = aVehicleInfo.HandlingUpgrade;
		FinalDriveAdjustment                    = aVehicleInfo.GearRatios;
        RideHeightAdjusment                     = aVehicleInfo.RideHeight;
        FrontCamberAdjustment                   = aVehicleInfo.FrontCamber;
        RearCamberAdjustment                    = aVehicleInfo.RearCamber;
		Plate                                   = aVehicleInfo.Plate;
		if (withColor)
		{
			BodyColor                           = aVehicleInfo.BodyColor;
			RimColor                            = aVehicleInfo.RimColor;
		}
        BodyColorThumbPosition                  = aVehicleInfo.BodyColorThumbPos;
        RimColorThumbPosition                   = aVehicleInfo.RimColorThumbPos;
	}

	#endregion

	#endregion
}
