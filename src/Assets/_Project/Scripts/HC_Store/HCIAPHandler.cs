/*
 * Handles store purchase results. A failure logs analytics and shows a failure popup. A success
 * maps the SKU to a shop pack, grants that pack, saves user data online and shows a success popup.
 */
using UnityEngine;

public class PurchaseHandler
{
	PurchaseController purchaseController;

	public PurchaseHandler(PurchaseController controller)
	{
		purchaseController = controller;
	}

	public void PurchaseFailed()
	{
		EventBuilder.Build(AdCategories.IS.GEMS_PURCHASE, AdActions.IS.VALIDATION_FAILED);
		MonoSingleton<PopUpManager>.Instance.LoadPopUp("Purchase Failed");
	}

	public void PurchaseSucceded(string SKU)
	{
		HCShopItemType Item = purchaseController.GetTypeForIAPSKUId(SKU);
		HCShopItemConfigData data = HCSystem.GetShopItemConfigById(Item);
		HCSystem.PurchaseItem(data);
		GameManager.Instance.amazonManager.userHandler.SaveUserDataOnline();
		MonoSingleton<PopUpManager>.Instance.LoadPopUp("Purchase Succeed Popup");
	}
}
