/// <summary>
/// The daily bonus popup.
/// </summary>
public class DailyBonusController : MenuPopup
{
}
