using UnityEngine;

/// <summary>
/// A round rev counter: its needle sprite fills as far as the player's engine turns (of maxValue), the marks of
/// the rev limit and the red line sit where the gauge's scale puts them; the speed and the gear show beside it.
/// </summary>
public class RPMMeterCircular : MonoBehaviour
{
	public UISprite RPMSprite;
	public UISprite LimitSprite;
	public UISprite RedlineSprite;
	public UILabel SpeedLabel;
	public UILabel GearLabel;
	public float maxValue = 10000f;

	private void Update()
	{
		PlayerVehicleController vehicle = VehicleManager.PlayerVehicleInterface;

		RPMSprite.fillAmount = vehicle.GetRPM() / maxValue;
		SpeedLabel.text = Mathf.RoundToInt(vehicle.GetSpeed()).ToString();
		GearLabel.text = vehicle.GetGearStr();
	}

	/// <summary>The gauge's scale ends at aValue.</summary>
	public void SetRMPLimitNumber(float aValue, float aMin, float aMax, float aFillAtMin, float aFillAtMax)
	{
		maxValue = aValue;
	}

	public void SetRMPLimit(float aValue, float aMin, float aMax, float aFillAtMin, float aFillAtMax)
	{
		LimitSprite.fillAmount = Fill(aValue, aMin, aMax, aFillAtMin, aFillAtMax);
	}

	public void SetRedline(float aValue, float aMin, float aMax, float aFillAtMin, float aFillAtMax)
	{
		RedlineSprite.fillAmount = Fill(aValue, aMin, aMax, aFillAtMin, aFillAtMax);
	}

	private static float Fill(float aValue, float aMin, float aMax, float aFillAtMin, float aFillAtMax)
	{
		return Mathf.Lerp(aFillAtMin, aFillAtMax, Mathf.InverseLerp(aMin, aMax, aValue));
	}
}
