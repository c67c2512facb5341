/// <summary>
/// The settings menu.
/// </summary>
public interface ISettingsMenuManager
{
}
