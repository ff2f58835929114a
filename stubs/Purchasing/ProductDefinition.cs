// Stand-in for Unity IAP's ProductDefinition: a product as the builder holds it.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id;
		public ProductType type;
		public IDs storeIDs;
		public PayoutDefinition[] payouts;

		public ProductDefinition(string id, ProductType type, IDs storeIDs, PayoutDefinition[] payouts)
		{
			this.id = id;
			this.type = type;
			this.storeIDs = storeIDs;
			this.payouts = payouts;
		}
	}
}
