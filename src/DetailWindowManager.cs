/*
 * Fills the detail window for one sausage, given its zero-based catalogue index, and handles its
 * level-up. SetData shows the name, level, skill, owned count, rarity and stats, swaps in the 3D
 * model, and starts a coroutine that grows the three stat bars. UpdateSausageBtn then prices the
 * next level. UpdateSausageClick spends coins, raises the level in PlayerData and calls SetData
 * again to redraw. PlayerData and CalcUpdateValue are keyed by the index plus one.
 */
using UnityEngine;
using System.Collections;

public class DetailWindowManager : MonoBehaviour
{
	public CollectionManager collectionManager;

	public UILabel nameLabel;
	public UILabel detail;

	public UISprite life;
	public UISprite speed;
	public UISprite power;

	public UILabel lifeLabel;
	public UILabel speedLabel;
	public UILabel powerLabel;
	public UILabel addLifeLable;
	public UILabel addSpeedLabel;
	public UILabel addPowerLabel;

	public UILabel skillNameLabel;
	public UILabel skillTextLabel;

	public Transform sausageTran;
	public GameObject lapchon;
	public GameObject lopeObj;

	public UILabel sausageCountLabel;

	public UISprite rareSprite;
	public UILabel rareSpriteLabel;

	public UILabel coinLabel;
	public UILabel collectionCoinLabel;

	public Transform listScrollViewTran;
	public GameObject updateBtn;
	public UILabel updateLabel;

	public GameObject lvUpParticle;
	private int sausageNo;

	private GameObject sausage;

	private int updateNeedCoin;


