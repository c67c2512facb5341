/*
 * Drives a vehicle's lamp materials, headlight Light and lens flares from four on/off states:
 * headlights with back lights, high beam, park lights and brake lights. Each public setter acts
 * only when its state changes, and before turning a lamp off it checks the other states, so a lamp
 * stays lit while any state still needs it. Awake records flare baselines, resets everything
 * through Init and registers with EnvManager. AdjustBrightness then scales the lit flares by a
 * factor taken from the distance to the main camera. In the garage scene, materials are edited
 * through sharedMaterial and the front flare baselines are not boosted.
 */
using UnityEngine;

public class PlayerVehicleLightController : MonoBehaviour, ILensFlareAdjust
{
    public Material BackLightsMaterial;
    public Material FrontLightsMaterial;

    public MeshRenderer BackLightsRenderer;
    public MeshRenderer FrontLightsRenderer;

    /// <summary>
    /// Extra factor on back flare brightness in AdjustBrightness while the brake state is on.
    /// </summary>
    public float BrakeLightLensFlareMultiplier                  = 2f;
    /// <summary>
    /// BrakeLightIntensity, BackLightIntensity and FrontLightIntensity are written to the lamp
    /// materials' _Intensity property; 0 means unlit.
    /// </summary>
    public float BrakeLightIntensity                            = 1.5f;
    public float BackLightIntensity                             = 1.1f;
    public float FrontLightIntensity                            = 0.4f;             // Parking lights

    /// <summary>
    /// Light planes shown by SetLightPlanes: the long one with the high beam, the short one with
    /// the high beam or the headlights.
    /// </summary>
    public Transform HeadLightPlaneShort;
    public Transform HeadLightPlaneLong;

    public LensFlare[] BackLightsLensFlare;
    public LensFlare[] FrontLightsLensFlare;

    public Light HeadLightSource;

    /// <summary>
    /// Low beam profile, used by SetLights and when the high beam goes off while the headlights
    /// stay on.
    /// </summary>
    public float ShortLightRange = 50f;
    public float ShortLightInensity = 3f;
    public float ShortLightSpotAngle = 55f;

    /// <summary>
    /// High beam profile, used when SetSelector switches on.
    /// </summary>
    public float LongLightRange = 90f;
    public float LongLightInensity = 5f;
    public float LongLightSpotAngle = 55f;

    /// <summary>
    /// True if vehicle is an opponent vehicle for multiplayer and versus.
    /// </summary>
    public bool         IsOpponent                              = false;

    /// <summary>
    /// Per-group gates for AdjustBrightness, set by SetBackLightFlares, SetFrontLightFlares,
    /// OnEnable and OnDisable.
    /// </summary>
    private bool        mFrontLightFlareAdjustmentEnabled       = false;
    private bool        mBackLightFlareAdjustmentEnabled        = false;

    private bool        mBackLightState                        = false;
    private bool        mBrakeLightState                        = false;
    private bool        mHeadlightState                         = false;
    private bool        mSelectorState                          = false;            // Head light toggle state.
    private bool        mParkLightsState                        = false;

    /// <summary>
    /// Last factor returned by CheckDistance.
    /// </summary>
    private float       mDistanceMultiplier                     = 1f;
    /// <summary>
    /// Baseline brightness for each flare, index-matched to BackLightsLensFlare and
    /// FrontLightsLensFlare and read by AdjustBrightness.
    /// </summary>
    private float[]     mBackLightsFlareInitial                 = null;
    private float[]     mFrontLightsFlareInitial                = null;

    private Transform   mMainCameraTransform                    = null;
    private bool        mIsGarageScene                          = false;

    /// <summary>
    /// Gate for AdjustBrightness; the flare setters keep it true while either flare group is
    /// enabled.
    /// </summary>
    public bool AdjustmentEnabled {
        get;
        set;
    }

    void Awake() {
        // Read first because the front flare baselines and Init both branch on it.
        mIsGarageScene                                          = Config.GameUtils.IsGarageScene();

        // Save the initial flare brightness values.
        mBackLightsFlareInitial                                 = new float[BackLightsLensFlare.Length];
        for (int i = 0; i < BackLightsLensFlare.Length; i++) {
            mBackLightsFlareInitial[i]                          = BackLightsLensFlare[i].brightness;
        }
        mFrontLightsFlareInitial = new float[FrontLightsLensFlare.Length];
        for (int i = 0; i < FrontLightsLensFlare.Length; i++) {
            if (mIsGarageScene) {
                mFrontLightsFlareInitial[i]                     = FrontLightsLensFlare[i].brightness;
            }
            else {
                // Outside the garage the front baseline is raised by half: a flare with brightness
                // 2 gets a baseline of 3, while in the garage it stays 2.
                mFrontLightsFlareInitial[i]                     = FrontLightsLensFlare[i].brightness * 1.5f;
            }
        }

        // Cached for CheckDistance. Camera.main is null when no camera is tagged MainCamera, and
        // this line then throws.
        mMainCameraTransform                                    = Camera.main.transform;


        // Unity calls OnEnable after Awake on an enabled object, so Init runs twice at startup;
        // the second run finds everything already off.
        Init();

        DRAVATROSingleManager<EnvManager>.Instance.Add(this);
    }

