// Stand-in for the Soomla store (billing). The market always answers unpaid: BuyItem raises the
// cancelled event, never the purchase one.
using System;

namespace Soomla.Store
{
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class PurchaseType {}

	public class PurchaseWithMarket : PurchaseType {
		public string ProductId;
		public double Price;
		public PurchaseWithMarket(string product_id, double price){ ProductId = product_id; Price = price; }
	}

	public class VirtualItem {
		public string Name, Description, ItemId;
	}

	public class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
	}

	public class VirtualGood : PurchasableVirtualItem {}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string item_id, PurchaseType purchase_type){
			Name = name;
			Description = description;
			ItemId = item_id;
			PurchaseType = purchase_type;
		}
	}

	public class VirtualCurrency : VirtualItem {}
	public class VirtualCurrencyPack : PurchasableVirtualItem {}
	public class VirtualCategory {}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;
		public static void Initialize(IStoreAssets store_assets){
			assets = store_assets;
			Console.WriteLine("[store] initialized with " + store_assets.GetGoods().Length + " goods");
		}
	}

	public static class StoreInventory {
		public static void BuyItem(string item_id){
			// An item id that is not among the goods still raises the cancelled event, with null;
			// the real StoreInventory throws VirtualItemNotFoundException instead.
			VirtualGood good = Array.Find(SoomlaStore.assets.GetGoods(), g => g.ItemId == item_id);
			Console.WriteLine("[store] buy " + item_id + ": not paid, purchase cancelled");
			if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(good);
		}
	}
}
