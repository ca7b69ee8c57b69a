using UnityEngine;

// The CoinTreasure scene: the chest, its camera and the coin that flies to the coin counter.
public static class TreasureScene
{
	/// <summary>
	/// The scene is built by Make only when the host loads "CoinTreasure", not at registration.
	/// </summary>
	public static void Register() { Host.RegisterScene("CoinTreasure", Make); }

	static void Make()
	{
		// Every reference built below is stored into this manager or into MoveCoin, so the manager
		// comes first.
		TreasureManager tm = Build.Obj("TreasureManager").AddComponent<TreasureManager>();

		// 3D: camera and chest
		GameObject cam = Build.Obj("Camera");
		Camera camera3d = cam.AddComponent<Camera>();
		tm.cameraAnim = cam.AddComponent<Animator>();
		GameObject box = Build.Obj("TreasureBox");
		tm.tresureAnim = box.AddComponent<Animation>();
		tm.treasureParticle = Build.Child(box, "TreasureParticle", false);
		tm.treasureParticle.AddComponent<ParticleSystem>();
		tm.coinObj = Build.Child(box, "Coin");
		// MoveCoin is kept here because its target icon and the UI camera exist only after the UI
		// root is built.
		MoveCoin move = tm.coinObj.AddComponent<MoveCoin>();

		// UI
		GameObject ui = Build.Obj("UI Root");
		Camera camera2d = Build.Comp<Camera>(ui, "Camera");
		tm.coinLabel = Build.Label(ui, "Coin/CoinLabel");
		move.movePointTran = Build.Child(ui, "Coin/CoinIcon").transform;
		move.camera3d = camera3d;
		move.camera2d = camera2d;
		tm.getCoinLabel = Build.Label(ui, "GetCoinLabel");
		UISprite gacha = Build.Button(ui, "GoGachaBtn", "TreasureManager.GoGacha", false);
		UISprite back = Build.Button(ui, "GoTitleBtn", "TreasureManager.GoTitle", false);
		gacha.spriteName = "gacha_btn";
		back.spriteName = "back_btn";
		tm.goGachaBtn = gacha.gameObject;
		// The hand sprite is a child of the gacha button, so it shows and hides with it.
		Build.Sprite(tm.goGachaBtn, "Hand").spriteName = "hand";
		tm.goTitleBtn = back.gameObject;
	}
}
