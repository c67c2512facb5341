/// <summary>
/// The starter kit offer popup: its buy button buys the starter kit from the store.
/// </summary>
public class InAppPurchaseComboMenu : MenuPopup
{
	public void OnBuyButtonClicked()
	{
		PlayButtonSound();
		DRAVATROPurchaseManager.Instance.BuyItem(DRAVATROPurchaseManager._starterKit);
	}
}
