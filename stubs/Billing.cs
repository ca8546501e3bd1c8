// Stand-in for the Ultimate Mobile billing service: it always answers unpaid. Connecting succeeds,
// the products are those the host registers (as the plug-in's settings would hold them), a purchase
// finishes without success, and a product counts as owned only when a test's own call marks it so.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
    public string id { get; set; }
    public string LocalizedPrice { get; set; }
}

public class UM_BaseResult
{
    public bool isSuccess;
}

public class UM_BillingConnectionResult : UM_BaseResult { }

public class UM_PurchaseResult : UM_BaseResult
{
    public UM_InAppProduct product;
}

public interface UM_InAppClient
{
    event Action<UM_PurchaseResult> OnPurchaseFinished;
    event Action<UM_BaseResult> OnRestoreFinished;
    event Action<UM_BillingConnectionResult> OnServiceConnected;
    void Connect();
    void Purchase(string productId);
    void RestorePurchases();
    bool IsProductPurchased(string productId);
}

public static class UM_InAppPurchaseManager
{
    class UnpaidClient : UM_InAppClient
    {
        public readonly HashSet<string> owned = new HashSet<string>();

        public event Action<UM_PurchaseResult> OnPurchaseFinished;
        public event Action<UM_BaseResult> OnRestoreFinished;
        public event Action<UM_BillingConnectionResult> OnServiceConnected;

        public void Connect()
        {
            if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
        }

        public void Purchase(string productId)
        {
            UM_InAppProduct product = InAppProducts.Find(p => p.id == productId) ?? new UM_InAppProduct { id = productId };
            if (OnPurchaseFinished != null) OnPurchaseFinished(new UM_PurchaseResult { isSuccess = false, product = product });
        }

        public void RestorePurchases()
        {
            if (OnRestoreFinished != null) OnRestoreFinished(new UM_BaseResult { isSuccess = true });
        }

        public bool IsProductPurchased(string productId) { return owned.Contains(productId); }
    }

    static UnpaidClient client = new UnpaidClient();

    public static UM_InAppClient Client { get { return client; } }

    public static List<UM_InAppProduct> InAppProducts { get; } = new List<UM_InAppProduct>();

    /// <summary>For a test's own use only: the store reports this product as owned.</summary>
    public static void MarkOwnedForTest(string productId) { client.owned.Add(productId); }

    internal static void Reset()
    {
        client = new UnpaidClient();
        InAppProducts.Clear();
    }
}
