/*
 * Buys one shield for 300 coins on click.
 */
using UnityEngine;

public class ChagoShieldBuyButtonLogic : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        // With fewer than 300 coins it sends OnClick to the object named CoinButton, if one is
        // found, and buys nothing.
        if (AppGlobal.self.MyCoin < 300)
        {
            GameObject objectCoinButton = GameObject.Find("CoinButton");

            if (objectCoinButton)
            {
                objectCoinButton.SendMessage("OnClick");
            }

            return;
        }

        ++AppGlobal.self.MyShield;

        AppGlobal.self.MyCoin -= 300;

        // The purchase is logged to both analytics services only after the balance has changed.
        FlurryManager.self.LogEventByPurchaseShield();
        GoogleAnalytics.self.LogEventByPurchaseShield();
    }
}
