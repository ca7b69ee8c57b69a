/*
 * Registers the BuyGold scene builder and fills StoreCatalogue.Prices with one price string per
 * coin product id. Make builds a UI root holding a BuyGoldManager, a coin label, six item buttons
 * and a back button.
 */
using UnityEngine;
using UnityEngine.Purchasing;

// The BuyGold scene: the free video button "0" and the five coin packs "1".."5" with their store prices.
public static class BuyGoldScene
{
	public static void Register()
	{
		Host.RegisterScene("BuyGold", Make);
		// ids and prices are paired by index, so coin_1000 maps to ¥120. The two arrays must keep
		// the same length and order.
		string[] ids = { "coin_1000", "coin_7000", "coin_20000", "coin_50000", "coin_150000" };
		string[] prices = { "¥120", "¥600", "¥1,200", "¥2,400", "¥6,000" };
		for (int i = 0; i < ids.Length; i++) StoreCatalogue.Prices[ids[i]] = prices[i];
	}

	static void Make()
	{
		GameObject ui = Build.Obj("UI Root");
		BuyGoldManager bm = ui.AddComponent<BuyGoldManager>();
		bm.coinLabel = Build.Label(ui, "Coin/CoinLabel");
		// Item 0 names three handlers, so calls to PlayMovie, OnClickItem or PurchaseCoins all
		// find it. Packs 1 to 5 name only the last two.
		bm.gold1000 = Build.Button(ui, "Items/0", "BuyGoldManager.PlayMovie BuyGoldManager.OnClickItem BuyGoldManager.PurchaseCoins");
		bm.goldLabels = new UILabel[5];
		for (int i = 1; i <= 5; i++) {
			UISprite pack = Build.Button(ui, "Items/" + i, "BuyGoldManager.OnClickItem BuyGoldManager.PurchaseCoins");
			pack.spriteName = "coin_pack";
			// goldLabels is zero-based, so pack i's Price label goes to index i - 1 and pack 5
			// fills goldLabels[4].
			bm.goldLabels[i - 1] = Build.Label(pack.gameObject, "Price");
		}
		Build.Button(ui, "BackBtn", "BuyGoldManager.BackBtnClick").spriteName = "back_btn";
	}
}
