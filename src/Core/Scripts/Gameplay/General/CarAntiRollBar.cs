using UnityEngine;

/// <summary>
/// The car's anti-roll bar stiffness, set from the suspension setup (CarController.HandleAntiRollBarSetup).
/// </summary>
public class CarAntiRollBar : MonoBehaviour
{
	public float AntiRoll = 1000f;
}
