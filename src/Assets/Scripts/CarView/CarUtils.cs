/*
 * Builds stripped-down copies of vehicle objects that look like cars but are not driven by
 * physics: a ghost car, a replay car and a resource-loaded vehicle. Each method clones or loads
 * the object, removes named children with DestroyImmediate and driving, sound, camera and
 * recording components with Destroy, makes the Rigidbody kinematic and moves the hierarchy to the
 * named layer. Ghost and replay cars then get a CarPlayer and a GhostVehicleController.
 */
using UnityEngine;
using Recording;

public class CarUtils : DRAVATROSingleManager<CarUtils>
{
    /// <summary>
    /// The source needs Collider, Positions, COM, Audio, Blob Shadow Projector and WheelColliders
    /// children, a child named like itself holding Flares, and a Rigidbody. These lookups are not
    /// null-checked, while Exhaust out and SkidAudio are optional.
    /// </summary>
    public GameObject CreateGhostCar(GameObject original, string layerName = "Default")
    {
        GameObject go = (GameObject)Instantiate( original, original.transform.position, original.transform.rotation );

        Transform trsf = go.transform.Find( "Collider" );
        // DestroyImmediate removes the object at once, so the later Find and
        // GetComponentsInChildren calls no longer see it.
        DestroyImmediate( trsf.gameObject );

        trsf = go.transform.Find( "Positions" );
        DestroyImmediate( trsf.gameObject );

        trsf = go.transform.Find( "COM" );
        DestroyImmediate( trsf.gameObject );

        trsf = go.transform.Find( "Exhaust out" );
        if ( trsf != null )
        {
            DestroyImmediate( trsf.gameObject );
        }

        trsf = go.transform.Find( "SkidAudio" );
        if ( trsf != null )
        {
            DestroyImmediate( trsf.gameObject );
        }

        trsf = go.transform.Find( "Audio" );
        DestroyImmediate( trsf.gameObject );

        trsf = go.transform.Find( "Blob Shadow Projector" );
        DestroyImmediate( trsf.gameObject );

        // The body mesh is found under a child carrying exactly the source object's name.
        var mshTrsf = go.transform.Find( original.name );
        var flareTrsf = mshTrsf.transform.Find( "Flares" );
        DestroyImmediate( flareTrsf.gameObject );

        var wheelCollidersTrsf = go.transform.Find( "WheelColliders" );
        ParticleRenderer[] particles = wheelCollidersTrsf.gameObject.GetComponentsInChildren<ParticleRenderer>();
        foreach ( ParticleRenderer p in particles )
        {
            DestroyImmediate( p.gameObject );
        }

        // Every remaining collider that is not a WheelCollider has its whole game object deleted,
        // so only wheel colliders stay.
        Collider[] colliders = go.GetComponentsInChildren<Collider>();
        foreach ( Collider c in colliders )
        {
            if ( !( c is WheelCollider ) )
            {
                DestroyImmediate( c.gameObject );
            }
        }

        CarWheelController cwc = go.GetComponent<CarWheelController>();
        if ( cwc != null )
        {
            // Destroy is deferred to the end of the frame, so these components still exist for the
            // rest of the current frame.
            Destroy( cwc );
        }

        CarCameraSettings cameraSettings = go.GetComponent<CarCameraSettings>();
        if ( cameraSettings != null )
        {
            Destroy( cameraSettings );
        }

        CarSoundController csc = go.GetComponent<CarSoundController>();
        if ( csc != null )
        {
            Destroy( csc );
        }

        CarAntiRollBar car = go.GetComponent<CarAntiRollBar>();
        if ( car != null )
        {
            Destroy( car );
        }

        CarRecorder cr = go.GetComponent<CarRecorder>();
        if ( cr != null )
        {
            Destroy( cr );
        }

        CarController cc = go.GetComponent<CarController>();
        if ( cc != null )
        {
            cc.SetInterriorEnabled( false );
            cc.SetExterriorEnabled( true );
        }

        // Kinematic keeps physics from moving the copy while other code positions it.
        go.GetComponent<Rigidbody>().isKinematic = true;

        // LayerMask.NameToLayer returns -1 when no layer has that name.
        int autoValTersLayer = LayerMask.NameToLayer( layerName );
        DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively( go, autoValTersLayer );

        go.name = original.name + "_Ghost";

        go.AddComponent<CarPlayer>();

        GhostVehicleController gvc = go.AddComponent<GhostVehicleController>();
        gvc.mGhostColor = new Color32( 90, 255, 255, 47 );

        // If the material is found, every material slot of every renderer is replaced with it,
        // keeping each array's length so all submeshes use it; otherwise the original materials
        // stay.
        Material m = Resources.Load( "GhostCarMaterial", typeof( Material ) ) as Material;
        if ( m != null )
        {
            Renderer[] rendererComponents = go.GetComponentsInChildren<Renderer>();
            foreach ( Renderer component in rendererComponents )
            {
                var materialsArray = component.materials;
                int i, matCount = materialsArray.Length;
                Material[] newMatArray = new Material[matCount];
                for ( i = 0; i < matCount; ++i )
                {
                    newMatArray[i] = m;
                }
                component.materials = newMatArray;
            }
        }

        return go;
    }

