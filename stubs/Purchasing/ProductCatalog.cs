// Stand-in for Unity IAP's ProductCatalog: the products a game sells.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public class ProductCatalog
	{
		public List<ProductCatalogItem> allProducts = new List<ProductCatalogItem>();

		// A product without an id can't be sold, so it is left out.
		public IEnumerable<ProductCatalogItem> allValidProducts
		{
			get { return allProducts.Where(p => !string.IsNullOrWhiteSpace(p.id)); }
		}
	}
}
