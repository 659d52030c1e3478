/*
 * Opens the shop panel with its cash content and reloads the goods stock. The two entry points
 * differ only in whether the event popup is shown or hidden.
 */
using UnityEngine;

public class ChagoCashButtonLogic : MonoBehaviour
{
	public GameObject objectShopPanel;
	public GameObject objectCashContent;
	public GameObject objectEventPopup;

	public void OnClick ()
	{
		objectEventPopup.SetActive(true);
		objectShopPanel.SetActive(true);
		objectCashContent.SetActive(true);

		MandalgoHash.LoadGoodsStock();
	}
	
	/// <summary>
	/// Used from the event popup: it closes that popup instead of opening it.
	/// </summary>
	public void OnClickByEvent()
	{
		objectEventPopup.SetActive(false);
		objectShopPanel.SetActive(true);
		objectCashContent.SetActive(true);

		MandalgoHash.LoadGoodsStock();
	}
}
