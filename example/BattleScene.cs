/*
 * Builds the Battle scene's objects in code and wires each into a BattleManager's fields. Register
 * hands Host a builder that first makes a BattleManager object and then runs Fill on it. Fill
 * creates the camera, three lights, the floor, an exploder, a hidden fighter 15, a trail, a pool
 * of four hit effects, and a UI tree under one "UI" root. Its buttons name their BattleManager
 * handlers as "Type.method" strings that ClickTarget matches. Spr and Btn wrap Build's sprite and
 * button helpers so they also set the sprite name, and both players' touch areas share one holder
 * object.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

// The Battle scene (1P against the computer, 2P versus); Fill also builds the Tutorial scene's battle part.
public static class BattleScene
{
	public static void Register()
	{
		// The BattleManager object exists before Fill runs, so every field Fill sets lands on that
		// one component.
		Host.RegisterScene("Battle", () => Fill(Build.Obj("BattleManager").AddComponent<BattleManager>()));
	}

	/// <summary>
	/// Build.Sprite reuses a UISprite already on that path, so calling Spr twice on one path
	/// renames the same sprite rather than adding a second one.
	/// </summary>
	public static UISprite Spr(GameObject parent, string path, string sprite, bool active = true)
	{
		UISprite s = Build.Sprite(parent, path, active);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>
	/// onClick is a space-separated list of "Type.method" handlers that ClickTarget.Calls matches.
	/// A null onClick leaves the object without a ClickTarget.
	/// </summary>
	public static UISprite Btn(GameObject parent, string path, string sprite, string onClick, bool active = true)
	{
		UISprite s = Build.Button(parent, path, onClick, active);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>Sets every inspector field of bm with the scene's objects; returns the UI root.</summary>
	public static GameObject Fill(BattleManager bm)
	{
		bm.mainCamera = Build.Obj("Main Camera");
		Build.Add<Camera>(bm.mainCamera);
		bm.mainCameraAnimator = Build.Add<Animator>(bm.mainCamera);
		// The light list has exactly three slots, named Light0 to Light2 under one Lights parent.
		bm.lightList = new GameObject[3];
		GameObject lights = Build.Obj("Lights");
		for (int i = 0; i < bm.lightList.Length; i++) bm.lightList[i] = Build.Child(lights, "Light" + i);
		// The floor is created inactive.
		bm.floor = Build.Obj("Floor", null, false);
		bm.exploderObj = Build.Obj("Exploder").AddComponent<Exploder.ExploderObject>();
		// Fighters.Create indexes SAUSAGE_DATA_LIST at no - 1, so 15 reads entry 14. The result is
		// renamed lapchon and hidden.
		bm.lapchon = Fighters.Create(15);
		bm.lapchon.name = "lapchon";
		bm.lapchon.SetActive(false);
		bm.trail = Trail();

		GameObject pool = Build.Obj("EffectPool");
		EffectPoolManager epm = pool.AddComponent<EffectPoolManager>();
		// The list is replaced here, so only these four effects are in it. Each one starts
		// inactive with an endTime of 0.5.
		epm.HitEffect = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 4; i++)
		{
			GameObject fx = Build.Child(pool, "HitEffect" + i, false);
			fx.AddComponent<EffectController>().endTime = 0.5f;
			epm.HitEffect.Add(fx);
		}

		GameObject ui = Build.Obj("UI");
		bm.bgSprite = Spr(ui, "Bg", "bg");
		// A slash path creates the Player1 parent on first use and reuses it afterwards, so all
		// Player1 labels and gauges share one parent object.
		bm.player1KindLabel = Build.Label(ui, "Player1/KindLabel");
		bm.player1NameLabel = Build.Label(ui, "Player1/NameLabel");
		// Each side gets two life sprites on separate objects (life_02 and life_01) plus a power
		// sprite.
		bm.player1HpGauge = Spr(ui, "Player1/HpGauge", "life_02");
		bm.player1HpGauge2 = Spr(ui, "Player1/HpGauge2", "life_01");
		bm.player1PowerGauge = Spr(ui, "Player1/PowerGauge", "power");
		// The TweenColor is added disabled, so it does not run until something enables it.
		Build.Add<TweenColor>(bm.player1PowerGauge.gameObject).enabled = false;
		bm.player1SkillLabel = Build.Label(ui, "Player1/SkillLabel", false);
		bm.player1StatusLabel = Build.Label(ui, "Player1/StatusLabel", false);
		bm.player2KindLabel = Build.Label(ui, "Player2/KindLabel");
		bm.player2NameLabel = Build.Label(ui, "Player2/NameLabel");
		bm.player2HpGauge = Spr(ui, "Player2/HpGauge", "life_02");
		bm.player2HpGauge2 = Spr(ui, "Player2/HpGauge2", "life_01");
		bm.player2PowerGauge = Spr(ui, "Player2/PowerGauge", "power");
		Build.Add<TweenColor>(bm.player2PowerGauge.gameObject).enabled = false;
		bm.player2SkillLabel = Build.Label(ui, "Player2/SkillLabel", false);
		bm.player2StatusLabel = Build.Label(ui, "Player2/StatusLabel", false);
		bm.debugLabel = Build.Label(ui, "DebugLabel", false);
		bm.winCountLabel = Build.Label(ui, "WinCountLabel");
		bm.nowCoinCountLabel = Build.Label(ui, "CoinCountLabel");

		// One holder object is built and given to both touch managers as their player field.
		GameObject holder = Holder();
		// The positions and directions are mirrored. Player 1 stands at x = -2 with attackDir +10
		// on x, and player 2 stands at x = 2 with -10.
		bm.player1InputManager = Touch(ui, "Player1Touch", PlayerKind.PLAYER1, holder, new Vector3(-2, 0, 0), new Vector3(10, 0, 0));
		bm.player2InputManager = Touch(ui, "Player2Touch", PlayerKind.PLAYER2, holder, new Vector3(2, 0, 0), new Vector3(-10, 0, 0));
		// The NpcManager sits on player 2's touch object and points at that same input manager. It
		// starts disabled.
		NpcManager npc = bm.player2InputManager.gameObject.AddComponent<NpcManager>();
		npc.playerInputManager = bm.player2InputManager;
		npc.enabled = false;

		// Ready and Fight sit under an inactive Ready parent. The Ready sprite gets both scale and
		// alpha tweens; Fight gets only a scale tween.
		bm.readyObj = Build.Obj("Ready", ui, false);
		UISprite ready = Spr(bm.readyObj, "Ready", "ready");
		Build.Add<TweenScale>(ready.gameObject);
		Build.Add<TweenAlpha>(ready.gameObject);
		Build.Add<TweenScale>(Spr(bm.readyObj, "Fight", "fight").gameObject);
		bm.bossReadyObj = Spr(ui, "BossReady", "boss_ready", false).gameObject;
		bm.backBtn = Btn(ui, "BackBtn", "back_btn", "BattleManager.BackBtn", false).gameObject;
		bm.bossGaugeObj = Build.Obj("BossGauge", ui, false);
		bm.bossGauge = Spr(bm.bossGaugeObj, "Gauge", "boss_gauge");
		bm.tutorial1p = Spr(ui, "Tutorial1p", "tutorial_1p", false).gameObject;
		bm.tutorial2p = Spr(ui, "Tutorial2p", "tutorial_2p", false).gameObject;

		// The result panels start inactive while most of their buttons are active. A button
		// therefore becomes clickable once its panel is shown, which is what Play.Tap checks
		// through activeInHierarchy.
		bm.gameWinObj = Build.Obj("GameWin", ui, false);
		Build.Label(bm.gameWinObj, "WinCount");
		Build.Label(bm.gameWinObj, "CoinCount", false);
		Spr(bm.gameWinObj, "Coin", "coin", false);
		// Unlike the title buttons on the other panels, this one is itself inactive, so showing
		// GameWin alone does not make it clickable.
		Btn(bm.gameWinObj, "TitleBtn", "title_btn", "BattleManager.GoTitle", false);

		bm.gameLoseObj = Build.Obj("GameLose", ui, false);
		Spr(bm.gameLoseObj, "Sprite", "lose");
		Btn(bm.gameLoseObj, "SkipBtn", "skip_btn", "BattleManager.ShowGameOver");
		Btn(bm.gameLoseObj, "RetryBtn", "retry_btn", "BattleManager.Retry");

		bm.gameOverObj = Build.Obj("GameOver", ui, false);
		Spr(bm.gameOverObj, "Sprite", "gameover");
		Build.Label(bm.gameOverObj, "WinCount");
		// The treasure-box button carries its own TimeLabel and Title sprite as children.
		GameObject box = Btn(bm.gameOverObj, "GoTreasureBox", "coin_g_icon_n", "BattleManager.GoTreasureBox").gameObject;
		Build.Label(box, "TimeLabel");
		Spr(box, "Title", "coin_g_title");
		Btn(bm.gameOverObj, "GoGacha", "sausage_g_icon_n", "BattleManager.GoGacha");
		Btn(bm.gameOverObj, "TitleBtn", "title_btn", "BattleManager.GoTitle");
		Btn(bm.gameOverObj, "ShareBtn", "share_btn", "BattleManager.ShareScore");
		Btn(bm.gameOverObj, "ReaderBoardBtn", "ranking_btn", "BattleManager.RederBordBtnClick");

		bm.gameTutorialWinObj = Build.Obj("TutorialWin", ui, false);
		// Both this button and the GameOver one name GoTreasureBox. A call to that handler finds
		// both, and Play.Tap accepts it when either one is shown.
		Btn(bm.gameTutorialWinObj, "CoinGacha", "coin_g_icon_n", "BattleManager.GoTreasureBox");
		Btn(bm.gameTutorialWinObj, "TitleBtn", "title_btn", "BattleManager.GoTitle");

		bm.game1pWin = WinPanel(ui, "Game1pWin", "1p_win");
		bm.game2pWin = WinPanel(ui, "Game2pWin", "2p_win");
		return ui;
	}

	/// <summary>
	/// Used for the 1p and 2p win panels. Each panel is built inactive with a scaling sprite, a
	/// title button and a retry button that calls BattleModeRetry.
	/// </summary>
	static GameObject WinPanel(GameObject ui, string name, string sprite)
	{
		GameObject panel = Build.Obj(name, ui, false);
		Build.Add<TweenScale>(Spr(panel, "Sprite", sprite).gameObject);
		Btn(panel, "TitleBtn", "title_btn", "BattleManager.GoTitle");
		Btn(panel, "RetryBtn", "retry_btn", "BattleManager.BattleModeRetry");
		return panel;
	}

	/// <summary>A player's touch area: the collider pressed, with its PlayerInputManager.</summary>
	static PlayerInputManager Touch(GameObject ui, string name, PlayerKind kind, GameObject holder, Vector3 pos, Vector3 dir)
	{
		// A null handler gives the touch area a sprite and a BoxCollider but no ClickTarget, so no
		// call command matches it. Play.Press sends OnPress to it directly instead.
		GameObject touch = Build.Button(ui, name, null).gameObject;
		PlayerInputManager pim = touch.AddComponent<PlayerInputManager>();
		pim.playerKind = kind;
		pim.player = holder;
		pim.playerPosition = pos;
		pim.attackDir = dir;
		return pim;
	}

	/// <summary>The fighter-holder prefab: hand and fork that carry the fighter.</summary>
	static GameObject Holder()
	{
		// The root is made with new GameObject, not Build.Obj, and handed to Host.Asset. Hand gets
		// its own Animator, and under ForkTopPivot fork starts active while kushi starts inactive.
		GameObject root = new GameObject("PlayerHolder");
		root.AddComponent<Animator>();
		Build.Add<Animator>(Build.Child(root, "Hand"));
		Build.Child(root, "PlayerSausage/ForkTopPivot/fork");
		Build.Child(root, "PlayerSausage/ForkTopPivot/kushi", false);
		return Host.Asset(root);
	}

	static GameObject Trail()
	{
		GameObject go = new GameObject("Trail");
		TrailManager tm = go.AddComponent<TrailManager>();
		tm.trail = go.AddComponent<Trail>();
		tm.smokeTrail = go.AddComponent<SmokeTrail>();
		// Both trails start with Emit off, so nothing is emitted until something sets Emit.
		tm.trail.Emit = false;
		tm.smokeTrail.Emit = false;
		return Host.Asset(go);
	}
}
