/// <summary>
/// What the purchase manager credits when a store item is bought.
/// </summary>
public interface IPlayerPurchaseData
{
	void AddConsumable(string productId, int amount);
	void PurchaseNonConsumable(string productId);
}