    /// <summary>
    /// Re-enabling resets the lamps through Init, then reopens the flare gates that Init closed.
    /// AdjustBrightness still writes only the flares whose lamp state is on.
    /// </summary>
    void OnEnable() {
        Init();
        AdjustmentEnabled                                       = true;
        mBackLightFlareAdjustmentEnabled                        = true;
        mFrontLightFlareAdjustmentEnabled                       = true;
    }

    /// <summary>
    /// With every gate closed, AdjustBrightness returns at once while the component is disabled.
    /// </summary>
    void OnDisable() {
        AdjustmentEnabled                                       = false;
        mBackLightFlareAdjustmentEnabled                        = false;
        mFrontLightFlareAdjustmentEnabled                       = false;
    }

    /// <summary>
    /// Outside the garage, Renderer.material gives this renderer its own material instance, so
    /// intensity changes do not reach other objects using the same material. HeadLightSource and
    /// both materials must be set, either through the renderers or in the inspector.
    /// </summary>
    private void Init() {
        if (mIsGarageScene) {
            if (BackLightsRenderer != null) {
                BackLightsMaterial                              = BackLightsRenderer.sharedMaterial;
            }

            if (FrontLightsRenderer != null) {
                FrontLightsMaterial                             = FrontLightsRenderer.sharedMaterial;
            }
        }
        else {
            if (BackLightsRenderer != null) {
                BackLightsMaterial                              = BackLightsRenderer.material;
            }

            if (FrontLightsRenderer != null) {
                FrontLightsMaterial                             = FrontLightsRenderer.material;
            }
        }
           
        // The states are cleared before the setters below run, so SetBrakeLights, SetLights and
        // SetSelector see no on-to-off change and only store false. The actual switching off is
        // done by the direct writes and the flare calls. mParkLightsState is not reset here.
        mBackLightState                                         = false;
        mBrakeLightState                                        = false;
        mHeadlightState                                         = false;
        mSelectorState                                          = false;

        HeadLightSource.enabled                                 = false;
        FrontLightsMaterial.SetFloat("_Intensity", 0f);
        BackLightsMaterial.SetFloat("_Intensity", 0f);

        SetBrakeLights(false);
        SetLights(false);
        SetSelector(false);

        // With the high beam and headlights now off, both light planes are hidden.
        SetLightPlanes();

        SetBackLightFlares(false);
        SetFrontLightFlares(false);
    }

    private void SetLightPlanes() {
        bool isActive                                           = true;

        if (HeadLightPlaneLong != null) {
            HeadLightPlaneLong.gameObject.SetActive(mSelectorState == isActive);
        }
        if (HeadLightPlaneShort != null) {
            // Equality binds tighter than ||, so this reads mSelectorState || mHeadlightState: the
            // high beam alone or the headlights alone show the short plane. Park lights affect
            // neither plane.
            HeadLightPlaneShort.gameObject.SetActive(mSelectorState || mHeadlightState == isActive);
        }
    }

    private void SetBackLightFlares(bool enabled) {
        for (int i = 0; i < BackLightsLensFlare.Length; i++) {
            // Brightness is zeroed on disable, so a re-enabled flare shows nothing until
            // AdjustBrightness writes a new value.
            if (!enabled) {
                BackLightsLensFlare[i].brightness               = 0f;
            }
            BackLightsLensFlare[i].enabled                      = enabled;
        }
        mBackLightFlareAdjustmentEnabled                        = enabled;
        // AdjustmentEnabled stays true while the other group is still enabled.
        AdjustmentEnabled                                       = (enabled || mFrontLightFlareAdjustmentEnabled);
    }

    private void SetFrontLightFlares(bool enabled) {
        for (int i = 0; i < FrontLightsLensFlare.Length; i++) {
            if (!enabled) {
                FrontLightsLensFlare[i].brightness              = 0f;
            }
            FrontLightsLensFlare[i].enabled                     = enabled;
        }
        mFrontLightFlareAdjustmentEnabled                       = enabled;
        AdjustmentEnabled                                       = (enabled || mBackLightFlareAdjustmentEnabled);
    }

