/// <summary>
/// Buys the store's products through the app store's billing and credits what was paid for.
/// </summary>
public static class InAppHandler
{
	/// <summary>
	/// Each coin pack pairs a billing product id with the coins it credits, rising from 150 to
	/// 10000 over the eight packs.
	/// </summary>
	public static void Purchase_Coins1() { buyCoins("gold150", 150); }
	public static void Purchase_Coins2() { buyCoins("gold400", 400); }
	public static void Purchase_Coins3() { buyCoins("gold800", 800); }
	public static void Purchase_Coins4() { buyCoins("gold1600", 1600); }
	public static void Purchase_Coins5() { buyCoins("gold2500", 2500); }
	public static void Purchase_Coins6() { buyCoins("gold4500", 4500); }
	public static void Purchase_Coins7() { buyCoins("gold7000", 7000); }
	public static void Purchase_Coins8() { buyCoins("gold10000", 10000); }

	/// <summary>
	/// The cash packs work the same way and credit from 20700 up to 1380000.
	/// </summary>
	public static void Purchase_Cash1() { buyCash("cash20700", 20700); }
	public static void Purchase_Cash2() { buyCash("cash55200", 55200); }
	public static void Purchase_Cash3() { buyCash("cash110400", 110400); }
	public static void Purchase_Cash4() { buyCash("cash220800", 220800); }
	public static void Purchase_Cash5() { buyCash("cash345000", 345000); }
	public static void Purchase_Cash6() { buyCash("cash621000", 621000); }
	public static void Purchase_Cash7() { buyCash("cash966000", 966000); }
	public static void Purchase_Cash8() { buyCash("cash1380000", 1380000); }

	public static void Purchase_AdRemoval()
	{
		// A purchase that does not go through leaves the saved flag as it was; nothing here ever
		// clears it.
		if(Billing.Purchase("removeads"))
			PreferenceManager.AdsRemoved = true;
	}

	static void buyCoins(string pProductId, int pCoins)
	{
		// Coins are added to the saved total only when Purchase returns true, so 100 saved coins
		// plus the gold400 pack gives 500; otherwise nothing changes.
		if(Billing.Purchase(pProductId))
			PreferenceManager.Coins += pCoins;
	}

	static void buyCash(string pProductId, int pCash)
	{
		if(Billing.Purchase(pProductId))
			PreferenceManager.Cash += pCash;
	}
}
