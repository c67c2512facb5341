using UnityEngine;

/// <summary>The race's figures on the gauges: the time left, the distance driven (metres), the score and its multiplier.</summary>
public class UIRaceInfo : MonoBehaviour
{
	public UILabel TimeLabel;
	public UILabel DistanceLabel;
	public UILabel ScoreLabel;
	public ScoreMultipliedHandler ScoreMultiplier;

	private void Start()
	{
		DRAVATROSingleManager<GameManager>.Instance.OnScoreMultiplied += ScoreMultiplier.SetMultiplier;
	}

	private void Update()
	{
		GameManager game = DRAVATROSingleManager<GameManager>.Instance;
		TimeLabel.text = Mathf.CeilToInt(game.RemainingRaceTime).ToString();
		DistanceLabel.text = VehicleManager.PlayerVehicleInterface.GetDistanceMeters() + " M";
		ScoreLabel.text = game.Score.ToString();
	}
}
