/*
 * Starts a store purchase when its input element is pressed and shows progress in costText. A
 * purchasing flag blocks repeated presses. PurchaseManager events clear the flag, but only for
 * this button's product id as given by IAPManager.GetIAP(product). Subscriptions are added in
 * OnEnable and removed in OnDisable, and enabling also resets the flag.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
public class IAPButton : MonoBehaviour 
{
	private bool purchasing = false;

	public IAPManager.IAP product = IAPManager.IAP.BAG_SMALL_COINS;


	public tk2dTextMesh costText;
	public tk2dTextMesh amountOfCurrencyToGive;

	/// <summary>
	/// Looked up on each access, not cached; RequireComponent keeps the component present.
	/// </summary>
	public InputElement inputElement
	{
		get { return GetComponent<InputElement>(); }
	}

	void OnEnable()
	{
		inputElement.inputAction += PressedBtn;
		purchasing = false;

		PurchaseManager.OnProductPurchaseSuccess += HandlePurchaseManagerOnProductPurchaseSuccess;
		PurchaseManager.OnProductPurchaseFailed += HandlePurchaseManagerOnProductPurchaseFailed;
		PurchaseManager.OnProductListUpdated += HandlePurchaseManagerOnProductListUpdated;

		UpdateState();
	}
	
	void OnDisable()
	{
		inputElement.inputAction -= PressedBtn;

		PurchaseManager.OnProductPurchaseSuccess -= HandlePurchaseManagerOnProductPurchaseSuccess;
		PurchaseManager.OnProductPurchaseFailed -= HandlePurchaseManagerOnProductPurchaseFailed;
		PurchaseManager.OnProductListUpdated -= HandlePurchaseManagerOnProductListUpdated;
	
	}
	
	private void PressedBtn(InputElement element, InputElement.InputAction action, IInput input)
	{ 
		if (action == InputElement.InputAction.NORMAL)
		{
			if (!purchasing)
			{

				Tracking.TrackThisWithString("IapButton", product.ToString());
				// The flag is set before the attempt and is cleared only by a success or failure
				// event for this product or by re-enabling. That holds even when the attempt shows
				// "Can't pay".
				purchasing = true;

				// PurchaseProduct is only called when CanPurchase returns true, because of
				// short-circuit evaluation.
				if (PurchaseManager.CanPurchase() && PurchaseManager.PurchaseProduct(IAPManager.GetIAP(product)))
				{
					costText.text = "Waiting...";
					costText.Commit();
				}
				else
				{
					costText.text = "Can't pay";
					costText.Commit();
				}

			}	
		}
	}

	private void UpdateState()
	{
	}


	private void HandlePurchaseManagerOnProductPurchaseSuccess(Purchase iapStringRef)
	{
		// Events for other product ids are ignored, so several buttons can listen at once.
		if (iapStringRef == IAPManager.GetIAP(product))
		{	
			
			Tracking.TrackThisWithString("PurchaseSuccessful", IAPManager.GetIAP(product));
			costText.text = "Bought!";
			costText.Commit();
			purchasing = false;
		}
	}
	
	private void HandlePurchaseManagerOnProductPurchaseFailed(Purchase iapStringRef)
	{
		// A failure clears the flag so the button accepts presses again; costText keeps its last
		// text.
		if (iapStringRef == IAPManager.GetIAP(product))
		{
			
			Tracking.TrackThisWithString("PurchaseFailed", IAPManager.GetIAP(product));
			purchasing = false;
			UpdateState();
		}
	}
	
	private void HandlePurchaseManagerOnProductListUpdated()
	{
		UpdateState();
	}
}
