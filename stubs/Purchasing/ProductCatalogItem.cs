// Stand-in for Unity IAP's ProductCatalogItem: one product of the catalog.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCatalogItem
	{
		public string id;
		public ProductType type;
		public List<StoreID> allStoreIDs = new List<StoreID>();
		public PayoutDefinition[] Payouts = new PayoutDefinition[0];
	}
}
