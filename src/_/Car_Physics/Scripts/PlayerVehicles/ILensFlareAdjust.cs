/// <summary>
/// A light whose flares EnvManager brightens or dims each frame by the camera's distance.
/// </summary>
public interface ILensFlareAdjust
{
	void AdjustBrightness();
}
