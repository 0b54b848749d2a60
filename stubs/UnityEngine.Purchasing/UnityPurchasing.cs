// Stand-in for Unity IAP: Initialize and the store controller; every answer comes on a later frame
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Answers arrive on a later frame. A purchase fails as PurchasingUnavailable unless
    /// PayNextPurchase came first, and prices come only from SetPrice. ProcessPurchase's result is
    /// ignored, though Unity IAP keeps Pending purchases open.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<ProductDefinition> definitions = new List<ProductDefinition>(builder.Products);
            BillingStandIn.Later(() =>
            {
                if (definitions.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                StoreController controller = new StoreController(listener);
                foreach (ProductDefinition d in definitions)
                {
                    controller.products.Add(new Product(d, new ProductMetadata(BillingStandIn.PriceOf(d.id)), true));
                }
                listener.OnInitialized(controller, controller);
            });
        }
    }

    sealed class StoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        internal StoreController(IStoreListener listener)
        {
            this.listener = listener;
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product)
            {
                BillingStandIn.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (BillingStandIn.TakePayment())
            {
                BillingStandIn.Later(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
            }
            else
            {
                BillingStandIn.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable));
            }
        }
    }
}
