// Stand-in for Unity IAP's IDs: store-specific product ids by store name.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class IDs
	{
		public Dictionary<string, string> idByStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				idByStore[store] = id;
		}
	}
}