    /// <summary>
    /// Unlike the ghost, missing children are tolerated, and collider objects and the flare objects
    /// themselves are kept.
    /// </summary>
    public GameObject CreateReplayCar( GameObject original, string layerName = "Default" )
    {
        GameObject go = (GameObject)Instantiate( original, original.transform.position, original.transform.rotation );

        Transform trsf = go.transform.Find( "Positions" );
        DestroyImmadiateSafe( trsf );

        trsf = go.transform.Find( "COM" );
        DestroyImmadiateSafe( trsf );

        trsf = go.transform.Find( "Exhaust out" );
        DestroyImmadiateSafe( trsf );

        trsf = go.transform.Find( "SkidAudio" );
        DestroyImmadiateSafe( trsf );

        trsf = go.transform.Find( "Audio" );  // This contains the engine sound
        DestroyImmadiateSafe( trsf );

        var wheelCollidersTrsf = go.transform.Find( "WheelColliders" );

        CarCameraSettings cameraSettings = go.GetComponent<CarCameraSettings>();
        if ( cameraSettings != null )
        {
            Destroy( cameraSettings );
        }

        CarSoundController csc = go.GetComponent<CarSoundController>();
        if ( csc != null )
        {
            Destroy( csc );
        }

        CarAntiRollBar car = go.GetComponent<CarAntiRollBar>();
        if ( car != null )
        {
            Destroy( car );
        }

        CarRecorder cr = go.GetComponent<CarRecorder>();
        if ( cr != null )
        {
            Destroy( cr );
        }

        RtmPlayerSync ps = go.GetComponent<RtmPlayerSync>();
        if ( ps != null )
        {
            Destroy( ps );
        }

        RtmPlayerSync ml1 = go.GetComponent<RtmPlayerSync>();
        if ( ml1 != null )
        {
            Destroy( ml1 );
        }

        CarController cc = go.GetComponent<CarController>();
        if ( cc != null )
        {
            cc.SetInterriorEnabled( false );
            cc.SetExterriorEnabled( true );
        }

        go.GetComponent<Rigidbody>().isKinematic = true;

        int autoValTersLayer = LayerMask.NameToLayer( layerName );
        DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively( go, autoValTersLayer );

        var mshTrsf = go.transform.Find( original.name );
        if ( mshTrsf != null )
        {
            var flareTrsf = mshTrsf.transform.Find( "Flares" );
            if ( flareTrsf != null )
            {
                // Flares are moved to their own layer after the whole car's layer was set, then
                // their mesh-renderer objects are deleted.
                DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively( flareTrsf.gameObject, LayerMask.NameToLayer( "VehicleFlareCollider" ) );

                var renderers = flareTrsf.gameObject.GetComponentsInChildren<MeshRenderer>();
                foreach ( var renderer in renderers )
                {
                    DestroyImmadiateSafe( renderer.gameObject );
                }
            }
        }
        go.name = original.name + "_Replay";

        go.AddComponent<CarPlayer>();

        GhostVehicleController gvc = go.AddComponent<GhostVehicleController>();
        // The type is set before Init so Init runs with the replay mode.
        gvc.NonPhysicalVehicleType = GhostVehicleController.ENonPhysicalVehicleType.REPLAY;
        gvc.Init();
        return go;
    }

