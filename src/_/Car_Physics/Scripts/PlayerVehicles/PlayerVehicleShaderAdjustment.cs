using UnityEngine;

/// <summary>
/// Sets the vehicle's shaders for the view: from the driver's seat, from outside, or in the garage.
/// </summary>
public class PlayerVehicleShaderAdjustment : MonoBehaviour
{
	public Material[] Materials;
	public float InterriorReflection = 0.2f;
	public float ExterriorReflection = 1f;
	public float GarageReflection = 0.6f;

	public void AdjustInterriorShaders()
	{
		SetReflection(InterriorReflection);
	}

	public void AdjustExterriorShaders()
	{
		SetReflection(ExterriorReflection);
	}

	public void AdjustGarageShaders()
	{
		SetReflection(GarageReflection);
	}

	private void SetReflection(float value)
	{
		if (Materials == null)
		{
			return;
		}
		foreach (Material m in Materials)
		{
			m.SetFloat("_Reflection", value);
		}
	}
}
