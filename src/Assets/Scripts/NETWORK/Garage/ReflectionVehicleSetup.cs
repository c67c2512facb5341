using UnityEngine;

/// <summary>
/// The garage floor's reflection of the loaded vehicle: it keeps the vehicle's ride height (mirrored), camber and plate.
/// </summary>
public class ReflectionVehicleSetup : MonoBehaviour
{
    private int mRideHeightAdjusment;
    private Vector3 mInitialPosition;

    public float FrontCamberAdjustment { get; set; }
    public float RearCamberAdjustment { get; set; }
    public string Plate { get; set; }

    void Awake()
    {
        mInitialPosition = transform.localPosition;
    }

    public int RideHeightAdjusment
    {
        get
        {
            return mRideHeightAdjusment;
        }
        set
        {
            mRideHeightAdjusment = value;
            transform.localPosition = mInitialPosition - new Vector3(0, mRideHeightAdjusment * 0.001f, 0);
        }
    }

    public void Load(PlayerData.VehicleInfo aVehicleInfo)
    {
        RideHeightAdjusment = aVehicleInfo.RideHeight;
        FrontCamberAdjustment = aVehicleInfo.FrontCamber;
        RearCamberAdjustment = aVehicleInfo.RearCamber;
        Plate = aVehicleInfo.Plate;
    }
}
