using UnityEngine;

/// <summary>
/// A wheel's skid marks component; the marks themselves come from SkidmarkManager through CarWheel.
/// </summary>
public class WheelSkidmarks : MonoBehaviour
{
}
