// Stand-in for the app store's billing. No payment can be made here: every purchase comes back
// unpaid, and the store says so, as its own dialog would. Only a test's own call to
// ApproveNextPurchase lets the next purchase through.
using System;

public static class AppStore
{
	private static bool _approveNext;

	internal static void ApproveNextPurchase()
	{
		_approveNext = true;
	}

	public static void Purchase(string productId, Action<bool> onResult)
	{
		bool paid = _approveNext;
		_approveNext = false;
		if (!paid)
		{
			Console.WriteLine("App store: " + productId + " was not paid.");
		}
		onResult(paid);
	}
}
