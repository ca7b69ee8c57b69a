/*
 * Builds the sausage selection carousels for one or two players and stores each player's centred
 * choice in GameMain. Awake fills player 1's view, and player 2's unless the game is in single
 * mode, with one copy of the view's first child for each owned sausage, ordered by rarity from
 * Common to Legendary. Each copy is named after its sausage number minus one. UpdatePageController
 * parses that name back whenever a carousel centres an item, so the name links each entry to
 * GameMain.player1Sausage or player2Sausage. The buttons load Title, Battle or BuyGold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// プレイヤー選択管理者
/// </summary>
public class PlayerSelectManager : MonoBehaviour {

	/// <summary>
	/// コインラベル
	/// </summary>
	public UILabel coinLabel;

	/// <summary>
	/// プレイヤー１選択ビュー
	/// </summary>
	public GameObject player1SelectView;

	/// <summary>
	/// プレイヤー２選択ビュー
	/// </summary>
	public GameObject player2SelectView;

	/// <summary>
	/// Used in place of a Resources prefab for sausage number 15.
	/// </summary>
	public GameObject lapchon;

	/// <summary>
	/// プレイヤーのセレクト表示
	/// </summary>
	private const string playerSelectImgName = "title_1player";

	/// <summary>
	/// プレイヤーのセレクト表示
	/// </summary>
	private const string playersSelectImgName = "title_2players";


	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		ManagerBase<SoundManager>.Instance.PlayBgm("Tavern Lively (LOOP)");
		// Whenever the carousel centres a child, UpdatePageController records it as player 1's
		// choice.
		player1SelectView.transform.GetComponent<UICenterOnChild>().onCenter += this.UpdatePageController;

		SetSausage(player1SelectView.transform);

		if (GameMain.playMode == PlayMode.SINGLE_MODE) {
			// Single mode deactivates the parent of player 2's view and never fills it.
			player2SelectView.transform.parent.gameObject.SetActive (false);
		} else {
			player2SelectView.transform.GetComponent<UICenterOnChild> ().onCenter += this.UpdatePageController;
			SetSausage (player2SelectView.transform);
		}
		coinLabel.text = ManagerBase<PlayerData>.Instance.Coin.ToString();
	}

	/// <summary>
	/// ソーセージの表示
	/// </summary>
	private void SetSausage(Transform parent){
		// The order of these calls sets the display order: all commons first, then rare, epic and
		// legendary.
		ShowSausage (parent, CommonFunc.GetRareSausageList (CommonConst.Rare.Common));
		ShowSausage (parent, CommonFunc.GetRareSausageList (CommonConst.Rare.Rare));
		ShowSausage (parent, CommonFunc.GetRareSausageList (CommonConst.Rare.Epic));
		ShowSausage (parent, CommonFunc.GetRareSausageList (CommonConst.Rare.Legendary));
	}

	/// <summary>
	/// 個別のランクソーセージのセットアップ表示
	/// </summary>
	private void ShowSausage(Transform parent,List<SausageData> sausageList){
		// Child 0 is the template every entry is copied from, and it stays as the first child.
		GameObject template= parent.GetChild (0).gameObject;
		for (int i = 0; i < sausageList.Count; i++) {
			// Lists only sausages the player owns (count above 0) that have ShowType 1.
			if (ManagerBase<PlayerData>.Instance.GetSausageCount (sausageList [i].No) > 0 && sausageList[i].ShowType == 1) {
				CreateSausage (parent, template, sausageList [i]);
			}
		}
	}

	/// <summary>
	/// 個別のソーセージのセットアップ
	/// </summary>
	private void CreateSausage(Transform parent,GameObject template,SausageData data){
		GameObject newObj = Instantiate (template);
		// The name holds the zero-based number so UpdatePageController can parse it; for example,
		// number 15 becomes "14".
		newObj.name = (data.No -1).ToString() ;
		newObj.transform.parent = parent;
		newObj.transform.localScale = new Vector3 (1f, 1f, 1f); 
		// The status panel starts hidden; the status coroutines below fill its gauges only while
		// it is inactive and then show it.
		newObj.transform.Find ("Status").gameObject.SetActive (false);
		newObj.transform.Find ("Status/NameLabel").GetComponent<UILabel> ().text = data.Name;
		if (GameMain.gameMode == GameMode.UPDATE && data.ShowType == 1) {
			UILabel levelLabel = newObj.transform.Find ("Status/NameLabel").GetComponent<UILabel> ();
			// In UPDATE mode the stored level is shown plus one, so level 0 reads Lv1, coloured
			// with an NGUI colour tag.
			levelLabel.text = levelLabel.text + "  [FF3333]Lv" + (ManagerBase<PlayerData>.Instance.GetSausageLevel (data.No) + 1);

		}
		newObj.SetActive (true);
		GameObject sausage = null;
		if (data.No == 15) {
			sausage = Instantiate (lapchon);
		} else {
			sausage = Instantiate (Resources.Load (data.PrefabName)) as GameObject;
		}
		sausage.transform.parent = newObj.transform.Find ("Sausage/PlayerSausage/PlayerSausage");
		sausage.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		sausage.transform.localScale = new Vector3 (1f, 1f, 1f);
		sausage.transform.localPosition = new Vector3 (0f, 0f, 0f);

		// ++スケアワームとバンビソーセージ＆ハゲワシの場合
		if (data.No == 33 || data.No == 40 || data.No == 41) {
			// For numbers 33, 40 and 41 the fork prop is hidden and the kushi prop is shown.
			newObj.transform.Find ("Sausage/PlayerSausage/PlayerSausage/fork").gameObject.SetActive (false);
			newObj.transform.Find ("Sausage/PlayerSausage/PlayerSausage/kushi").gameObject.SetActive (true);
		}

		sausage.gameObject.SetActive (true);
		newObj.transform.Find ("Sausage/PlayerSausage/PlayerSausage").GetComponent<Animator> ().SetBool ("Stop", true);
		// SelectItem receives the same zero-based index that the name holds.
		newObj.GetComponent<SelectItem> ().SetData (data.No-1);
	}

	/// <summary>
	/// プレイヤー１ソーセージのパラメータゲージ表示
	/// </summary>
	private IEnumerator ShowPlayer1StatusAnim(Transform statusTran, int no) {
			// Runs only while the status object is still hidden: it zeroes the bar and the gauges,
			// waits a frame, shows the object, then fills over 0.4 seconds and stops early if the
			// object is hidden again. no indexes SAUSAGE_DATA_LIST directly, and the gauges use
			// the Calc values on the 600/200/300 scales.
			int sausageNo = no;
			Transform playerStatusTran = statusTran;
			GameObject playerStatusObj = playerStatusTran.gameObject;
			float nowTime = 0f;
			float maxTime = 0.4f;

		if (!playerStatusObj.activeSelf) {
			playerStatusTran.Find("Bar").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("LifeGauge").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("SpeedGauge").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("PowerGauge").GetComponent<UISprite>().fillAmount = 0f;
			yield return null;
			playerStatusObj.SetActive(true);

			while (nowTime < maxTime && playerStatusObj.activeSelf) {
				nowTime += Time.deltaTime;
				if (nowTime > maxTime) {
					nowTime = maxTime;
				}

				playerStatusTran.Find("Bar").GetComponent<UISprite>().fillAmount = (nowTime / maxTime);
				playerStatusTran.Find("LifeGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcMaxHp / 600f) * nowTime / maxTime;
				playerStatusTran.Find("SpeedGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcPowerChargeSpeed / 200f) * nowTime / maxTime;
				playerStatusTran.Find("PowerGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcAttack / 300f) * nowTime / maxTime;
				yield return null;
			}
		}
	}

	/// <summary>
	/// ++ プレイヤー２ソーセージのパラメータゲージ表示
	/// </summary>
	private IEnumerator ShowPlayer2StatusAnim(Transform statusTran, int no) {
		// Same steps as ShowPlayer1StatusAnim, applied to player 2's status transform.
		int sausageNo = no;
		Transform playerStatusTran = statusTran;
		GameObject playerStatusObj = playerStatusTran.gameObject;
		float nowTime = 0f;
		float maxTime = 0.4f;

		if (!playerStatusObj.activeSelf) {
			playerStatusTran.Find("Bar").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("LifeGauge").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("SpeedGauge").GetComponent<UISprite>().fillAmount = 0f;
			playerStatusTran.Find("PowerGauge").GetComponent<UISprite>().fillAmount = 0f;
			yield return null;
			playerStatusObj.SetActive(true);

			while (nowTime < maxTime && playerStatusObj.activeSelf) {
				nowTime += Time.deltaTime;
				if (nowTime > maxTime) {
					nowTime = maxTime;
				}

				playerStatusTran.Find("Bar").GetComponent<UISprite>().fillAmount = (nowTime / maxTime);
				playerStatusTran.Find("LifeGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcMaxHp / 600f) * nowTime / maxTime;
				playerStatusTran.Find("SpeedGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcPowerChargeSpeed / 200f) * nowTime / maxTime;
				playerStatusTran.Find("PowerGauge").GetComponent<UISprite>().fillAmount = (CommonConst.SAUSAGE_DATA_LIST [sausageNo].CalcAttack / 300f) * nowTime / maxTime;
				yield return null;
			}
		}
	}

	/// <summary>
	/// ページコントローラの位置の更新
	/// </summary>
    private void UpdatePageController(GameObject centerObj)
    {
		// Any carousel whose parent is not named Player1Select counts as player 2, and the centred
		// item's name must parse as an int.
		if (centerObj.transform.parent.name == "Player1Select") {
			GameMain.player1Sausage = int.Parse(centerObj.name);
		} else {
			GameMain.player2Sausage = int.Parse(centerObj.name);
		}
    }

	/// <summary>
	/// Start
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// 毎フレームの更新処理
	/// </summary>
	void Update () {
			
	}

	/// <summary>
	/// 戻るボタン押下
	/// </summary>
	public void BtnBackClick()
	{
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 3", 1f, 1f);
		SceneManager.LoadScene("Title");
	}

	/// <summary>
	/// ゲーム開始ボタン押下
	/// </summary>
	public void BtnStartClick()
	{
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("Battle");
	}

	/// <summary>
	/// ++ ゴールドの購入
	/// </summary>
	public void GoBuyGold()
	{
		// Stores the current scene name in GameMain.prevScene before leaving for BuyGold.
		GameMain.prevScene = SceneManager.GetActiveScene ().name;
		ManagerBase<SoundManager>.Instance.PlaySe ("Fire Sound 2", 1f, 1f);
		SceneManager.LoadScene("BuyGold");
	}
}
