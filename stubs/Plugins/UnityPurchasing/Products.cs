// Stand-in for Unity IAP (UnityEngine.Purchasing): products, their definitions, the product
// collection and the purchase event. A plain stand-in written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A product's ids and type. storeSpecificId is the store's id (the product id when the
    /// catalog names none).
    /// </summary>
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        /// <summary>
        /// Every product the store set up can be bought (and the purchase then fails unpaid).
        /// </summary>
        public bool availableToPurchase { get; private set; }

        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all;

        public ProductCollection(List<Product> products)
        {
            all = products;
        }

        /// <summary>
        /// The product with that id, or null.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
