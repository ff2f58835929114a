// Stand-in for Unity IAP's ConfigurationBuilder: collects the products to offer.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		public List<ProductDefinition> products = new List<ProductDefinition>();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs, PayoutDefinition[] payouts)
		{
			products.Add(new ProductDefinition(id, type, storeIDs, payouts));
			return this;
		}
	}
}
