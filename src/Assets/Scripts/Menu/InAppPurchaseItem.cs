using UnityEngine;

/// <summary>
/// One product of the store: shows its title and price once the store's inventory has loaded; its button buys it.
/// </summary>
public class InAppPurchaseItem : MonoBehaviour
{
	public string ProductId;
	public UILabel TitleLabel;
	public UILabel PriceLabel;

	void Start()
	{
		DRAVATROPurchaseManager.Instance.OnInventoryLoadedEvent += OnInventoryLoaded;
		OnInventoryLoaded(DRAVATROPurchaseManager.Instance.InventoryLoaded);
	}

	void OnDestroy()
	{
		DRAVATROPurchaseManager.Instance.OnInventoryLoadedEvent -= OnInventoryLoaded;
	}

	void OnInventoryLoaded(bool aLoaded)
	{
		var details = DRAVATROPurchaseManager.Instance.GetProductDetails(ProductId);
		TitleLabel.text = details.title;
		PriceLabel.text = details.price;
	}

	/// <summary>
	/// Function to call when the item's buy button is clicked
	/// </summary>
	public void OnBuyButtonClicked()
	{
		DRAVATROPurchaseManager.Instance.BuyItem(ProductId);
	}
}
