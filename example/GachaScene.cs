/*
 * Builds the Gacha scene and wires a GachaManager. The 3D stage has a camera and a falling object,
 * each running a state controller built in code. The UI has play, back and skip buttons and a
 * hidden result panel. The ending holds four legendary entries and the credits. Each controller
 * leaves its first state on a trigger and chains the following states by plain transitions. Reset
 * returns either one to its start from any state.
 */
using UnityEngine;

// The Gacha scene: the draw stage with its two animators, the result panel and the ending that GachaManager reads.
public static class GachaScene
{
	public static void Register() { Host.RegisterScene("Gacha", Make); }

	static GameObject Fx(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Build.Obj(name, parent, active);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	public static UISprite Gauge(GameObject parent, string path)
	{
		UISprite s = Build.Sprite(parent, path);
		s.spriteName = "gauge";
		return s;
	}

	// Idle --StartZoomOut--> ZoomOut (shake) -> Falling (drops the fighter) -> ZoomIn (ZoomInAnim waits for its end).
	static RuntimeAnimatorController CameraController()
	{
		// The shake is set to fire on state enter with amount 0.1 and time 1, and it is attached
		// only to ZoomOut.
		SetCameraShake shake = new SetCameraShake();
		shake.stateTiming = SetCameraShake.StateTiming.StateEnter;
		shake.amount = 0.1f;
		shake.time = 1f;
		// Only Idle to ZoomOut needs a trigger. ZoomIn has no outgoing transition of its own, and
		// Complete is reached only through the CompleteSausage trigger from Any.
		return new RuntimeAnimatorController("SausageGachaCamera")
			.AddState("Idle", 1f).AddState("ZoomOut", 1.5f, shake).AddState("Falling", 2f, new FallingSausage())
			.AddState("ZoomIn", 1f).AddState("Complete", 3f)
			.AddTransition("Idle", "ZoomOut", "StartZoomOut").AddTransition("ZoomOut", "Falling").AddTransition("Falling", "ZoomIn")
			.AddTransition("Any", "Idle", "Reset").AddTransition("Any", "Complete", "CompleteSausage");
	}

	// Wait --Fall--> Fall -> Land (smoke and blast) -> Stable.
	static RuntimeAnimatorController FallController()
	{
		// Land carries StableFallingSausage and Stable carries GachaAnimEnd. Stable's only way out
		// is the Reset trigger from Any.
		return new RuntimeAnimatorController("FallingSausage")
			.AddState("Wait", 1f).AddState("Fall", 1f).AddState("Land", 0.5f, new StableFallingSausage())
			.AddState("Stable", 1f, new GachaAnimEnd())
			.AddTransition("Wait", "Fall", "Fall").AddTransition("Fall", "Land").AddTransition("Land", "Stable")
			.AddTransition("Any", "Wait", "Reset");
	}

	static void Make()
	{
		GachaManager gm = Build.Obj("GachaManager").AddComponent<GachaManager>();

		// 3D stage
		GameObject cam = Build.Obj("SausageGachaCamera");
		cam.AddComponent<Camera>();
		gm.SausageGachaCamera = cam;
		gm.cameraAnimator = cam.AddComponent<Animator>();
		gm.cameraAnimator.runtimeAnimatorController = CameraController();
		gm.cameraShake = cam.AddComponent<CameraShake>();
		GameObject stage = Build.Obj("Stage");
		gm.fallingSausage = Build.Comp<Animator>(stage, "FallingSausage");
		gm.fallingSausage.runtimeAnimatorController = FallController();
		gm.effectPosition = Build.Child(stage, "EffectPosition").transform;
		gm.smokePosition = Build.Child(stage, "SmokePosition").transform;
		gm.smokeParticlePrefab = Host.Asset(Fx("Smoke"));
		// Slot 0 is null and slots 1 to 3 hold RareFlash, EpicFlash and LegendaryFlash, so an
		// index of 0 yields no effect object.
		gm.effectList = new GameObject[] { null, Host.Asset(Fx("RareFlash")), Host.Asset(Fx("EpicFlash")), Host.Asset(Fx("LegendaryFlash")) };
		// Fighter 15 is built and hidden.
		gm.lapCheongPrefab = Fighters.Create(15);
		gm.lapCheongPrefab.SetActive(false);
		gm.resultRain = Fx("ResultRain", stage, false);
		gm.resultLightning = Fx("ResultLightning", stage, false);
		gm.legendaryAura = Fx("LegendaryAura", stage, false);
		// The controller spawns from the meteor's own transform and has a single projectile, a
		// Meteor with a Rigidbody. The object is deactivated only after wiring.
		GameObject meteor = Build.Obj("ResultMeteor", stage);
		MeteorController mc = meteor.AddComponent<MeteorController>();
		GameObject rock = Build.Obj("Meteor");
		rock.AddComponent<Rigidbody>();
		mc.projectiles = new GameObject[] { Host.Asset(rock) };
		mc.spawnPosition = meteor.transform;
		meteor.SetActive(false);
		gm.resultMeteor = meteor;

		// UI
		GameObject ui = Build.Obj("UI Root");
		GameObject panel = Build.Obj("Panel", ui);
		gm.coinLabel = Build.Label(panel, "Coin/CoinLabel");
		UISprite play = Build.Button(panel, "PlayGachaBtn", "GachaManager.PlayGachaClick");
		play.spriteName = "gacha_btn";
		gm.playGachaBtn = play.gameObject;
		// The hand sprite is an inactive child of the play button.
		Build.Sprite(gm.playGachaBtn, "Hand", false).spriteName = "hand";
		UISprite back = Build.Button(panel, "GoTitleBtn", "GachaManager.GoTitle");
		back.spriteName = "back_btn";
		gm.goTitleBtn = back.gameObject;
		// The skip button starts inactive, so a call to SkipClick fails in Play.Tap until it is
		// shown.
		UISprite skip = Build.Button(panel, "SkipBtn", "GachaManager.SkipClick", false);
		skip.spriteName = "skip_btn";
		gm.skipBtn = skip.gameObject;
		gm.rateLabel = Build.Label(panel, "RateLabel");
		// The result panel is filled while active and deactivated at the end. Its children stay
		// active, so they show as soon as the panel does.
		GameObject result = gm.resultObj = Build.Child(panel, "Result");
		UISprite isNew = Build.Sprite(result, "New");
		isNew.spriteName = "new";
		gm.newObj = isNew.gameObject;
		gm.nameLabel = Build.Label(result, "NameLabel");
		gm.rareSprite = Build.Sprite(result, "RareSprite");
		gm.rareLabel = Build.Label(result, "RareSprite/RareLabel");
		gm.life = Gauge(result, "LifeGauge");
		gm.speed = Gauge(result, "SpeedGauge");
		gm.power = Gauge(result, "PowerGauge");
		gm.lifeLabel = Build.Label(result, "LifeValue");
		gm.speedLabel = Build.Label(result, "SpeedValue");
		gm.powerLabel = Build.Label(result, "PowerValue");
		gm.skillNameLabel = Build.Label(result, "SkillName");
		gm.skillLabel = Build.Label(result, "SkillLabel");
		gm.updateRateObj = Build.Child(result, "UpdateRate", false);
		Build.Label(gm.updateRateObj, "UpRateRare");
		Build.Label(gm.updateRateObj, "UpRateEpic");
		result.SetActive(false);

		// Ending: the legendary line-up (its parent is hidden near the end), the credits
		GameObject ending = Build.Obj("Ending");
		GameObject all = gm.sausageAllObj = Build.Child(ending, "SausageAll");
		gm.endingSausageAnimator = all.AddComponent<Animator>();
		// The ending animator is added disabled.
		gm.endingSausageAnimator.enabled = false;
		// Both arrays have four slots. Legendary1 to Legendary4 start inactive, and each gets its
		// own Explode particle child; the names count from 1 while the arrays index from 0.
		gm.legendaryList = new GameObject[4];
		gm.legendaryExplodeEffect = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			gm.legendaryList[i] = Build.Child(all, "Legendary" + (i + 1), false);
			gm.legendaryExplodeEffect[i] = Fx("Explode" + (i + 1), gm.legendaryList[i]);
		}
		all.SetActive(false);
		// Stage and Panel are the objects GachaManager is given to hide for the ending.
		gm.endingHideObj = new GameObject[] { stage, panel };
		gm.endroll = Build.Child(ui, "EndRoll", false);
		// The credits label text is fixed here.
		Build.Label(gm.endroll, "Label").text = "Thank you for playing";
	}
}
