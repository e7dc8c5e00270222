// Stand-in for Unity IAP's Product, ProductDefinition, ProductMetadata, ProductCollection and ProductType.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
    /// <summary>
    /// Unity IAP also has NonConsumable and Subscription.
    /// </summary>
    public enum ProductType { Consumable }

    public class ProductDefinition {
        public string id { get; private set; }

        internal ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata {
        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        internal ProductMetadata(decimal price, string currency, string priceString) {
            localizedPrice = price;
            isoCurrencyCode = currency;
            localizedPriceString = priceString;
        }
    }

    public class Product {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true in this stub, while Unity IAP reports what the store says for each product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }

        internal Product(ProductDefinition definition, ProductMetadata metadata) {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection {
        readonly List<Product> list;

        internal ProductCollection(List<Product> list) { this.list = list; }

        public Product[] all { get { return list.ToArray(); } }

        // Unknown ids give null, as the store does.
        public Product WithID(string id) {
            return list.Find(p => p.definition.id == id);
        }

        // The stand-in store uses the product id as the store-specific id.
        public Product WithStoreSpecificID(string id) {
            return list.Find(p => p.definition.id == id);
        }
    }
}
