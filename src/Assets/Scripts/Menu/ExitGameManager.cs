using UnityEngine;

/// <summary>
/// The exit dialog of the main menu: exit quits the game, cancel closes the dialog.
/// </summary>
public class ExitGameManager : MenuPopup
{
	public void OnCancelButtonClicked()
	{
		OnCloseButtonClicked();
	}

	public void OnExitButtonClicked()
	{
		PlayButtonSound();
		HideWidget(mTransititionTime, 0, Application.Quit);
	}
}
