// Stand-in for Unity IAP's ProductType: how a product is sold.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}
}