	public void SetData(int i)
	{
		// Set before StartCoroutine, because the coroutine runs to its first yield immediately and
		// reads sausageNo there.
		sausageNo = i;
		StartCoroutine (ShowPlayer1StatusAnim ());

		int sausageLv = PlayerData.Instance.GetSausageLevel (sausageNo + 1);

		// Stored levels start at 0, so level 0 displays as Lv1.
		nameLabel.text = CommonConst.SAUSAGE_DATA_LIST [sausageNo].Name + "  [FF3333]Lv" + (sausageLv + 1);

		detail.text = CommonConst.SAUSAGE_DATA_LIST [sausageNo].Detail;

		coinLabel.text = PlayerData.Instance.Coin.ToString ();
		collectionCoinLabel.text = PlayerData.Instance.Coin.ToString ();

		if (CommonConst.SAUSAGE_DATA_LIST[sausageNo].SkillType == 0) {
			skillNameLabel.text = string.Empty;
			skillTextLabel.text = string.Empty;
		} else {
			skillNameLabel.text = CommonFunc.GetLocalizeText (CommonConst.SAUSAGE_DATA_LIST [sausageNo].SausageSkillName);
			skillTextLabel.text = CommonFunc.GetSkillText (CommonConst.SAUSAGE_DATA_LIST [sausageNo], sausageLv);
		}

		// The previous model is destroyed so that repeated SetData calls leave only one instance.
		if (sausage != null) {
			Destroy (sausage);
		}

		lapchon.gameObject.SetActive (false);

		sausageCountLabel.text = "x" + PlayerData.Instance.GetSausageCount (sausageNo + 1);

		// Index 14 uses the prebuilt lapchon object, refreshed through UpdateObj, instead of
		// instantiating a prefab.
		if (sausageNo == 14) {
			lapchon.gameObject.SetActive (true);
			lapchon.GetComponent<SausageSetting> ().UpdateObj ();
			lopeObj.layer = 10;
		} else {
			sausage = Instantiate (Resources.Load (CommonConst.SAUSAGE_DATA_LIST[sausageNo].PrefabName)) as GameObject;
			sausage.transform.parent = sausageTran;
			sausage.transform.localEulerAngles = Vector3.zero;
			sausage.transform.localScale = Vector3.one;
			sausage.transform.localPosition = Vector3.zero;
			sausage.name = "Sausage";
			GameObject[] body = sausage.GetComponent<SausageSetting> ().mesh;
			GameObject[] particle = sausage.GetComponent<SausageSetting> ().particle;

			// Meshes and particles go to layer 10, the same layer given to lopeObj for index 14.
			for (int j = 0; j < body.Length; j++) {
				body [j].gameObject.layer = 10;
			}

			for (int j = 0; j < particle.Length; j++) {
				particle [j].gameObject.layer = 10;
			}

			sausage.gameObject.SetActive (true);


		}
		// Indices 32, 39 and 40 are the entries given a kushi in the collection list; they show
		// kushi instead of fork.
		if (sausageNo == 32 || sausageNo == 39 || sausageNo == 40) {
			sausageTran.Find ("fork").gameObject.SetActive (false);
			sausageTran.Find ("kushi").gameObject.SetActive (true);
		} else {
			sausageTran.Find ("fork").gameObject.SetActive (true);
			sausageTran.Find ("kushi").gameObject.SetActive (false);
		}


		CommonConst.Rare rare = CommonConst.SAUSAGE_DATA_LIST [i].Rare;

		rareSprite.GetComponent<UISprite> ().spriteName = CommonConst.SPRITE_RARE_NAME [(int)rare - 1];
		rareSpriteLabel.text = CommonFunc.GetLocalizeText (CommonConst.RARE_NAME [(int)rare - 1]);

		// The background follows the shown sausage's rarity; BgClick restores the choice based on
		// owned counts.
		collectionManager.SetBg((int)rare - 1);

		lifeLabel.text = CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.HP).ToString ();
		speedLabel.text = CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.CHARGE_SPEED).ToString ();
		powerLabel.text = CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.ATTACK).ToString ();

		UpdateSausageBtn ();
 }

	/// <summary>
	/// Closing restores the background chosen from owned counts, then hides the window.
	/// </summary>
	public void BgClick()
	{
		collectionManager.ChangeBg ();
		collectionManager.HideDetail ();
	}

	/// <summary>
	/// Fill is value divided by cap, times the elapsed fraction; the caps are 600 for HP, 200 for
	/// charge speed and 300 for attack. HP 300 at 0.2 s gives 300/600*0.5 = 0.25, and the bar ends
	/// at 0.5.
	/// </summary>
	private IEnumerator ShowPlayer1StatusAnim() 
	{
		// 時間経過管理
		var nowTime = 0f;
		var maxTime = 0.4f;	// アニメ時間

		int sausageLv = PlayerData.Instance.GetSausageLevel(sausageNo + 1);

		int hpValue = CommonFunc.CalcUpdateValue(sausageNo + 1, sausageLv, StatusKind.HP);
		int chargeSpeedValue = CommonFunc.CalcUpdateValue(sausageNo + 1, sausageLv, StatusKind.CHARGE_SPEED);
		int attackValue = CommonFunc.CalcUpdateValue(sausageNo + 1, sausageLv, StatusKind.ATTACK);

		life.fillAmount  = 0;
		speed.fillAmount = 0;
		power.fillAmount = 0;

		// The bars sit at zero for one frame before growing.
		yield return null;

		while (nowTime < maxTime)
		{
			nowTime += Time.deltaTime;

			// Clamping makes the last frame land exactly on the full value.
			if (nowTime > maxTime) {
				nowTime = maxTime;
			}

			life.fillAmount  = 1f * hpValue / 600f * nowTime/maxTime;
			speed.fillAmount = 1f * chargeSpeedValue / 200f * nowTime/maxTime;
			power.fillAmount = 1f * attackValue / 300f * nowTime/maxTime;

			yield return null;
		}
	}

	private void UpdateSausageBtn()
	{
		addLifeLable.gameObject.SetActive (true);
		addSpeedLabel.gameObject.SetActive (true);
		addPowerLabel.gameObject.SetActive (true);

		var haveCoin = PlayerData.Instance.Coin;
		int sausageLv = PlayerData.Instance.GetSausageLevel(sausageNo + 1);
		int updateMaxCount = CommonConst.SAUSAGE_DATA_LIST [sausageNo].UpdateCount;
		// Cost doubles per level: a base of 100 at level 3 costs 100*2^3 = 800, and level 0 pays
		// the base.
		updateNeedCoin = CommonConst.BASE_UPDATE_COIN [(int)CommonConst.SAUSAGE_DATA_LIST [sausageNo].Rare - 1];
		if (sausageLv > 0) {
			updateNeedCoin = updateNeedCoin * (int)Mathf.Pow (2, sausageLv);
		}

		// At the level cap, the button and the increment labels are hidden.
		if (sausageLv == updateMaxCount) {
			updateBtn.SetActive (false);
			addLifeLable.gameObject.SetActive (false);
			addSpeedLabel.gameObject.SetActive (false);
			addPowerLabel.gameObject.SetActive (false);
		} else {
			// Each label shows the gain from the current level to the next.
			addLifeLable.text = "+" + (CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv + 1, StatusKind.HP) - CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.HP));
			addSpeedLabel.text = "+" + (CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv + 1, StatusKind.CHARGE_SPEED) - CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.CHARGE_SPEED));
			addPowerLabel.text = "+" + (CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv + 1, StatusKind.ATTACK) - CommonFunc.CalcUpdateValue (sausageNo + 1, sausageLv, StatusKind.ATTACK));

			// With too few coins, the collider is disabled so the button cannot be pressed, and
			// the sprite is greyed; the label text is the same either way.
			if (haveCoin < updateNeedCoin) {
				updateBtn.GetComponent<BoxCollider> ().enabled = false;
				updateBtn.GetComponent<UISprite> ().color  = new Vector4 (0.5f, 0.5f, 0.5f, 1);
				updateLabel.text = CommonFunc.GetLocalizeText ("Update") + "\n" + updateNeedCoin + CommonFunc.GetLocalizeText ("Coin");
			} else {
				updateBtn.GetComponent<BoxCollider> ().enabled = true;
				updateBtn.GetComponent<UISprite> ().color  = Vector4.one;
				updateLabel.text = CommonFunc.GetLocalizeText ("Update") + "\n" + updateNeedCoin + CommonFunc.GetLocalizeText ("Coin");
			}
			updateBtn.SetActive (true);
		}
	}

	/// <summary>
	/// Relies on updateNeedCoin from the last UpdateSausageBtn call, and on the button being
	/// clickable only when affordable and below the cap.
	/// </summary>
	public void UpdateSausageClick()
	{
		SoundManager.Instance.PlaySe ("MAGIC SPELL Fast Bolt Metallic Dirty Tail (stereo)");


		PlayerData.Instance.UseCoin (updateNeedCoin);
		PlayerData.Instance.UpdateSausageLevel (sausageNo + 1);
		int sausageLv = PlayerData.Instance.GetSausageLevel(sausageNo + 1);
		int updateMaxCount = CommonConst.SAUSAGE_DATA_LIST [sausageNo].UpdateCount;

		// Reaching the cap refreshes the model in this sausage's collection cell, found by the
		// zero-based name set in CollectionManager.
		if (sausageLv == updateMaxCount) {
			listScrollViewTran.Find (sausageNo + "/Sausage/PlayerSausage/Sausage").GetComponent<SausageSetting> ().UpdateObj ();
		}

		var lvUpObj = Instantiate (lvUpParticle);
		lvUpObj.transform.parent = transform.Find ("ParticlePosition");
		lvUpObj.transform.localScale = Vector3.one;
		lvUpObj.transform.localPosition = Vector3.zero;

		// Redraws the window, recomputes the price and replays the stat bar animation.
		SetData (sausageNo);
	}
}
