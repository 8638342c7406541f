// Stand-in for the in-app store (billing is not rebuilt): every purchase answers unpaid. Only a test's own
// call to PayNextPurchase makes the next purchase pay.
using System;

namespace Billing
{
	public static class Store
	{
		private static bool payNext;

		public static void PayNextPurchase ()
		{
			payNext = true;
		}

		public static void Buy (string productId, Action paid, Action<string> failed)
		{
			bool pay = payNext;
			payNext = false;
			if (pay)
			{
				paid ();
			} else
			{
				failed ("unpaid: " + productId);
			}
		}
	}
}
