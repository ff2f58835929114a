// Stand-in for the game's in-app purchase service: no store here, no promotion runs and every purchase is answered unpaid (unless a test sets them).
using UnityEngine;

public class IAPManager
{
	static IAPManager instance = new IAPManager();

	// Set only by a test's own call, to have purchases answered paid.
	public static bool testPurchasesPaid;
	// Set only by a test's own call, to have a promotion running.
	public static bool testActivePromotion;

	public static IAPManager Instance()
	{
		return instance;
	}

	public bool GetActiveIAPPromotion()
	{
		return testActivePromotion;
	}

	public bool Purchase(string productId)
	{
		Debug.Log("IAPManager: purchase " + productId + (testPurchasesPaid ? " paid" : " unpaid"));
		return testPurchasesPaid;
	}
}
