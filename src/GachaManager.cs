/*
 * Runs the sausage gacha scene: it shows the current draw odds, charges coins, picks a sausage,
 * plays its reveal and records it for the player. A draw starts at PlayGachaClick, which clears
 * the last reveal and schedules AnimStart. AnimStart picks the result and starts the camera
 * animation. ZoomInAnim then spawns the model, waits for the camera's ZoomIn state to finish and
 * starts ResultAnim, which fills the result panel through ShowSausageStatusAnim. Every later step
 * and the share call read the result field, so AnimStart must set it first. Static GameMain flags
 * let another scene hand over a fixed sausage number, which skips the random pick and the coin
 * charge, and a draw of sausage number 26 leads into Ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// ガチャマネージャー．
/// </summary>
public class GachaManager : ManagerBase<GachaManager> {

	/// <summary>
	/// SausageGachaCameraオブジェクト.
	/// </summary>
	public GameObject SausageGachaCamera;

	/// <summary>
	/// CameraAnimator.
	/// </summary>
	public Animator cameraAnimator;

	/// <summary>
	/// CameraShake.
	/// </summary>
	public CameraShake cameraShake;

	/// <summary>
	/// FallingSausageAnimator.
	/// </summary>
	public Animator fallingSausage;

	/// <summary>
	/// スモークのプレハブ.
	/// </summary>
	public GameObject smokeParticlePrefab;

	/// <summary>
	/// エフェクト表示位置.
	/// </summary>
	public Transform effectPosition;

	/// <summary>
	/// 煙演出表示位置
	/// </summary>
	public Transform smokePosition;

	/// <summary>
	/// ラプチョンプレハブ.
	/// </summary>
	public GameObject lapCheongPrefab;

	/// <summary>
	/// コインのラベル.
	/// </summary>
	public UILabel coinLabel;

	/// <summary>
	/// プレイしてガチャを引くボタン.
	/// </summary>
	public GameObject playGachaBtn;

	/// <summary>
	/// ソーセージリストへボタン.
	/// </summary>
	public GameObject goTitleBtn;

	/// <summary>
	/// スキップボタン.
	/// </summary>
	public GameObject skipBtn;

	/// <summary>
	/// リザルトオブジェクト.
	/// </summary>
	public GameObject resultObj;

	/// <summary>
	/// １枚目新オブジェクト.
	/// </summary>
	public GameObject newObj;

	/// <summary>
	/// 名前ラベル.
	/// </summary>
	public UILabel nameLabel;

	/// <summary>
	/// ランクスプライト.
	/// </summary>
	public UISprite rareSprite;

	/// <summary>
	/// ランクラベル.
	/// </summary>
	public UILabel rareLabel;

	/// <summary>
	/// 体力ゲージ.
	/// </summary>
	public UISprite life;

	/// <summary>
	/// はやさゲージゲージ.
	/// </summary>
	public UISprite speed;

	/// <summary>
	/// バトゲージ.
	/// </summary>
	public UISprite power;

	/// <summary>
	/// 体力ラベル.
	/// </summary>
	public UILabel lifeLabel;

	/// <summary>
	/// はやさラベル.
	/// </summary>
	public UILabel speedLabel;

	/// <summary>
	/// バトラベル.
	/// </summary>
	public UILabel powerLabel;

	/// <summary>
	/// 確率ラベル.
	/// </summary>
	public UILabel rateLabel;

	/// <summary>
	/// 確率アップ表示オブジェクト.
	/// </summary>
	public GameObject updateRateObj;

	/// <summary>
	/// スキル名ラベル.
	/// </summary>
	public UILabel skillNameLabel;

	/// <summary>
	/// スキル説明ラベル.
	/// </summary>
	public UILabel skillLabel;

	/// <summary>
	/// 伝説オーラ.
	/// </summary>
	public GameObject legendaryAura;

	/// <summary>
	/// エピックエフェクトリスト.
	/// </summary>
	public GameObject[] effectList;

	/// <summary>
	/// リザルト雨.
	/// </summary>
	public GameObject resultRain;

	/// <summary>
	/// リザルト雷.
	/// </summary>
	public GameObject resultLightning;

	/// <summary>
	/// リザルト隕石.
	/// </summary>
	public GameObject resultMeteor;

	/// <summary>
	/// ソーセージ.
	/// </summary>
	private GameObject sausage;

	/// <summary>
	/// ノーマル確率.
	/// </summary>
	private float commonRate;

	/// <summary>
	/// レア確率.
	/// </summary>
	private float rareRate;

	/// <summary>
	/// エピック確率．
	/// </summary>
	private float epicRate;

	/// <summary>
	/// レア確率上昇値.
	/// </summary>
	private const float RARE_UP_RATE = 0.5f;

	/// <summary>
	/// エピック確率上昇値.
	/// </summary>
	private const float EPIC_UP_RATE = 0.3f;

	/// <summary>
	/// レア最大値.
	/// </summary>
	private const float MAX_RARE_RATE = 30f;

	/// <summary>
	/// エピック最大値.
	/// </summary>
	private const float MAX_EPIC_RATE = 10f;

	/// <summary>
	/// 上昇レア値.
	/// </summary>
	private float upRareRateValue;

	/// <summary>
	/// 上昇エピック値.
	/// </summary>
	private float upEpicRateValue;

	/// <summary>
	/// 煙表示オブジェクト.
	/// </summary>
	private GameObject smoke;

	/// <summary>
	/// 結果データ.
	/// </summary>
	private SausageData result;

	/// <summary>
	/// デフォルトガチャ確率
	/// </summary>
	private static readonly float[] DEFAULT_GACHA_RATE = new float[]{ 85f, 10f, 5f, 0f };

	/// <summary>
	/// Ending reads the fields under this header.
	/// </summary>
	[Header("エンディング")]
	public GameObject sausageAllObj;
	/// <summary>
	/// Each object here is deactivated three seconds into Ending, after the full lineup has been
	/// shown.
	/// </summary>
	public GameObject[] endingHideObj;
	/// <summary>
	/// Stays disabled until Ending enables it six seconds in.
	/// </summary>
	public Animator endingSausageAnimator;	
	public GameObject[] legendaryList;
	/// <summary>
	/// Activated 13.5 seconds into Ending; the scene moves on to Title 51 seconds after that.
	/// </summary>
	public GameObject endroll;
	public GameObject[] legendaryExplodeEffect;

	int index =1;

	/// <summary>
	/// 初期化処理.
	/// </summary>
	public override void Init(){}

	/// <summary>
	/// 初期化完了（遅延なし）
	/// </summary>
	public override void InitFinished(){}

	/// <summary>
	/// 初期化.
	/// </summary>
	private void Awake(){
		// This class starts music only in Ending, so whatever was playing before is stopped here.
		ManagerBase<SoundManager>.Instance.StopBgm ();

		// 抽選
		if (GameMain.sausageGachaGetNo != -1) {
			// Shows the real balance, because PlayGachaClick previews a 300-coin deduction only
			// when no number is handed over.
			coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
			// A handed-over sausage number starts the draw at once, with no button press and, in
			// ResultAnim, no coin charge.
			PlayGachaClick();
		} else {
			// A draw costs 300 coins, so the button appears only when the player can pay;
			// ShowSausageStatusAnim repeats this check after each result.
			if(ManagerBase<PlayerData>.Instance.Coin >= 300){
				playGachaBtn.SetActive (true);
			}else{
				playGachaBtn.SetActive (false);
			}
			coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
			resultObj.SetActive (false);
			// AnimStart reads rareRate and epicRate when it rolls, so they must be computed before
			// the first paid draw.
			UpdateGachaRate ();

			// 初回用
			if(ManagerBase<PlayerData>.Instance.IsTutorial == 1){
				// During the tutorial the title button is hidden, so the player cannot leave
				// before drawing, and the child object named Hand under the play button is shown.
				goTitleBtn.SetActive(false);
				playGachaBtn.transform.Find("Hand").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// ガチャの確率の表示を更新
	/// </summary>
	public void UpdateGachaRate() {
		// The rates are rebuilt from the defaults on every call, with a bonus for each common kind
		// owned; for example, 10 common kinds give rare 10 + 0.5 * 10 = 15 and epic 5 + 0.3 * 10 =
		// 8.
		rareRate = DEFAULT_GACHA_RATE [1];
		epicRate = DEFAULT_GACHA_RATE [2];
		int commonCount = ManagerBase<PlayerData>.Instance.GetSausageKindCount(CommonConst.Rare.Common);
		rareRate += (RARE_UP_RATE * commonCount);
		// Clamped to 0..30, then rounded up to one decimal place.
		rareRate = ((Mathf.CeilToInt(Mathf.Clamp(rareRate, 0f, MAX_RARE_RATE) * 10f))/10f);
		epicRate += (EPIC_UP_RATE * commonCount);
		epicRate = ((Mathf.CeilToInt(Mathf.Clamp(epicRate, 0f, MAX_EPIC_RATE) * 10f))/10f);
		// Common takes what is left, so 10 common kinds give 77.
		commonRate = 100f - rareRate - epicRate;
		// After a common draw, the gain is the difference between the rates before and after it.
		// The old rate is rebuilt from the kind count before the draw: one less only when the
		// drawn common is now held once, i.e. was a new kind.
		if (result != null && result.Rare == CommonConst.Rare.Common) {
			// ResultAnim has already added the drawn sausage, so a count of 1 means it was a new
			// kind; for example, a new common that takes the kind count from 9 to 10 compares
			// defaultRare 14.5 with 15 and gives upRareRateValue 0.5, while a duplicate gives 0.
			int prevCount = commonCount - (ManagerBase<PlayerData>.Instance.GetSausageCount(result.No) == 1 ? 1 : 0);
			float defaultRare = Mathf.Clamp (DEFAULT_GACHA_RATE [1] + ((RARE_UP_RATE) * prevCount), 0f, MAX_RARE_RATE);
			float defaultEpic = Mathf.Clamp (DEFAULT_GACHA_RATE [2] + ((EPIC_UP_RATE) * prevCount), 0f, MAX_EPIC_RATE);
			// Once a rate has reached its cap of 30 or 10, both sides clamp to the same value and
			// the gain is 0, which leaves its label empty in ShowSausageStatusAnim.
			upRareRateValue = ((Mathf.CeilToInt ((rareRate - defaultRare) * 10f)) / 10f);
			upEpicRateValue = ((Mathf.CeilToInt ((epicRate - defaultEpic) * 10f)) / 10f);
		}
		rateLabel.text = CommonFunc.GetLocalizeText("Common") + commonRate +
			"% " + CommonFunc.GetLocalizeText("Rare") + rareRate +
			"% " + CommonFunc.GetLocalizeText("Epic") + epicRate + "%";
	}

	/// <summary>
	/// ガチャボタンを押したとき.
	/// </summary>
	public void PlayGachaClick(){
		// The same scene objects are reused for every draw, so everything the last reveal switched
		// on is switched off here.
		resultRain.SetActive(false);

		ManagerBase<SoundManager>.Instance.StopBgm ();
		resultLightning.SetActive(false);
		resultMeteor.SetActive(false);
		legendaryAura.SetActive(false);
		if (GameMain.sausageGachaGetNo == -1) {
			// Only a display preview; UseCoin in ResultAnim does the real deduction.
			coinLabel.text = (ManagerBase<PlayerData>.Instance.Coin - 300).ToString ();
		}
		// ソーセージが残っていたら削除
		if (sausage != null) {
			// The Reset triggers return both animators to their start so the fall and zoom can
			// play again.
			Destroy (sausage);
			cameraAnimator.SetTrigger("Reset");
			fallingSausage.SetTrigger("Reset");
		}

		// 煙が残っていたら削除
		if(smoke != null){
			Destroy(smoke);
		}
		// The rates stay hidden during the animation and reappear in ResultAnim after they are
		// recomputed.
		rateLabel.gameObject.SetActive(false);

		// ボタンを非表示
		playGachaBtn.SetActive(false);
		goTitleBtn.SetActive(false);
		resultObj.SetActive(false);
		// AnimStart runs 0.1 seconds of game time later, after the Reset triggers above have been
		// set.
		Invoke("AnimStart",0.1f);
	}

	/// <summary>
	/// スキップボタンを押したとき.
	/// </summary>
	public void SkipClick() {
		// Speeds up the whole reveal tenfold until ResultAnim sets timeScale back to 1; its
		// one-second wait then lasts 0.1 real seconds.
		Time.timeScale = 10f;
	}

	/// <summary>
	/// ガチャアニメーション開始
	/// </summary>
	private void AnimStart() {

		// リザルトソーセージ決定
		if (GameMain.sausageGachaGetNo != -1) {
			// The handed-over number is used directly as an index into SAUSAGE_DATA_LIST.
			result = CommonConst.SAUSAGE_DATA_LIST [GameMain.sausageGachaGetNo];
		} else {
			// One roll in [0, 100) is compared against cumulative bands; with epic 5 and rare 10,
			// a roll of 3 is epic, 12 is rare and 50 is common. Legendary is never rolled here and
			// comes only from a handed-over number.
			float rand = Random.Range (0f, 100f);
			CommonConst.Rare rare = CommonConst.Rare.Common;
			if (epicRate > rand) {
				rare = CommonConst.Rare.Epic;
			} else if ((epicRate + rareRate) > rand) {
				rare = CommonConst.Rare.Rare;
			} else {
				rare = CommonConst.Rare.Common;
			}
			List<SausageData> sausageList = new List<SausageData> ();
			// ソーセージデータをリストに格納
			for (int i = 0; i < CommonConst.SAUSAGE_DATA_LIST.Length; i++) {
				// Only entries of the rolled rarity with ShowType 1 are candidates, and each has
				// the same chance.
				if (CommonConst.SAUSAGE_DATA_LIST [i].Rare == rare && CommonConst.SAUSAGE_DATA_LIST[i].ShowType==1) {
					// チュートリアル中は先頭のソーセージを抽選に入れない
					if (ManagerBase<PlayerData>.Instance.IsTutorial != 1 || i != 0) {
						sausageList.Add (CommonConst.SAUSAGE_DATA_LIST [i]);
					}
				}
			}
			// The pool must hold at least one entry, because Random.Range(0, 0) returns 0 and
			// indexing an empty list throws.
			result = sausageList [Random.Range (0, sausageList.Count)];
		}

		// A rain, lightning or meteor backdrop shows the rarity from the start of the animation;
		// common gets none.
		if (result.Rare == CommonConst.Rare.Rare) {
			resultRain.SetActive (true);
		} else if (result.Rare == CommonConst.Rare.Epic) {
			resultLightning.SetActive (true);
		} else if (result.Rare == CommonConst.Rare.Legendary) {
			resultMeteor.SetActive (true);
		}

		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1f);		// fire
		skipBtn.SetActive(true);
		// ZoomInAnim waits on this same animator to reach the end of its ZoomIn state.
		cameraAnimator.SetTrigger("StartZoomOut");

		ManagerBase<SoundManager>.Instance.PlaySe ("Earthquake 1", 1f, 1f);		// gacha
	}

	/// <summary>
	/// タイトルボタンを押したとき.
	/// </summary>
	public void GoTitle(){
		
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("Title");
	}
		
	/// <summary>
	/// リザルトで演出を表示
	/// </summary>
	/// <param name="data">Data.</param>
	public IEnumerator ResultAnim(SausageData data){
		// From here the result panel is on its way, so skipping is no longer offered; timeScale
		// stays at 10 until the end of this method.
		skipBtn.SetActive(false);
		// Needs the model that ZoomInAnim spawned, with a SausageSetting whose tailRigid carries a
		// Rigidbody.
		sausage.GetComponent<SausageSetting>().tailRigid.GetComponent<Rigidbody>().velocity = new Vector3(2f, 0f, 0f);
		yield return new WaitForSeconds(1f);
		if (data.Rare == CommonConst.Rare.Rare) {
			ManagerBase<SoundManager>.Instance.PlaySe ("Buff_02", 1f, 1f);
		} else if (data.Rare == CommonConst.Rare.Epic) {
			ManagerBase<SoundManager>.Instance.PlaySe ("FireMagic_02", 1f, 1f);
		} else if (data.Rare == CommonConst.Rare.Legendary) {
			legendaryAura.SetActive(true);
			ManagerBase<SoundManager>.Instance.PlaySe ("WaterMagic_02", 1f, 1f);
		}
		resultObj.SetActive(true);

		// Coins are charged only for a normal paid draw: not during the credit roll and not when a
		// number was handed over.
		if (!GameMain.isCreditRoll && GameMain.sausageGachaGetNo == -1) {
			// コイン減らす
			ManagerBase<PlayerData>.Instance.UseCoin (300);
		}
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();

		// The gauges read result rather than data, which is the same object, because ZoomInAnim
		// passes result.
		StartCoroutine(ShowSausageStatusAnim());
		nameLabel.text = data.Name;
		lifeLabel.text = data.MaxHp.ToString();
		speedLabel.text = data.PowerChargeSpeed.ToString();
		powerLabel.text = data.Attack.ToString();
		// With SkillType 0 both skill labels are blanked so that no text from an earlier draw
		// stays on screen.
		if (data.SkillType == 0) {
			skillNameLabel.text = string.Empty;
			skillLabel.text = string.Empty;
		} else {
			skillNameLabel.text = CommonFunc.GetLocalizeText(data.SausageSkillName);
			skillLabel.text = CommonFunc.GetSkillText(data, 0);
		}
		// Both arrays are indexed by the rarity's enum value minus one, so the rarity whose value
		// is 1 reads entry 0.
		rareSprite.spriteName = CommonConst.SPRITE_RARE_NAME[(int)data.Rare - 1];

		rareLabel.text = CommonFunc.GetLocalizeText(CommonConst.RARE_NAME[(int)data.Rare - 1]);
		// The NEW marker must be decided before AddSausage below; a count of 0 means the player
		// did not own this sausage yet.
		if(ManagerBase<PlayerData>.Instance.GetSausageCount(data.No) == 0){
			newObj.SetActive(true);
		}else{
			newObj.SetActive(false);
		}
		// Credit-roll and login-bonus results are shown but not added here.
		if (!GameMain.isCreditRoll && !GameMain.isLoginBonus) {
			ManagerBase<PlayerData>.Instance.AddSausage (data.No);
		}
		// All hand-over flags are cleared so that the next draw in this scene is a normal paid
		// one.
		GameMain.isCreditRoll = false;
		GameMain.isLoginBonus = false;
		GameMain.sausageGachaGetNo = -1;

		rateLabel.gameObject.SetActive(true);
		// Must follow AddSausage, because UpdateGachaRate's kind count and its count-of-one test
		// read the updated collection.
		UpdateGachaRate();

		Time.timeScale = 1f;

		// 初回用
		if(ManagerBase<PlayerData>.Instance.IsTutorial == 1){
			ManagerBase<PlayerData>.Instance.IsTutorial = 0;
		}
	}
		
	/// <summary>
	/// ソーセージのパラメータゲージ表示
	/// </summary>
	private IEnumerator ShowSausageStatusAnim() {
		// Fills each gauge linearly over 0.4 seconds up to the stat's share of a fixed scale (600
		// HP, 200 charge speed, 300 attack); for example, MaxHp 300 is at 0.25 halfway and ends at
		// 0.5.
		float nowTime = 0f;
		float maxTime = 0.4f;
		
			life.fillAmount = 0f;
			speed.fillAmount = 0f;
			power.fillAmount = 0f;
			// Waits one frame after zeroing so the empty gauges are drawn before filling starts.
			yield return null;

			while (nowTime < maxTime ) {
				nowTime += Time.deltaTime;
				// Clamping the last step makes the final frame land exactly on the full value.
				if (nowTime > maxTime) {
					nowTime = maxTime;
				}
			life.fillAmount = ((result.MaxHp / 600f) * nowTime / maxTime);
			speed.fillAmount = ((result.PowerChargeSpeed / 200f) * nowTime / maxTime);
			power.fillAmount = ((result.Attack / 300f) * nowTime / maxTime);

				yield return null;
			}

		// ガチャ確率アップ表示
		if (result.Rare == CommonConst.Rare.Common) {
			// Both labels are cleared first, so a zero gain shows nothing instead of the last
			// draw's text.
			updateRateObj.transform.Find("UpRateRare").GetComponent<UILabel>().text = "";
			updateRateObj.transform.Find ("UpRateEpic").GetComponent<UILabel> ().text = "";
			if (upRareRateValue > 0f) {
				updateRateObj.transform.Find ("UpRateRare").GetComponent<UILabel> ().text = "+" + upRareRateValue + "%";
			}
			if (upEpicRateValue > 0f) {
				updateRateObj.transform.Find ("UpRateEpic").GetComponent<UILabel> ().text = "+" + upEpicRateValue + "%";
			}
			updateRateObj.SetActive (true);
		} else {
			// The up values are computed only for common results, so the panel is hidden for other
			// results.
			updateRateObj.SetActive (false);
		}

			// プレイアナリティクス
		string str = "Get Sausage";
		// Sends an analytics event that carries the drawn number.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add ("No", result.No);
		Analytics.CustomEvent (str, dic);

		// ++++++++++++++++++++ エンディング
		if (result.No == 26) {
			// Sausage number 26 replaces the normal buttons with Ending, which returns to Title by
			// itself.
			resultLightning.SetActive (false);
			StartCoroutine (Ending ());
			Analytics.CustomEvent ("Ending");
		} else {
			// The buttons come back only after the gauges have filled, and the play button appears
			// only if another 300 coins are available.
			if (ManagerBase<PlayerData>.Instance.Coin >= 300) {
				playGachaBtn.SetActive (true);
			} else {
				playGachaBtn.SetActive (false);
			}
			goTitleBtn.SetActive (true);
		}
	}

	/// <summary>
	/// ズーム演出
	/// </summary>
	public IEnumerator ZoomInAnim(){

		// 色別エフェクトの表示
		CommonConst.Rare rare = result.Rare;
		// Effects are chosen by rarity value minus one; a null slot shows no effect and plays no
		// sound.
		if(effectList[(int)rare-1] != null){
			if(rare == CommonConst.Rare.Legendary){
				// 光ったときの音
				ManagerBase<SoundManager>.Instance.PlaySe ("Spell - Thunder 2", 1f, 1f);
			}else if((int)rare >= 1){
				// レインボー光ったときの音
				ManagerBase<SoundManager>.Instance.PlaySe ("Thunder 1", 1f, 1f);
			}

			GameObject effect = Instantiate(effectList[(int)rare-1]);
			effect.transform.parent = effectPosition;
			effect.transform.localPosition = Vector3.zero;
			effect.SetActive(true);
		}

		// ソーセージソーセージ
		if (result.No == 15) {
			// Number 15 uses the prefab assigned in the scene; every other number is loaded from
			// Resources by PrefabName.
			sausage = Instantiate (lapCheongPrefab);
		} else {
			sausage = Instantiate (Resources.Load (result.PrefabName)) as GameObject;
		}

		// ++ エンディングのレインボー 
		if (result.No == 26) {
			// The path must match the prefab's hierarchy, because Find returns null on a mismatch.
			ParticleSystem ps = sausage.transform.Find ("BurningSalami/joint3/WFXMR_Fire Natural Circle (No Smoke)").GetComponent<ParticleSystem> ();
			ps.startSize = ps.startSize * 2f;
		}

		// Parenting under the falling animator with a zeroed local transform makes the model
		// follow that animation.
		sausage.transform.parent = fallingSausage.transform;
		sausage.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		sausage.transform.localScale = new Vector3(1f, 1f, 1f);
		sausage.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Moves each mesh listed in SausageSetting to layer 0, the Default layer.
		foreach(GameObject obj in sausage.GetComponent<SausageSetting>().mesh){
			obj.gameObject.layer = 0;
		}


		// 止まるまで待機
		int zoomInAnim = Animator.StringToHash ("Base Layer.ZoomIn");
		// Polls once per frame until the camera is in ZoomIn with a normalizedTime of at least 1,
		// meaning the state has played through once.
		bool flg = true;
		while (flg) {
			AnimatorStateInfo statusInfo = cameraAnimator.GetCurrentAnimatorStateInfo (0);
			if (statusInfo.fullPathHash == zoomInAnim && statusInfo.normalizedTime >= 1f) {
				flg = false;
			}
			yield return null;
			// Activation comes after the first yield, so the model appears one frame after it is
			// spawned.
			sausage.SetActive (true);
		}
		// Hands over to ResultAnim with the same result.
		StartCoroutine (ResultAnim (result));
	}

	/// <summary>
	/// 煙を生成
	/// </summary>
	public void CreateSmoke(){
		// ++煙
		smoke = Instantiate (smokeParticlePrefab);
		// Placed at smokePosition's origin; PlayGachaClick destroys it before the next draw.
		smoke.transform.parent = smokePosition;
		smoke.transform.localPosition = Vector3.zero;
		smoke.SetActive (true);
	}

	//**************** エンディング  4-5-4-5-4-5 ******************//
	/// <summary>
	/// ++ エンディング
	/// </summary>
	public IEnumerator Ending(){
		// Shows the full lineup and the legendary objects, then follows a fixed timeline: objects
		// hidden, music, camera and shake at 3 s, ending animator at 6 s, four explosions from 7.6
		// s, end roll at 13.5 s and Title at 64.5 s.
		sausageAllObj.SetActive (true);
		for (int i=0; i <legendaryList.Length; i++) {
			legendaryList [i].SetActive (true);
		}
		yield return new WaitForSeconds (3f);
		foreach (GameObject objChild in endingHideObj) {
			objChild.SetActive (false);
		}

		ManagerBase<SoundManager>.Instance.PlayBgm("Fight To The End");
		cameraAnimator.SetTrigger ("CompleteSausage");

		// Writes the same two CameraShake fields that SetCameraShake writes from animator states.
		cameraShake.shakeAmount = 0.3f;
		cameraShake.shake = 6f;
		ManagerBase<SoundManager>.Instance.PlaySe ("Earthquake 1", 1f, 1f);		// gacha


		yield return new WaitForSeconds(3f);
		endingSausageAnimator.enabled = true;
		yield return new WaitForSeconds(1.6f);
		ManagerBase<SoundManager>.Instance.PlaySe ("Explode_10", 1f, 1f);
		yield return new WaitForSeconds (0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe ("Explode_10", 1f, 1f);
		yield return new WaitForSeconds (0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe ("Explode_10", 1f, 1f);
		yield return new WaitForSeconds (0.3f);
		ManagerBase<SoundManager>.Instance.PlaySe ("Explode_10", 1f, 1f);
		yield return new WaitForSeconds(5f);
		endroll.SetActive(true);
		yield return new WaitForSeconds(1f);
		// Hides the parent of the lineup object one second after the end roll appears.
		sausageAllObj.transform.parent.gameObject.SetActive(false);
		yield return new WaitForSeconds(50f);
		// isClear is set just before the scene leaves for Title.
		GameMain.isClear = true;
		SceneManager.LoadScene("Title");	}

	/// <summary>
	/// シェア
	/// </summary>
	public void ShareSausage(){
		StartCoroutine(shareSausage());
	}

	/// <summary>
	/// シェア
	/// </summary>
	private IEnumerator shareSausage(){
		// Waits while CommonFunc.isTakeSpanShot is true, then shares the current result's number,
		// so a draw must already have set result.
		StartCoroutine(CommonFunc.TakeScreenshot());
		while(CommonFunc.isTakeSpanShot == true){
			yield return null;
		}
		CommonFunc.ShareSusage(result.No);

		yield break;
	}
}
