using UnityEngine;

/// <summary>
/// The car's own camera settings; ghost and replay cars drop it.
/// </summary>
public class CarCameraSettings : MonoBehaviour
{
}
