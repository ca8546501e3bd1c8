/*
 * Handles in-app purchases for a single unlock product. Start subscribes the purchase, restore and
 * connection handlers, connects the client, writes each product's localized price into the shop
 * text named "<productId>PriceText", and then checks the unlock state. The unlock counts as owned
 * after a successful purchase, when the client reports it as purchased, or when the PlayerPrefs
 * key already exists. Unlocking stores that key and disables the shop's unlock button.
 */
using UnityEngine;
using UnityEngine.UI;

public class InApp : MonoBehaviour
{
    public static InApp Instance;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();

        foreach (UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts)
        {
            foreach (Text localizedPriceText in ShopMenu.Instance.priceTextArr)
            {
                // A price label is matched only by its GameObject name, so a label whose name does
                // not follow this pattern keeps its text.
                if (localizedPriceText.name == product.id + "PriceText")
                {
                    localizedPriceText.text = product.LocalizedPrice;
                }
            }
        }

        // Running the check at startup re-applies an earlier unlock from the saved PlayerPrefs key
        // even before any restore finishes.
        removeAdsOpenAllLevelControle();
    }

    public void buyProductButton(string productID)
    {
        UM_InAppPurchaseManager.Client.Purchase(productID);
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("Product " + result.product.id + " purchase Success");
            // Only the unlock product has a case here, so a successful purchase of any other id is
            // just logged.
            switch (result.product.id)
            {
                case "panscube_removeads_openalllevel":
                    removeAdsOpenAllLevelControle(true);
                    break;
	        }
        }
        else
        {
            Debug.Log("Product " + result.product.id + " purchase Failed");
        }
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("Connected");

        }
        else
        {
            Debug.Log("Failed to connect");
        }
    }
    /// <summary>
    /// Does the same as buyProductButton.
    /// </summary>
    public void productButton(string productID)
    {
        UM_InAppPurchaseManager.Client.Purchase(productID);
    }

    public void restoreButton()
    {
        UM_InAppPurchaseManager.Client.RestorePurchases();
    }

    void OnRestoreFinishedAction(UM_BaseResult result)
    {
        // The restore result is not inspected; the state is simply checked again against the
        // client and PlayerPrefs.
        removeAdsOpenAllLevelControle();
    }

    void removeAdsOpenAllLevelControle(bool isDone = false)
    {
        // isDone lets the purchase callback unlock straight away without asking the client again.
        if (isDone || UM_InAppPurchaseManager.Client.IsProductPurchased("panscube_removeads_openalllevel") || PlayerPrefs.HasKey("panscube_removeads_openalllevel"))
        {
            Debug.Log("panscube_removeads_openalllevel Already purchased");
            openAllLevel();
        }
        else
        {
            Debug.Log("panscube_removeads_openalllevel Not yet purchased");
        }
    }

    void openAllLevel()
    {
        // Only the key's existence is tested later with HasKey, so the stored value itself does
        // not matter.
        PlayerPrefs.SetString("panscube_removeads_openalllevel", "panscube_removeads_openalllevel");
        ShopMenu.Instance.removeadsOpenalllevelButton.interactable = false;
    }
}