    /// <summary>
    /// Replaces the headlight's culling mask with the union of the road, road barrier and tunnel
    /// layer masks, so the headlight lights only those layers.
    /// </summary>
    public void ChangeLayersForOpponent() {
        HeadLightSource.cullingMask                    = Config.Layers.RoadLayerMask
                                                                | Config.Layers.RoadBarrierLayerMask
                                                                | Config.Layers.TunnelLayerMask;
    }

    /// <summary>
    /// Turning on switches the headlight to the long profile. Turning off falls back to the short
    /// profile if the headlights are on; otherwise it disables the light and unlights the front
    /// lamps. Lens flares are not changed here. A call that repeats the current state only stores
    /// it.
    /// </summary>
    public void SetSelector(bool on)
    {
        bool setLightPlanes                                     = false;
        if (on && !mSelectorState)
        {
            HeadLightSource.enabled                             = true;
            HeadLightSource.range                               = LongLightRange;
            HeadLightSource.intensity                           = LongLightInensity;
            HeadLightSource.spotAngle                           = LongLightSpotAngle;
            // The beam is pitched 15 degrees about its local X axis in every lit profile.
            HeadLightSource.transform.localRotation              = Quaternion.Euler(15, 0, 0);
            FrontLightsMaterial.SetFloat("_Intensity", FrontLightIntensity);
            setLightPlanes                                      = true;
        }

        if (!on && mSelectorState)
        {
            if (mHeadlightState)
            {
                HeadLightSource.enabled                         = true;
                HeadLightSource.range                           = ShortLightRange;
                HeadLightSource.intensity                       = ShortLightInensity;
                HeadLightSource.spotAngle                       = ShortLightSpotAngle;
                HeadLightSource.transform.localRotation         = Quaternion.Euler(15, 0, 0);
                FrontLightsMaterial.SetFloat("_Intensity", FrontLightIntensity);
            }
            else
            {
                HeadLightSource.enabled                         = false;
                FrontLightsMaterial.SetFloat("_Intensity", 0f);
            }
            setLightPlanes                                      = true;
        }

        mSelectorState                                          = on;
        if (setLightPlanes) {
            SetLightPlanes();
        }
    }

    public bool GetSelector()
    {
        return mSelectorState;
    }

    /// <summary>
    /// Turning on lights the front and back lamps at park intensity, disables the headlight and
    /// enables both flare groups. Turning off unlights the front only if the headlights are off,
    /// and the back only if neither the back lights nor the brake lights are on.
    /// </summary>
    public void SetParkLights(bool on)
    {
        bool setLightPlanes                                     = false;

        if (on && !mParkLightsState)
        {
            HeadLightSource.enabled                             = false;
            FrontLightsMaterial.SetFloat("_Intensity", FrontLightIntensity);
            BackLightsMaterial.SetFloat("_Intensity", BackLightIntensity);
            setLightPlanes                                      = true;
            SetFrontLightFlares(true);
            SetBackLightFlares(true);
        }

        if (!on && mParkLightsState)
        {
            if (!mHeadlightState) {
                HeadLightSource.enabled                         = false;
                FrontLightsMaterial.SetFloat("_Intensity", 0f);
                SetFrontLightFlares(false);
            }
            if (!mBackLightState && !mBrakeLightState) {
                BackLightsMaterial.SetFloat("_Intensity", 0f);
                SetBackLightFlares(false);
            }
            setLightPlanes                                      = true;
        }

        mParkLightsState                                        = on;

        if (setLightPlanes) {
            SetLightPlanes();
        }
    }

    /// <summary>
    /// Headlights and back lights share this switch, and both flags end up equal to on. The back
    /// lamp is left alone while the brake is on, so the brake intensity is not overwritten.
    /// Example: with the brake held, SetLights(true) lights the front and sets mBackLightState; a
    /// later SetBrakeLights(false) then drops the back lamp to BackLightIntensity and keeps its
    /// flares.
    /// </summary>
    public void SetLights(bool on)
    {
        bool setLightPlanes                                     = false;
        if (on && !mHeadlightState)
        {
            HeadLightSource.enabled                             = true;
            HeadLightSource.range                               = ShortLightRange;
            HeadLightSource.intensity                           = ShortLightInensity;
            HeadLightSource.spotAngle                           = ShortLightSpotAngle;
            HeadLightSource.transform.localRotation             = Quaternion.Euler(15, 0, 0);
            FrontLightsMaterial.SetFloat("_Intensity", FrontLightIntensity);
            SetFrontLightFlares(true);
            setLightPlanes                                      = true;
        }

        if (!on && mHeadlightState)
        {
            HeadLightSource.enabled                             = false;
            FrontLightsMaterial.SetFloat("_Intensity", 0f);
            SetFrontLightFlares(false);
            setLightPlanes                                      = true;
        }

        if (on && !mBackLightState && !mBrakeLightState)
        {
            BackLightsMaterial.SetFloat("_Intensity", BackLightIntensity);
            setLightPlanes                                      = true;
            SetBackLightFlares(true);
        }

        // If the brake is on at this point, the back lamp stays at brake intensity. A later
        // SetBrakeLights(false) unlights it unless park lights are on.
        if (!on && mBackLightState && !mBrakeLightState)
        {
            BackLightsMaterial.SetFloat("_Intensity", 0f);
            setLightPlanes                                      = true;
            SetBackLightFlares(false);
        }

        mBackLightState                                         = on;
        mHeadlightState                                         = on;

        if (setLightPlanes) {
            SetLightPlanes();
        }
    }

