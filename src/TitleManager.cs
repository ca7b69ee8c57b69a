/*
 * Runs the title screen. Start plays music, shows coins and calls Init. Once per session it then
 * downloads the login-bonus and news CSVs into CommonConst lists before calling TitleAnim.
 * TitleAnim either opens a login bonus window or slides in the menu, fades in the logo and may
 * open the news window. SetBtn and Update apply the same PlayerData rules for greying out the
 * treasure, gacha and movie buttons. The public click methods play a sound and switch scene or
 * window.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour {
	
	/// <summary>しっぽの剛体</summary>
	public Rigidbody sausageTailRigid;
	public UILabel coinLabel;
	public UISprite treasureSprite;
	public UISprite movieSprite;
	public UISprite sausageGachaSprite;
	public UILabel treasureLabel;
	public UILabel treasureTimeLabel;
	public UILabel versionLabel;

	public GameObject logo;
	public GameObject newsWindow;
	public GameObject modeSelectWindow;
	public GameObject[] footerBtn;
	public GameObject[] rightBtn;
	public GameObject[] leftBtn;
	public GameObject crown;

	private UISprite uiSprite;
	
	void Init() {
		versionLabel.text = "ver.1.3.0";
		StartCoroutine(SausageAnim());
		RankingUtility.Auth();
		SetBtn();
	}

	public void UpdateCoin() {
		coinLabel.text = PlayerData.Instance.Coin.ToString();
	}

	public void SetBtn() {
		// While a treasure wait remains or the tutorial is on, the button is greyed and its
		// collider off; the countdown label replaces the plain label only outside the tutorial.
		if(PlayerData.Instance.GetNextTreasureTime() > 0 || PlayerData.Instance.IsTutorial == 1) {
			treasureSprite.spriteName = "coin_g_icon_g";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
			if(PlayerData.Instance.IsTutorial == 0) {
				string timeStr = CommonFunc.GetTimeString(PlayerData.Instance.GetNextTreasureTime());
				treasureLabel.gameObject.SetActive(false); 
				treasureTimeLabel.gameObject.SetActive(true); 
				treasureTimeLabel.text = timeStr;
			}
		} else {
			treasureLabel.gameObject.SetActive(true); 
			treasureTimeLabel.gameObject.SetActive(false); 
			treasureSprite.spriteName = "coin_g_icon_n";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// The sausage gacha needs at least 300 coins; 299 greys it out.
		if(PlayerData.Instance.Coin < 300 || PlayerData.Instance.IsTutorial == 1) {
			sausageGachaSprite.spriteName = "sausage_g_icon_g";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		} else {
			sausageGachaSprite.spriteName = "sausage_g_icon_n";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// 動画再生ボタンの表示
		if((PlayerData.Instance.GetNextMovieTime() > 0) || (PlayerData.Instance.IsTutorial == 1) || !AdManager.Instance.reward.isPreparedMovieReward()) {
			movieSprite.spriteName = "play_icon_g";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		} else {
			movieSprite.spriteName = "play_icon_n";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Each frame, a tail x speed under 0.3 is doubled and the y and z speed cleared, so 0.1
	/// becomes 0.2, then 0.4, after which physics takes over.
	/// </summary>
	IEnumerator SausageAnim() {
		while(true) {
			yield return null;
			if(Mathf.Abs(sausageTailRigid.velocity.x) < 0.3f) {
				sausageTailRigid.velocity = new Vector3(sausageTailRigid.velocity.x * 2, 0, 0);
			}
		}
	}
	
	IEnumerator Start() {
		SoundManager.Instance.PlayBgm("Generic - Armies and Kingdoms (adventure)");
		coinLabel.text = PlayerData.Instance.Coin.ToString();
		Init();
		// isMasterLoad is static and is set even after a failed request, so downloads run at most
		// once per session; news is fetched only if the login bonus CSV succeeded.
		if(!GameMain.isMasterLoad) {
			WWW www = new WWW("https://firebasestorage.googleapis.com/v0/b/example-project.appspot.com/o/LoginBonus.csv?alt=media");
			yield return www;
			if(!string.IsNullOrEmpty(www.error)) {
				Debug.LogError(www.error);
			} else {
				ParseCsv(MasterKind.LOGIN_BONUS, www.text);
				www = new WWW(CommonFunc.GetLocalizeText("NewsUrl"));
				yield return www;
				if(!string.IsNullOrEmpty(www.error)) {
					Debug.LogError(www.error);
				} else {
					ParseCsv(MasterKind.NEWS, www.text);
				}
			}
			GameMain.isMasterLoad = true;
		}
		TitleAnim();
	}

	/// <summary>
	/// Lines are stripped of carriage returns, and blank lines and lines starting with '/' are
	/// skipped. A line starting with '#' loses every '#' and becomes the header for later rows. Any
	/// other line is split on commas into a new record for masterKind's list. For example
	/// '#Id,Name' then '1,Hello' gives head [Id, Name] and column [1, Hello]; rows before any
	/// header get a null head.
	/// </summary>
	private void ParseCsv(MasterKind masterKind, string text) {
		string[] lines = text.Split("\n"[0]);
		string[] head = null;
		string[] column = null;
		for(int i = 0; i < lines.Length; i++) {
			lines[i] = lines[i].Replace("\r", string.Empty);
			lines[i] = lines[i].Replace("\n", string.Empty);
			if(lines[i].Length == 0 || lines[i].ToCharArray()[0] == System.Convert.ToChar("\n") || lines[i].ToCharArray()[0] == System.Convert.ToChar("/")) {
				continue;
			}
			if(lines[i].ToCharArray()[0] == System.Convert.ToChar("#")) {
				lines[i] = lines[i].Replace("#", string.Empty);
				head = lines[i].Split(","[0]);
				continue;
			}
			column = lines[i].Split(","[0]);
			if(masterKind == MasterKind.LOGIN_BONUS) {
				LoginBonusData bonusData = new LoginBonusData();
				bonusData.setData(head, column);
				CommonConst.LOGIN_BONUS_LIST.Add(bonusData);
			} else if(masterKind == MasterKind.NEWS) {
				NewsData newsData = new NewsData();
				newsData.setData(head, column);
				CommonConst.NEWS_LIST.Add(newsData);
			}
		}
	}

	private enum MasterKind : int {
		LOGIN_BONUS = 0,
		NEWS = 1,
	}

	public void TitleAnim() {
		// When CheckLoginBonus opens a bonus window, the slide-ins, logo fade, news window and
		// crown drop below are all skipped.
		bool isLoginbonus = CheckLoginBonus();
		if(!GameMain.isClear && CommonFunc.IsGameClear()) {
			crown.SetActive(true);
		}
		if(!isLoginbonus) {
			// Buttons are staggered 0.2 s apart: index 2 starts after 0.4 s and moves for 1 s.
			for(int i = 0; i < footerBtn.Length; i++) {
				iTween.MoveTo(footerBtn[i], iTween.Hash("y", -0.75f, "easeType", "easeOutQuad", "delay", 0.2f * i, "time", 1f));
			}
			for(int i = 0; i < rightBtn.Length; i++) {
				iTween.MoveTo(rightBtn[i], iTween.Hash("x", 450, "easeType", "easeOutQuad", "delay", 0.2f * i, "time", 1f, "islocal", true));
			}
			for(int i = 0; i < leftBtn.Length; i++) {
				iTween.MoveTo(leftBtn[i], iTween.Hash("x", -450, "easeType", "easeOutQuad", "delay", 0.2f * i, "time", 1f, "islocal", true));
			}
			// The alpha is zeroed first so the logo stays hidden; iTween then calls SetAlpha by
			// name from 0 to 1 over 2 s after a 1 s delay.
			uiSprite = logo.GetComponent<UISprite>();
			uiSprite.alpha = 0;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 1f, "time", 2f, "onupdate", "SetAlpha"));
			// The last NEWS_LIST row counts as newest; if the saved news date is earlier, the
			// window opens and the saved date advances, so it opens once per new item.
			// DateTime.Parse throws on an unreadable Day.
			if(CommonConst.NEWS_LIST.Count > 0) {
				DateTime newsDate = PlayerData.Instance.NewsDate;
				DateTime lastNewsDate = DateTime.Parse(CommonConst.NEWS_LIST[CommonConst.NEWS_LIST.Count - 1].Day);
				if(newsDate.CompareTo(lastNewsDate) < 0) { // 比較
					newsWindow.SetActive(true);
					// 日付変更
					PlayerData.Instance.UpdateNewsDate(lastNewsDate);
				}
			}
			if(GameMain.isClear) {
				StartCoroutine(CrownAnim());
			}
		}
	}

	/// <summary>
	/// Uses the first bonus period whose StartDate to EndDate range, both ends inclusive, contains
	/// now, and returns whether a bonus window was opened.
	/// </summary>
	private bool CheckLoginBonus() {
		// チュートリアルオンだったら即リターン
		if(PlayerData.Instance.IsTutorial == 1) {
			return false;
		}
		// 現在の日付取得
		DateTime now = DateTime.Now;

		// ログインボーナス期間リストを探す
		LoginBonusData bonusData = null;
		for(int i = 0; i < CommonConst.LOGIN_BONUS_LIST.Count; i++) {
			if(CommonConst.LOGIN_BONUS_LIST[i].StartDate <= now && CommonConst.LOGIN_BONUS_LIST[i].EndDate >= now) {
				bonusData = CommonConst.LOGIN_BONUS_LIST[i];
				break;
			}
		}

		int bonusCount = 0;
		string bonusDate = null;
		string nowDateString = null;
		bool isLoginbonus = false;
		if(bonusData != null) {
			Debug.Log("対象ログインボーナスあり");
			// The saved value reads count:day. A bonus is due when day differs from today's
			// yyyy/MM/dd string and count is below GetMaxShowCount, so count 3 with max 7 on a new
			// day opens the window with bonusCount 3. No saved value opens it with count 0.
			string loginBonusData = PlayerData.Instance.GetLoginBonus(bonusData.Id);
			if(!string.IsNullOrEmpty(loginBonusData)) {
				string[] date = loginBonusData.Split(":"[0]);
				bonusCount = int.Parse(date[0]);
				bonusDate = date[1];
				nowDateString = now.ToString("yyyy/MM/dd");
				Debug.Log("前回取得" + nowDateString + "回数" + bonusCount);
				if(nowDateString != bonusDate && bonusCount < bonusData.GetMaxShowCount()) {
					isLoginbonus = true;
				}
			} else {
				nowDateString = now.ToString("yyyy/MM/dd");
				isLoginbonus = true;
			}
		}

		if(isLoginbonus) {
			GameObject loginBonusWindow = Instantiate(Resources.Load("Prefabs/LoginBonusWindow")) as GameObject;
			loginBonusWindow.transform.parent = transform;
			loginBonusWindow.transform.localScale = Vector3.one;
			loginBonusWindow.transform.localPosition = Vector3.zero;
			loginBonusWindow.GetComponent<LoginBonusWindow>().SetData(bonusData, nowDateString, bonusCount);
		}
		return isLoginbonus;
	}

	/// <summary>
	/// Waits 2 s, lifts the crown to local y 600 with Glow on and tweens it back to its old height
	/// over 1 s; clearing isClear makes this play once per clear.
	/// </summary>
	private IEnumerator CrownAnim() {
		yield return new WaitForSeconds(2f);
		float nowCrownPosY = crown.transform.localPosition.y;
		crown.transform.SetLocalPositionY(600);
		crown.transform.Find("Glow").gameObject.SetActive(true);
		crown.SetActive(true);
		for(int i = 0; i < footerBtn.Length; i++) {
			iTween.MoveTo(crown, iTween.Hash("y", nowCrownPosY, "easeType", "easeOutQuad", "time", 1f, "islocal", true));
		}
		GameMain.isClear = false;
		SoundManager.Instance.PlaySe("WaterMagic_02", 1f);
		yield return new WaitForSeconds(2f);
	}

	private void SetAlpha(float value) {
		uiSprite.alpha = value;
	}

	/// <summary>
	/// Repeats the SetBtn rules every frame so the countdown text advances and buttons re-enable as
	/// soon as a wait ends or coins reach 300.
	/// </summary>
	void Update() {
		if(PlayerData.Instance.GetNextTreasureTime() > 0 || PlayerData.Instance.IsTutorial == 1) {
			treasureSprite.spriteName = "coin_g_icon_g";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
			if(PlayerData.Instance.IsTutorial == 0) {
				string timeStr = CommonFunc.GetTimeString(PlayerData.Instance.GetNextTreasureTime());
				treasureLabel.gameObject.SetActive(false); 
				treasureTimeLabel.gameObject.SetActive(true); 
				treasureTimeLabel.text = timeStr;
			}
		} else {
			treasureLabel.gameObject.SetActive(true); 
			treasureTimeLabel.gameObject.SetActive(false); 
			treasureSprite.spriteName = "coin_g_icon_n";
			treasureSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		// 動画再生ボタンの表示
		if((PlayerData.Instance.GetNextMovieTime() > 0) || (PlayerData.Instance.IsTutorial == 1) || !AdManager.Instance.reward.isPreparedMovieReward()) {
			movieSprite.spriteName = "play_icon_g";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		} else {
			movieSprite.spriteName = "play_icon_n";
			movieSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		if(PlayerData.Instance.Coin < 300 || PlayerData.Instance.IsTutorial == 1) {
			sausageGachaSprite.spriteName = "sausage_g_icon_g";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
		} else {
			sausageGachaSprite.spriteName = "sausage_g_icon_n";
			sausageGachaSprite.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Tutorial players go straight to the Tutorial scene; others get single mode and the mode
	/// select window that Play2pClick opens for battle mode.
	/// </summary>
	public void Play1pClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		if(PlayerData.Instance.IsTutorial == 1) {
			GameMain.playMode = PlayMode.TUTORIAL;
			SceneManager.LoadScene("Tutorial");
		} else {
			GameMain.playMode = PlayMode.SINGLE_MODE;
			modeSelectWindow.gameObject.SetActive(true);
		}
	}
	
	public void Play2pClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		GameMain.playMode = PlayMode.BATTLE_MODE;
		modeSelectWindow.gameObject.SetActive(true);
	}

	public void CollectionClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("Collection");
	}

	public void SettingBtnClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("Setting");
	}

	public void GoSausageGacha() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("Gacha");
	}

	public void GoCoinGacha() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("CoinTreasure");
	}

	public void PlayMovie() {
		AdManager.Instance.ShowRewardVideoAd();
		Debug.LogWarning("MoviePlay");
	}

	public void GoBuyGold() {
		GameMain.prevScene = SceneManager.GetActiveScene().name;
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("BuyGold");
	}

	public void RederBordBtnClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		RankingUtility.ShowLeaderboardUI();
	}

	public void NewsBtnClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		newsWindow.SetActive(true);
	}

	public void CollaboBtnClick() {
		SoundManager.Instance.PlaySe("Fire Sound 2");
		SceneManager.LoadScene("Collabo");
	}
}
