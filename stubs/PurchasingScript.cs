// Stand-in for the store's billing (PurchasingScript): every purchase answers unpaid, so nothing is
// granted; it says so on the console.
using System;

public class PurchasingScript
{
	public static PurchasingScript instance = new PurchasingScript();

	public void BuyProductID(string productId) { Console.WriteLine($"PurchasingScript: {productId} not bought, the store answers unpaid"); }
}
