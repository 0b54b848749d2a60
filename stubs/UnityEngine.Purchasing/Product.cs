// Stand-in for Unity IAP: products, their definitions and store metadata
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// ProductType lacks Subscription here, and products keep only an id, a price string and
    /// availability, far less than Unity IAP's products.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> list = new List<Product>();

        internal void Add(Product product)
        {
            list.Add(product);
        }

        public Product WithID(string id)
        {
            foreach (Product p in list)
            {
                if (p.definition.id == id)
                {
                    return p;
                }
            }
            return null;
        }
    }
}
