// Stand-in for Unity IAP (UnityEngine.Purchasing): the purchasing module, the configuration
// builder, store ids and the product catalog. A plain stand-in written from the game's calls.
// The catalog is the game's own data: Resources/IAPProductCatalog.json, read as
// {"products":[{"id":"No_Ads","type":"NonConsumable","storeIDs":[{"store":"AppleAppStore","id":"..."}]}]}
// (type is a ProductType name; storeIDs may be empty or left out). Without that file the catalog
// is empty and the store fails to initialise (no products).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule instance;

        public FakeStoreUIMode useFakeStoreUIMode = FakeStoreUIMode.Default;

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
            {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    /// <summary>
    /// A product's id in each store, keyed by store name.
    /// </summary>
    public class IDs
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }
    }

    /// <summary>
    /// Collects the products the store is to set up.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        /// <summary>
        /// Adds a product; with store ids, the first one is its store-specific id, otherwise the
        /// product id is.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeSpecificId = id;
            if (storeIDs != null)
            {
                foreach (string storeId in storeIDs.byStore.Values)
                {
                    storeSpecificId = storeId;
                    break;
                }
            }
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }
    }

    public class StoreID
    {
        public string store;
        public string id;

        public StoreID(string store, string id)
        {
            this.store = store;
            this.id = id;
        }
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs = new List<StoreID>();
    }

    public class ProductCatalog
    {
        public List<ProductCatalogItem> allProducts = new List<ProductCatalogItem>();

        /// <summary>
        /// Reads Resources/IAPProductCatalog.json (format at the top of this file); an empty
        /// catalog if it is missing.
        /// </summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            ProductCatalog catalog = new ProductCatalog();
            TextAsset asset = Resources.Load<TextAsset>("IAPProductCatalog");
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                Debug.Log("ProductCatalog: no IAPProductCatalog in Resources, empty catalog");
                return catalog;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                JsonElement products;
                if (!doc.RootElement.TryGetProperty("products", out products))
                {
                    return catalog;
                }
                foreach (JsonElement p in products.EnumerateArray())
                {
                    ProductCatalogItem item = new ProductCatalogItem();
                    item.id = p.GetProperty("id").GetString();
                    JsonElement type;
                    if (p.TryGetProperty("type", out type))
                    {
                        item.type = (ProductType)Enum.Parse(typeof(ProductType), type.GetString());
                    }
                    JsonElement storeIDs;
                    if (p.TryGetProperty("storeIDs", out storeIDs))
                    {
                        foreach (JsonElement s in storeIDs.EnumerateArray())
                        {
                            item.allStoreIDs.Add(new StoreID(s.GetProperty("store").GetString(), s.GetProperty("id").GetString()));
                        }
                    }
                    catalog.allProducts.Add(item);
                }
            }
            return catalog;
        }
    }
}
