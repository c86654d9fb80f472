// Stand-in for the store billing plugin (no billing service): answers unpaid; only the host completes or fails a purchase.
using UnityEngine;

public static class PurchaseManager
{
	public delegate void PurchaseEvent(Purchase purchase);
	public delegate void ProductListEvent();

	public static event PurchaseEvent OnProductPurchaseSuccess;
	public static event PurchaseEvent OnProductPurchaseFailed;
	public static event ProductListEvent OnProductListUpdated;

	public static void Init(string[] productIds, bool encrypt)
	{
		EngineHost.Print("Store: Init " + string.Join(", ", productIds));
	}

	public static bool CanPurchase()
	{
		EngineHost.Print("Store: CanPurchase false");
		return false;
	}

	public static bool PurchaseProduct(string productId)
	{
		EngineHost.Print("Store: PurchaseProduct " + productId + " false");
		return false;
	}

	// Host only: the billing service reports the purchase of this product done.
	public static void CompletePurchase(string productId)
	{
		EngineHost.Print("Store: purchase completed " + productId);
		if (OnProductPurchaseSuccess != null)
		{
			OnProductPurchaseSuccess(new Purchase(productId));
		}
	}

	// Host only: the billing service reports the purchase of this product failed.
	public static void FailPurchase(string productId)
	{
		EngineHost.Print("Store: purchase failed " + productId);
		if (OnProductPurchaseFailed != null)
		{
			OnProductPurchaseFailed(new Purchase(productId));
		}
	}
}
