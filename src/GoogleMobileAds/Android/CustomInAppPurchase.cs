/*
 * Wraps an Android Java purchase object behind ICustomInAppPurchase and forwards the product id
 * lookup and resolution recording to its Java methods.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The resolution is passed to Java as its integer enum value.
            purchase.Call("recordResolution", new object[] { (int)resolution });
        }
    }
}
