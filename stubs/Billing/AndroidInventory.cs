// Stand-in for Stan's Assets Android Native's AndroidInventory (the Google Play purchases the player owns).
using System.Collections.Generic;

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU)
	{
		return purchases.Exists(p => p.SKU == SKU && p.state == GooglePurchaseState.PURCHASED);
	}
}