    /// <summary>
    /// The two overloads destroy at once and do nothing for null.
    /// </summary>
    private void DestroyImmadiateSafe( Transform trsf )
    {
        if ( trsf != null )
        {
            DestroyImmediate( trsf.gameObject );
        }
    }

    private void DestroyImmadiateSafe( GameObject go )
    {
        if ( go != null )
        {
            DestroyImmediate( go );
        }
    }

    public void LoadNullVehicle( string aResourceName, out GameObject vehicle, Vector3 position, Vector3 rotation, string layerName="default" )
    {
        // LoadItem supplies the vehicle object; it must have a Rigidbody for the kinematic step
        // below.
        DRAVATROSingletone<DRAVATROUtils>.Instance.LoadItem( aResourceName, out vehicle, position, rotation );
        RemoveComponents( ref vehicle );

        // Those will be controlled by some other way
        vehicle.GetComponent<Rigidbody>().isKinematic = true;

        int autoValTersLayer = LayerMask.NameToLayer( layerName );
        DRAVATROSingletone<DRAVATROUtils>.Instance.SetLayerRecursively( vehicle, autoValTersLayer );
    }

    private void RemoveComponents( ref GameObject vehicle )
    {
        // Requires Audio, SkidAudio and WheelColliders children with Wheel_FL, Wheel_RL, Wheel_RR
        // and Wheel_FR, since none of these lookups are null-checked.
        CarWheelController cwc = vehicle.GetComponent<CarWheelController>();
        if ( cwc != null )
        {
            Destroy( cwc );
        }

        CarWheelController cwc2 = vehicle.GetComponent<CarWheelController>();
        if ( cwc2 != null )
        {
            Destroy( cwc2 );
        }

        CarCameraSettings cameraSettings = vehicle.GetComponent<CarCameraSettings>();
        if ( cameraSettings != null )
        {
            Destroy( cameraSettings );
        }

        CarSoundController csc = vehicle.GetComponent<CarSoundController>();
        if ( csc != null )
        {
            Destroy( csc );
        }

        CarAntiRollBar car = vehicle.GetComponent<CarAntiRollBar>();
        if ( car != null )
        {
            Destroy( car );
        }

        Transform trsf = vehicle.transform.Find( "Audio" );  // This contains the engine sound
        DestroyImmediate( trsf.gameObject );

        trsf = vehicle.transform.Find( "SkidAudio" );  // Slipping sounds
        DestroyImmediate( trsf.gameObject );

        var wheelCollidersTrsf = vehicle.transform.Find( "WheelColliders" );

        // For each wheel, only the CarWheel and WheelSkidmarks components are removed; the wheel
        // objects stay.
        var FLtrsf = wheelCollidersTrsf.Find( "Wheel_FL" );
        CarWheel flWh = FLtrsf.gameObject.GetComponent<CarWheel>();
        WheelSkidmarks flSkd = FLtrsf.gameObject.GetComponent<WheelSkidmarks>();
        Destroy( flWh );
        Destroy( flSkd );

        var RLtrsf = wheelCollidersTrsf.Find( "Wheel_RL" );
        CarWheel rlWh = RLtrsf.gameObject.GetComponent<CarWheel>();
        WheelSkidmarks rlSkd = RLtrsf.gameObject.GetComponent<WheelSkidmarks>();
        Destroy( rlWh );
        Destroy( rlSkd );

        var RRtrsf = wheelCollidersTrsf.Find( "Wheel_RR" );
        CarWheel rrWh = RRtrsf.gameObject.GetComponent<CarWheel>();
        WheelSkidmarks rrSkd = RRtrsf.gameObject.GetComponent<WheelSkidmarks>();
        Destroy( rrWh );
        Destroy( rrSkd );

        var FRtrsf = wheelCollidersTrsf.Find( "Wheel_FR" );
        CarWheel frWh = FRtrsf.gameObject.GetComponent<CarWheel>();
        WheelSkidmarks frSkd = FRtrsf.gameObject.GetComponent<WheelSkidmarks>();
        Destroy( frWh );
        Destroy( frSkd );
    }
}   
