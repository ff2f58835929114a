// Stand-in for Unity IAP's StoreID: a product's id in one store.
namespace UnityEngine.Purchasing
{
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
}
