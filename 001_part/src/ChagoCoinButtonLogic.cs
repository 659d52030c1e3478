/*
 * Opens the shop panel with its coin content and the event popup, then reloads the goods stock.
 */
using UnityEngine;

public class ChagoCoinButtonLogic : MonoBehaviour
{
	public GameObject objectShopPanel;
	public GameObject objectCoinContent;
	public GameObject objectEventPopup;
	
	void OnClick ()
	{
		objectEventPopup.SetActive(true);
		objectShopPanel.SetActive(true);
		objectCoinContent.SetActive(true);

		MandalgoHash.LoadGoodsStock();
	}
}
