using System.Collections.Generic;
using JSONObject = System.Collections.Generic.Dictionary<string, object>;


namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A simple static helper class for configuring IAP.
    /// </summary>
    public static class IAPConfigurationHelper
    {
        /// <summary>
        /// Populate a ConfigurationBuilder with products defined in the product catalog.
        /// </summary>
        /// <param name="builder">The configuration builder to populate with products.</param>
        /// <param name="catalog">The product data to load into it.</param>
        public static void PopulateConfigurationBuilder(
            ref ConfigurationBuilder builder,
            ProductCatalog catalog)
        {
            // Only products the catalog lists as valid reach the builder.
            foreach (var item in catalog.allValidProducts)
            {
                IDs ids = null;
                // Items with no store IDs pass null, so the builder uses item.id for every store.
                if (item.allStoreIDs.Count > 0)
                {
                    ids = new IDs();
                    foreach (var storeID in item.allStoreIDs)
                    {
                        // Each entry maps one store-specific id to the single store it belongs to.
                        ids.Add(storeID.id, new string[] { storeID.store });
                    }
                }
                
                // Use a temporary list for the ProductDefinition payouts instead of directly using
                // item.Payouts because the return type of item.Payouts (PayoutDefinition[]) is not
                // immutable (array items can be replaced, added, or removed)
                List<PayoutDefinition> payouts = new List<PayoutDefinition>();

                foreach (var payout in item.Payouts)
                {
                    payouts.Add(new PayoutDefinition(payout.typeString, payout.subtype, payout.quantity, payout.data));
                }

                // An item with no payouts gets an empty array, not null.
                builder.AddProduct(item.id, item.type, ids, payouts.ToArray());
            }
        }
    }
}
