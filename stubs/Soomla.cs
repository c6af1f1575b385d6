// Stand-in for the Soomla billing store: no market here, so every purchase is answered as cancelled
// (unpaid). Only a test's own call to StoreInventory.SetPaidForTests(true) makes purchases paid.
using System;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static event Action<string> OnMarketPurchase;
		public static event Action<string> OnMarketPurchaseCancelled;

		internal static void Raise(bool paid, string itemId)
		{
			Action<string> handlers = paid ? OnMarketPurchase : OnMarketPurchaseCancelled;
			if (handlers == null) return;
			foreach (Delegate d in handlers.GetInvocationList())
			{
				// Handlers left by components destroyed since (e.g. an earlier Engine.Start) are dropped.
				UnityEngine.Object owner = d.Target as UnityEngine.Object;
				if (d.Target is UnityEngine.Object && owner == null)
				{
					if (paid) OnMarketPurchase -= (Action<string>)d; else OnMarketPurchaseCancelled -= (Action<string>)d;
					continue;
				}
				((Action<string>)d)(itemId);
			}
		}
	}

	public static class StoreInventory
	{
		static bool paid;

		// For tests only: makes every following purchase paid (true) or cancelled again (false).
		public static void SetPaidForTests(bool value) { paid = value; }

		public static void BuyItem(string itemId)
		{
			Engine.Out.WriteLine("[store] buy " + itemId + (paid ? ": paid" : ": cancelled"));
			StoreEvents.Raise(paid, itemId);
		}
	}
}
