using UnityEngine;

// The Title scene: menu buttons, news and mode windows, the debug panel, the store; the login bonus window prefab.
public static class TitleScene
{
	public static void Register()
	{
		Host.RegisterScene("Title", Make);
		// The window is built once, at registration, and stored as a prefab.
		Host.RegisterPrefab("Prefabs/LoginBonusWindow", LoginBonusWindow());
	}

	static UISprite Btn(GameObject parent, string path, string sprite, string onClick)
	{
		UISprite s = Build.Button(parent, path, onClick);
		s.spriteName = sprite;
		return s;
	}

	static void Make()
	{
		GameObject root = Build.Obj("Title");
		TitleManager tm = root.AddComponent<TitleManager>();
		// The Rigidbody sits on the title fighter's tail.
		tm.sausageTailRigid = Build.Comp<Rigidbody>(root, "Sausage/tail");
		tm.logo = Build.Sprite(root, "Logo").gameObject;
		tm.logo.GetComponent<UISprite>().spriteName = "logo";
		tm.coinLabel = Build.Label(root, "Coin/Label");
		tm.versionLabel = Build.Label(root, "VersionLabel");
		// Footer order: 1P, 2P, Collection.
		tm.footerBtn = new GameObject[] {
			Btn(root, "Footer/Play1pBtn", "1p_btn", "TitleManager.Play1pClick").gameObject,
			Btn(root, "Footer/Play2pBtn", "2p_btn", "TitleManager.Play2pClick").gameObject,
			Btn(root, "Footer/CollectionBtn", "collection_btn", "TitleManager.CollectionClick").gameObject };
		tm.treasureSprite = Btn(root, "Right/CoinTreasureBtn", "coin_g_icon_n", "TitleManager.GoCoinGacha");
		tm.treasureLabel = Build.Label(root, "Right/CoinTreasureBtn/Label");
		tm.treasureTimeLabel = Build.Label(root, "Right/CoinTreasureBtn/TimeLabel", false);
		tm.sausageGachaSprite = Btn(root, "Right/SausageGachaBtn", "sausage_g_icon_n", "TitleManager.GoSausageGacha");
		tm.movieSprite = Btn(root, "Right/MovieBtn", "play_icon_n", "TitleManager.PlayMovie");
		// The same three objects, in the order treasure, gacha, movie.
		tm.rightBtn = new GameObject[] { tm.treasureSprite.gameObject, tm.sausageGachaSprite.gameObject, tm.movieSprite.gameObject };
		tm.leftBtn = new GameObject[] {
			Btn(root, "Left/SettingBtn", "setting_btn", "TitleManager.SettingBtnClick").gameObject,
			Btn(root, "Left/BuyGoldBtn", "shop_btn", "TitleManager.GoBuyGold").gameObject,
			Btn(root, "Left/NewsBtn", "news_btn", "TitleManager.NewsBtnClick").gameObject,
			Btn(root, "Left/RankingBtn", "ranking_btn", "TitleManager.RederBordBtnClick").gameObject };
		// The crown and its glow start hidden.
		tm.crown = Build.Sprite(root, "Crown", false).gameObject;
		tm.crown.GetComponent<UISprite>().spriteName = "crown";
		Build.Sprite(root, "Crown/Glow", false).spriteName = "glow";

		// The news window and the mode window both start hidden.
		GameObject news = tm.newsWindow = Build.Obj("NewsWindow", root, false);
		NewsWindowManager nwm = news.AddComponent<NewsWindowManager>();
		nwm.newsParent = Build.Child(news, "Grid").transform;
		// The news entry is a separate asset with Title and Message labels.
		GameObject item = new GameObject("News");
		Build.Label(item, "Title");
		Build.Label(item, "Message");
		nwm.newsPrefab = Host.Asset(item);
		Btn(news, "CloseBtn", "close_btn", "NewsWindowManager.CloseBtnClick");

		GameObject mode = tm.modeSelectWindow = Build.Obj("ModeSelectWindow", root, false);
		mode.AddComponent<ModeSelectWindowManager>();
		Btn(mode, "LegacyModeBtn", "legacy_mode_btn", "ModeSelectWindowManager.LegacyModeBtnClick");
		Btn(mode, "OpenModeBtn", "open_mode_btn", "ModeSelectWindowManager.OpenModeBtnClick");
		Btn(mode, "CloseBtn", "close_btn", "ModeSelectWindowManager.CloseBtnClick");

		GameObject debug = Build.Obj("Debug", root);
		DebugManager dm = debug.AddComponent<DebugManager>();
		// The Debug object stays active; only its Panel is hidden.
		dm.debugObj = Build.Child(debug, "Panel", false);
		dm.bgmNameLabel = Build.Label(dm.debugObj, "BgmLabel");
		dm.seNameLabel = Build.Label(dm.debugObj, "SeLabel");

		// PurchaseManager sits on its own root, with no fields set.
		Build.Obj("PurchaseManager").AddComponent<PurchaseManager>();
	}

	/// <summary>The window TitleManager instantiates: end date, and 7 day slots with Get/NoGet marks.</summary>
	static GameObject LoginBonusWindow()
	{
		GameObject root = new GameObject("LoginBonusWindow");
		LoginBonusWindow w = root.AddComponent<LoginBonusWindow>();
		w.endDayLabel = Build.Label(root, "EndDayLabel");
		w.gridTran = Build.Child(root, "Grid").transform;
		// Seven days: Day1 to Day7 at indexes 0 to 6.
		w.bonusObjTran = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject day = Build.Child(root, "Grid/Day" + (i + 1));
			Build.Label(day, "Label");
			Build.Sprite(day, "RewardSprite");
			Build.Label(day, "RewardText");
			// Get and NoGet both start hidden.
			Build.Sprite(day, "Get", false).spriteName = "get";
			Build.Sprite(day, "NoGet", false).spriteName = "noget";
			w.bonusObjTran[i] = day.transform;
		}
		Btn(root, "GetBtn", "get_btn", "LoginBonusWindow.GetBtnClick");
		return root;
	}
}
