// Stand-in for Unity IAP's PayoutDefinition: what a product gives the buyer.
namespace UnityEngine.Purchasing
{
	public class PayoutDefinition
	{
		public string typeString;
		public string subtype;
		public double quantity;
		public string data;

		public PayoutDefinition(string typeString, string subtype, double quantity, string data)
		{
			this.typeString = typeString;
			this.subtype = subtype;
			this.quantity = quantity;
			this.data = data;
		}
	}
}
