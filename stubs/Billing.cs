// Stand-in for the app store's in-app billing service, which is not rebuilt. It answers every purchase
// unpaid; only a test's own call to setPaidForTest changes that.
using UnityEngine;

public static class Billing
{
	private static bool paid;

	/// <summary>Asks the store to buy the product; true once it is paid.</summary>
	public static bool Purchase(string productId)
	{
		Debug.Log("Billing: " + productId + (paid ? " paid" : " unpaid"));
		return paid;
	}

	internal static void setPaidForTest(bool value)
	{
		paid = value;
	}
}
