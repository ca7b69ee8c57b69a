/*
 * Builds the Collection scene: a UI root with a blur camera, a background, a scrolling list, a
 * template entry and a CollectionManager wired to them. The detail window sits under an inactive
 * FrontRoot. Its DetailWindowManager points back to the CollectionManager and holds the same coin
 * label and list transform. Gauges come from GachaScene.Gauge, so both scenes use the same gauge
 * sprite.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

// The Collection scene: the fighter list (cloned from a template entry) and the detail window with the level-up.
public static class CollectionScene
{
	public static void Register() { Host.RegisterScene("Collection", Make); }

	static void Make()
	{
		GameObject ui = Build.Obj("UI Root");
		Blur blur = Build.Comp<Blur>(ui, "Camera");
		UISprite bg = Build.Sprite(ui, "Bg");

		// The list: scroll view first, so its Awake keeps the start position before CollectionManager lays it out
		GameObject list = Build.Child(ui, "Collection");
		list.AddComponent<UIGrid>();
		list.AddComponent<UIScrollView>();
		// The list panel is 1000 wide.
		list.AddComponent<UIPanel>().width = 1000;
		GameObject template = Build.Child(ui, "Template");
		Build.Add<BoxCollider>(template);
		// Each copy of the template keeps this ClickTarget, so a call to
		// CollectionManager.SelectSausage naming an entry can match that entry. The GetBtn below
		// names the same handler but starts inactive.
		Build.Add<ClickTarget>(template).onClick = "CollectionManager.SelectSausage";
		Build.Child(template, "Sausage/PlayerSausage");
		Build.Label(Build.Sprite(template, "RareSprite").gameObject, "RareLabel");
		UISprite rockSprite = Build.Sprite(template, "Rock");
		rockSprite.spriteName = "rock";
		GameObject rock = rockSprite.gameObject;
		// Each rarity gets its own parent under Rock holding a CountLabel, giving four counters in
		// all.
		foreach (string rare in new string[] { "Common", "Rare", "Epic", "Legendary" }) Build.Label(rock, rare + "/CountLabel");
		Build.Button(template, "GetBtn", "CollectionManager.SelectSausage", false).spriteName = "get_btn";

		CollectionManager cm = Build.Obj("CollectionManager", ui).AddComponent<CollectionManager>();
		cm.rockMaterial = new Material();
		cm.collectionTran = list.transform;
		cm.template = template;
		cm.blur = blur;
		cm.bgSprite = bg;
		cm.commonCountLabel = Build.Label(ui, "Count/CommonCount");
		cm.rareCountLabel = Build.Label(ui, "Count/RareCount");
		cm.epicCountLabel = Build.Label(ui, "Count/EpicCount");
		cm.legendaryCountLabel = Build.Label(ui, "Count/LegendaryCount");
		// Both arrows use the arrow sprite, so left and right differ only by object name.
		UISprite left = Build.Sprite(ui, "AllowLeft"), right = Build.Sprite(ui, "AllowRight");
		left.spriteName = right.spriteName = "arrow";
		cm.allowLeft = left.gameObject;
		cm.allowRight = right.gameObject;
		cm.coinLabel = Build.Label(ui, "Coin/CoinLabel");

		// Detail window, shown when an owned fighter is picked
		cm.frontRoot = Build.Child(ui, "FrontRoot", false);
		// The window itself is active, but its parent FrontRoot starts inactive, so the whole
		// window stays hidden until FrontRoot is shown.
		GameObject win = Build.Child(cm.frontRoot, "DetailWindow");
		DetailWindowManager dw = cm.detailWindowManager = win.AddComponent<DetailWindowManager>();
		dw.collectionManager = cm;
		dw.nameLabel = Build.Label(win, "NameLabel");
		dw.detail = Build.Label(win, "Detail");
		dw.life = GachaScene.Gauge(win, "LifeGauge");
		dw.speed = GachaScene.Gauge(win, "SpeedGauge");
		dw.power = GachaScene.Gauge(win, "PowerGauge");
		dw.lifeLabel = Build.Label(win, "LifeValue");
		dw.speedLabel = Build.Label(win, "SpeedValue");
		dw.powerLabel = Build.Label(win, "PowerValue");
		// The Add labels are children of the value labels made just above, so each "Value/Add"
		// path reuses the existing value object.
		dw.addLifeLable = Build.Label(win, "LifeValue/Add");
		dw.addSpeedLabel = Build.Label(win, "SpeedValue/Add");
		dw.addPowerLabel = Build.Label(win, "PowerValue/Add");
		dw.skillNameLabel = Build.Label(win, "SkillName");
		dw.skillTextLabel = Build.Label(win, "SkillLabel");
		dw.sausageCountLabel = Build.Label(win, "CountLabel");
		dw.rareSprite = Build.Sprite(win, "RareSprite");
		dw.rareSpriteLabel = Build.Label(win, "RareSprite/RareLabel");
		dw.coinLabel = Build.Label(win, "Coin/CoinLabel");
		// The detail window and the list share one label object, so a change to its text shows in
		// both places.
		dw.collectionCoinLabel = cm.coinLabel;
		dw.listScrollViewTran = list.transform;
		UISprite update = Build.Button(win, "UpdateBtn", "DetailWindowManager.UpdateSausageClick");
		update.spriteName = "update_btn";
		dw.updateBtn = update.gameObject;
		dw.updateLabel = Build.Label(dw.updateBtn, "UpdateLabel");
		Build.Child(win, "ParticlePosition");
		GameObject lvUp = Build.Obj("LvUpParticle");
		lvUp.AddComponent<ParticleSystem>();
		// The level-up particle is handed to Host.Asset rather than parented into the window.
		dw.lvUpParticle = Host.Asset(lvUp);
		GameObject stand = Build.Child(win, "SausagePosition");
		dw.sausageTran = stand.transform;
		Build.Child(stand, "fork");
		Build.Child(stand, "kushi", false);
		// Fighter 15 is parented under SausagePosition beside fork and kushi and hidden. It then
		// gets a Rope child, found or created under it.
		dw.lapchon = Fighters.Create(15);
		dw.lapchon.transform.parent = stand.transform;
		dw.lapchon.SetActive(false);
		dw.lopeObj = Build.Child(dw.lapchon, "Rope");
	}
}
