using UnityEngine;

/// <summary>
/// Recommends the cash pack of the store that covers the missing cash (the biggest one when none does).
/// </summary>
public class InAppRecomender : DRAVATROSingleManager<InAppRecomender>
{
	public string GetPropertyPurchaseRecomend(int aMissingCash)
	{
		var product = GetCashProduct(aMissingCash);
		return DRAVATROSingleManager<LocalizedStringBuilder>.Instance.PropertyPurchaseRecommend(aMissingCash, product.title, product.price);
	}

	public string GetVehicleUpgradeRecommend(int aMissingCash)
	{
		var product = GetCashProduct(aMissingCash);
		return DRAVATROSingleManager<LocalizedStringBuilder>.Instance.VehicleUpgradeRecommend(aMissingCash, product.title, product.price);
	}

	public string GetVehiclePurchaseRecommend(int aMissingCash)
	{
		var product = GetCashProduct(aMissingCash);
		return DRAVATROSingleManager<LocalizedStringBuilder>.Instance.VehiclePurchaseRecommend(aMissingCash, product.title, product.price);
	}

	DRAVATROPurchaseManager.ProductDetails GetCashProduct(int aMissingCash)
	{
		string[] cashProducts = { DRAVATROPurchaseManager._25kItemProductId, DRAVATROPurchaseManager._75kItemProductId,
			DRAVATROPurchaseManager._250kItemProductId, DRAVATROPurchaseManager._750kItemProductId, DRAVATROPurchaseManager._2000kItemProductId };

		var product = new DRAVATROPurchaseManager.ProductDetails(true);
		foreach (string id in cashProducts)
		{
			var details = DRAVATROPurchaseManager.Instance.GetProductDetails(id);
			if (details.Valid)
			{
				product = details;
				if (details.Value >= aMissingCash)
				{
					break;
				}
			}
		}
		return product;
	}
}
