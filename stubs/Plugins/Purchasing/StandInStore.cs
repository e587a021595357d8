// Stand-in for the app store behind Unity IAP: every purchase is unpaid unless a test's own call to
// SetPaidForTest allowed one paid purchase of that product; the receipts it issues are the only ones the
// game's stand-in server (Amazon/GameServerStandIn.cs) accepts.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        internal const string StoreName = "StandInStore";
        internal const string Price = "$0.99";
        internal const string Currency = "USD";

        static readonly Dictionary<string, int> paidForTest = new Dictionary<string, int>();
        static readonly Dictionary<string, IssuedReceipt> issued = new Dictionary<string, IssuedReceipt>();
        static int transactions;

        // Test only: the next purchase of this product (definition id) is paid. Each call allows one purchase.
        public static void SetPaidForTest(string productId)
        {
            int count;
            paidForTest.TryGetValue(productId, out count);
            paidForTest[productId] = count + 1;
        }

        // Test only: forget the paid purchases allowed and the receipts issued.
        public static void ResetForTest()
        {
            paidForTest.Clear();
            issued.Clear();
        }

        internal static bool TakePaid(string productId)
        {
            int count;
            if (productId == null || !paidForTest.TryGetValue(productId, out count) || count <= 0)
            {
                return false;
            }
            if (count == 1)
            {
                paidForTest.Remove(productId);
            }
            else
            {
                paidForTest[productId] = count - 1;
            }
            return true;
        }

        internal static void Issue(Product product)
        {
            transactions++;
            string transactionId = StoreName + "." + transactions + "." + Guid.NewGuid().ToString("N");
            string payload = "stand-in-receipt:" + product.definition.id + ":" + Guid.NewGuid().ToString("N");
            IssuedReceipt record = new IssuedReceipt();
            record.productId = product.definition.id;
            record.payload = payload;
            record.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            issued[transactionId] = record;

            Dictionary<string, string> receipt = new Dictionary<string, string>();
            receipt["Store"] = StoreName;
            receipt["TransactionID"] = transactionId;
            receipt["Payload"] = payload;
            product.transactionID = transactionId;
            product.receipt = JsonSerializer.Serialize(receipt);
        }

        // The server's check: the receipt must be one this store issued and not yet redeemed.
        internal static bool Redeem(string transactionId, string payload, out string productId, out long purchaseTime)
        {
            productId = null;
            purchaseTime = 0;
            IssuedReceipt record;
            if (transactionId == null || !issued.TryGetValue(transactionId, out record) || record.redeemed || record.payload != payload)
            {
                return false;
            }
            record.redeemed = true;
            productId = record.productId;
            purchaseTime = record.purchaseTime;
            return true;
        }

        class IssuedReceipt
        {
            public string productId;
            public string payload;
            public long purchaseTime;
            public bool redeemed;
        }
    }
}
