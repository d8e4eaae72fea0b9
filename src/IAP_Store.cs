/*
 * Declares the catalogue handed to the Soomla store: one lifetime good bought once through the
 * platform market for 0.99, with no currencies, currency packs or categories.
 */
using UnityEngine;
using Soomla.Store;

public class IAP_Store : IStoreAssets {

	
	/**  PURCHASABLE ITEMS  **/
	
	/**NON CONSUMABLE ADS **/
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Remove Ads",													// name
		"No more annoying Ads!",										// description
		"remove_ad_1149", 												// item id
		new PurchaseWithMarket(
			"remove_ad_1149",
			0.99));

	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {NO_ADS_LTVG};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