    /// <summary>
    /// mBackLightState and mHeadlightState are only ever set together, so this returns the last
    /// value passed to SetLights, or false after Init.
    /// </summary>
    public bool LampState()
    {
        return mBackLightState && mHeadlightState;
    }

    /// <summary>
    /// On the rising edge this sets brake intensity and enables the back flares. On the falling
    /// edge it returns to BackLightIntensity if back or park lights are on; otherwise it unlights
    /// the back lamp and disables its flares.
    /// </summary>
    public void SetBrakeLights(bool on)
    {
        if (on && !mBrakeLightState)
        {
            BackLightsMaterial.SetFloat("_Intensity", BrakeLightIntensity);
            SetBackLightFlares(true);
        }

        if (!on && mBrakeLightState)
        {
            if (mBackLightState || mParkLightsState)
            {
                BackLightsMaterial.SetFloat("_Intensity", BackLightIntensity);
            }
            else
            {
                BackLightsMaterial.SetFloat("_Intensity", 0F);
            }
            if (!mBackLightState && !mParkLightsState) {
                SetBackLightFlares(false);
            }
        }

        mBrakeLightState                                        = on;
    }

    public bool GetBrakeLights()
    {
        return mBrakeLightState;
    }

    /// <summary>
    /// Does nothing while both flare groups are disabled. Each lit back flare gets distance factor
    /// × baseline, multiplied by BrakeLightLensFlareMultiplier while braking. Each lit front flare
    /// gets distance factor × its baseline. Example: at 20 units the factor is about 0.29, so a
    /// back flare with baseline 1 gets 0.29, or 0.58 when braking with the default multiplier of 2.
    /// </summary>
    public void AdjustBrightness() {
        if (!AdjustmentEnabled) {
            return;
        }

        mDistanceMultiplier                                     = CheckDistance();

        // Back Lights
        float multiplier                                        = 1;
        if (mBrakeLightState) {
            multiplier                                          = BrakeLightLensFlareMultiplier;
        }
        if (mBackLightFlareAdjustmentEnabled) {
            // A gate can be open while its lamps are off, as right after OnEnable; brightness is
            // then left as it is.
            if (mBackLightState || mBrakeLightState || mParkLightsState) {
                for (int i = 0; i < BackLightsLensFlare.Length; i++) {
                    BackLightsLensFlare[i].brightness           = mDistanceMultiplier * multiplier * mBackLightsFlareInitial[i];
                }
            }
        }

        // Front Lights
        if (mFrontLightFlareAdjustmentEnabled) {
            if (mParkLightsState || mHeadlightState) {
                for (int i = 0; i < FrontLightsLensFlare.Length; i++) {
                    FrontLightsLensFlare[i].brightness          = mDistanceMultiplier * mFrontLightsFlareInitial[i];
                }
            }
        }
    }

    /// <summary>
    /// The distance to the main camera is clamped to 0.8..1000. Beyond 10 units, or at any distance
    /// in the garage, the factor is 3 / d^0.78; within 10 units it is 8 / (d + 1.7)^0.78 − 0.67.
    /// Examples: d = 0.8 gives about 3.25 on the road and 3.57 in the garage; d = 10 gives 0.505,
    /// and just past 10 the far formula gives about 0.50, so the two nearly meet; d = 1000 gives
    /// about 0.014.
    /// </summary>
    private float CheckDistance() {
        float multiplier                                        = 1;

        Vector3 delta                                           = transform.position - mMainCameraTransform.position;
        float distance                                          = Mathf.Clamp(delta.magnitude, 0.8f, 1000);
        if (distance > 10 || mIsGarageScene) {
            multiplier                                          = 3 / Mathf.Pow(distance, 0.78f);
        }
        else {
            multiplier                                          = 8 / Mathf.Pow((distance + 1.7f), 0.78f) - 0.67f;
        }
        
        return multiplier;
    }
}
